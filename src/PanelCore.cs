/*
 * Base for uGUI panels: Awake wires CloseBtn to ClosePanel, then calls OnAwake for subclasses.
 * Open activates the panel, optionally runs InitData and grows it from scale 0. ClosePanel shrinks
 * it and, only once that tween completes, deactivates it and calls OnClose, then CloseComplete.
 * SetUpdate(true) keeps both tweens running when timeScale is 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelCore : MonoBehaviour
{
    public Image CloseBtn;
    public Action CloseComplete;

    void Awake()
    {
        if (CloseBtn != null)
        {
            (ActiveButton(CloseBtn) as MyButton).click = (my) => { ClosePanel(); };
        }
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }

    protected virtual void OnClose()
    {
    }

    public virtual void InitData()
    {
    }

    /// <summary>
    /// An existing MyButton is reused, so repeated calls never stack several handlers' components
    /// on one image.
    /// </summary>
    public MonoBehaviour ActiveButton(Image image)
    {
        MyButton button = image.GetComponent<MyButton>();
        if (button == null)
        {
            button = image.gameObject.AddComponent<MyButton>();
        }
        return button;
    }

    public void Open(bool initData, bool tween)
    {
        gameObject.SetActive(true);
        if (initData)
        {
            InitData();
        }
        if (tween)
        {
            transform.localScale = Vector3.zero;
            transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetUpdate(true);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
    }

    public void ClosePanel()
    {
        transform.DOScale(0, 0.2f).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
            OnClose();
            if (CloseComplete != null)
            {
                CloseComplete();
            }
        });
    }
}
