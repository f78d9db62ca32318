/*
 * Ties one tab's content handler to its tab button: showing or hiding forwards to the handler when
 * one is set, then swaps which of the button's first two children is active, child 1 when shown,
 * child 0 when hidden.
 */
using LGui;
using UnityEngine;
using UnityEngine.UI;

public class UICommonHandler
{
    public UIHandlerBase uIHandlerBase;
	public LGuiBase itemButton;

    public virtual void OnHide()
    {
        if (uIHandlerBase != null) 
		{
			uIHandlerBase.OnHide();
		}
		itemButton.transform.GetChild(0).gameObject.SetActive(true);
		itemButton.transform.GetChild(1).gameObject.SetActive(false);
    }

    public virtual void OnShow()
    {
        if (uIHandlerBase != null)
        {
            uIHandlerBase.OnShow();
        }
		itemButton.transform.GetChild(0).gameObject.SetActive(false);
		itemButton.transform.GetChild(1).gameObject.SetActive(true);
    }
}
