/*
 * Floating pop-up that shows a sprite and a signed number. It starts hidden. Jump moves it to the
 * anchor center, scales it in, then fades both parts while moving it up, and finally destroys its
 * own object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Model_JumpTip : MonoBehaviour {
    [SerializeField]
    private Image _image;
    [SerializeField]
    private Text _num;

    void Awake() {
        this.gameObject.SetActive(false);
    }

    public void Jump(Sprite image, int changeNum) {
        _image.sprite = image;
        // Positive values get a "+" and yellow text, while zero and negatives show as they are in
        // red. For example, 5 gives "+5" and -3 gives "-3".
        _num.text = (changeNum > 0 ? "+" : string.Empty) + changeNum;
        if (changeNum > 0) {
            _num.color = Color.yellow;
        }
        else {
            _num.color = Color.red;
        }
        RectTransform _rectTrans = transform as RectTransform;
        _rectTrans.anchoredPosition = Vector2.zero;
        this.gameObject.SetActive(true);

        _rectTrans.SetAsLastSibling();
        _rectTrans.localScale = Vector3.zero;
        _rectTrans.DOScale(1, 0.5f).SetEase(Ease.OutBack).OnComplete(() => {
            _image.DOFade(0, 1);
            _num.DOFade(0, 1);
            // DOMoveY targets a world y of 2.5 rather than an offset, so the end height is fixed.
            _rectTrans.DOMoveY(2.5f, 1).OnComplete(() => {
                this.gameObject.SetActive(false);
                DestroyObject(this.gameObject);
            });
        });
    }
}
