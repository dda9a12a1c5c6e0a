/*
 * Passes each pointer click to click along with the button itself; with no callback set, a click
 * does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class MyButton : MonoBehaviour, IPointerClickHandler
{
    public Action<MyButton> click;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (click != null)
        {
            click(this);
        }
    }
}
