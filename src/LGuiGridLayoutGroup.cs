/*
 * Grid layout that raises onCalculateLayout at the end of the frame after each layout-input pass.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LGuiGridLayoutGroup : GridLayoutGroup
{
    public delegate void OnCalculateLayout();

    public event OnCalculateLayout onCalculateLayout;

    public override void CalculateLayoutInputVertical()
    {
        base.CalculateLayoutInputVertical();
        // Each axis starts its own coroutine, so one layout rebuild can raise the event twice.
        StartCoroutine(CalCoroutine());
    }

    public override void CalculateLayoutInputHorizontal()
    {
        base.CalculateLayoutInputHorizontal();
        StartCoroutine(CalCoroutine());
    }

    IEnumerator CalCoroutine()
    {
        yield return new WaitForEndOfFrame();
        onCalculateLayout?.Invoke();
    }
}
