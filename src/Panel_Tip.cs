/*
 * Single on-screen toast. Awake stores the instance in a static field and hides it. The static Tip
 * sets the text and plays a scale-in, then a move-up, before hiding again.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Panel_Tip : MonoBehaviour {
    [SerializeField]
    private Text _tip;

    private RectTransform trans;
    private Tweener _tweener;

    private static Panel_Tip instance;

    void Awake() {
        _tip.text = string.Empty;
        instance = this;
        trans = this.transform as RectTransform;

        this.gameObject.SetActive(false);
    }
    
    private void Show() {
        // Killing the running tween lets a new tip restart cleanly, instead of being hidden by the
        // old tween's completion.
        if (_tweener != null) {
            _tweener.Kill();
        }
        trans.localScale = Vector3.zero;
        trans.anchoredPosition = Vector2.zero;
        trans.SetAsLastSibling();
        _tweener = trans.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnComplete(() => {
            // SetUpdate(true) runs both tweens on unscaled time, so tips still animate while
            // panels hold timeScale at 0.
            _tweener = trans.DOMoveY(2.5f, 0.5f).SetDelay(0.5f).SetEase(Ease.OutCubic).OnComplete(() => { _tweener = null; trans.gameObject.SetActive(false);}).SetUpdate(true);
        }).SetUpdate(true); ;
    }

    /// <summary>
    /// 提示
    /// </summary>
    public static void Tip(string desc) {
        instance._tip.text = desc;
        instance.gameObject.SetActive(true);
        instance.Show();
    }
}
