/*
 * Sizes this object's RectTransform to UIRoot.SelfAdaption's width and height once. Whichever of
 * Start or ReSizeDelta runs first does it, and later calls do nothing.
 */
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    bool isResize = false;

    void Start()
    {
        if (!isResize)
        {
            (transform as RectTransform).sizeDelta = new Vector2(UIRoot.SelfAdaption.Width, UIRoot.SelfAdaption.Height);
            isResize = true;
        }
    }

    public void ReSizeDelta()
    {
        if (!isResize)
        {
            (transform as RectTransform).sizeDelta = new Vector2(UIRoot.SelfAdaption.Width, UIRoot.SelfAdaption.Height);
            isResize = true;
        }
    }
}
