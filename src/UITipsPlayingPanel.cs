/*
 * Two-button confirm popup built on TopPopUIBase, so showing it also blocks events. Show fills it
 * from a TwoBtnTipsData: text, vertical offset, button labels, optionally swapped button positions
 * and the yes/no callbacks. A click runs the data's callback first, then OnYesBtnClickCall or
 * OnNoBtnClickCall, which the mediator uses to destroy the panel. Show, hide and dispose are also
 * reported through the other Action fields.
 */
using System;
using LGui;
using UnityEngine;

public class UITipsPlayingPanel : TopPopUIBase
{
	public const string UITipsPlayingMediatorName = "UITipsPlayingMediatorName";

	public const string Name = "UITipsPlayingPanel";

	private LGui.LGuiRootMgr Tips_PlayingMgr;

	private LGui.LGuiBase Tips_Playing;

	private LGui.LGuiText Tx_Tips;

	private LGuiImageNum Tx_yes_Playing;

	private LGuiImageNum Tx_Cancel_Playing;

	private Action noCallBack;

	private Action yesCallBack;

	private LGui.LGuiBase btn_Cancel_Playing;

	private LGui.LGuiBase btn_Yes_Playing;

	private Vector3 originYesPosi;

	private Vector3 originNoPosi;

	public Action<LGuiRootMgr> OnShowCall;

	public Action OnHideCall;

	public Action OnDisposeCall;

	public Action OnYesBtnClickCall;

	public Action OnNoBtnClickCall;

	public override void OnCreate(ShowUIArg createUIMsg)
	{
		Tips_PlayingMgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "M_Playing_Tips", 0, SortingLayerName);
		Tips_Playing = Tips_PlayingMgr.Get("Tips_Playing");
		btn_Cancel_Playing = Tips_PlayingMgr.Get("btn_Cancel_Playing");
		btn_Yes_Playing = Tips_PlayingMgr.Get("btn_Yes_Playing");
		// The original button positions are saved once, so later Show calls can swap or restore
		// them from a fixed reference.
		originYesPosi = btn_Yes_Playing.transform.localPosition;
		originNoPosi = btn_Cancel_Playing.transform.localPosition;
		Tx_Tips = (Tips_PlayingMgr.Get("Tx_Tips") as LGui.LGuiText);
		Tx_yes_Playing = (Tips_PlayingMgr.Get("Tx_yes_Playing") as LGuiImageNum);
		Tx_yes_Playing.Text = "确定";
		Tx_Cancel_Playing = (Tips_PlayingMgr.Get("Tx_Cancel_Playing") as LGuiImageNum);
		// showArg must carry a TwoBtnTipsData, because Show reads its fields without a null check.
		TwoBtnTipsData showTipsData = createUIMsg.showArg as TwoBtnTipsData;
		Show(showTipsData);
	}

	public override void OnShow()
	{
		base.OnShow();
		if (OnShowCall != null)
		{
			OnShowCall(Tips_PlayingMgr);
		}
	}

	public override void OnHide()
	{
		base.OnHide();
		// Callbacks are dropped on hide, so a later Show starts without the previous request's
		// actions.
		yesCallBack = null;
		noCallBack = null;
		if (OnHideCall != null)
		{
			OnHideCall();
		}
	}

	public override void BeforeDispose()
	{
		if (OnDisposeCall != null)
		{
			OnDisposeCall();
		}
		base.BeforeDispose();
	}

	public void Show(TwoBtnTipsData showTipsData)
	{
		// BtnReverse swaps the two saved positions. Otherwise both buttons return to their
		// originals, undoing any earlier swap.
		if (showTipsData.BtnReverse)
		{
			btn_Cancel_Playing.transform.localPosition = originYesPosi;
			btn_Yes_Playing.transform.localPosition = originNoPosi;
		}
		else
		{
			btn_Cancel_Playing.transform.localPosition = originNoPosi;
			btn_Yes_Playing.transform.localPosition = originYesPosi;
		}
		// Only the y coordinate changes, and it is set directly to yOffset.
		Tips_Playing.transform.localPosition = new Vector3(Tips_Playing.transform.localPosition.x, showTipsData.yOffset, Tips_Playing.transform.localPosition.z);
		Tx_Tips.Text = showTipsData.text;
		yesCallBack = showTipsData.yesCallBack;
		btn_Yes_Playing.AddOnClick(OnBtnYesClick, null, BtnAnimType.ColorBlack);
		// A null or empty button text falls back to the default label.
		if (string.IsNullOrEmpty(showTipsData.cancelBtnTxt))
		{
			Tx_Cancel_Playing.Text = "取消";
		}
		else
		{
			Tx_Cancel_Playing.Text = showTipsData.cancelBtnTxt;
		}
		if (string.IsNullOrEmpty(showTipsData.sureBtnTxt))
		{
			Tx_yes_Playing.Text = "确定";
		}
		else
		{
			Tx_yes_Playing.Text = showTipsData.sureBtnTxt;
		}
		noCallBack = showTipsData.noCallBack;
		btn_Cancel_Playing.AddOnClick(OnBtnNoClick, null, BtnAnimType.ColorBlack);
	}

	private void OnBtnYesClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		// Yes is ignored while the scene is loading, so neither the callback nor the close runs
		// then. The No handler has no such check.
		if (SceneMgr.Instance.State != SceneMgr.SceneState.Loading)
		{
			if (yesCallBack != null)
			{
				yesCallBack();
			}
			if (OnYesBtnClickCall != null)
			{
				OnYesBtnClickCall();
			}
		}
	}

	private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (noCallBack != null)
		{
			noCallBack();
		}
		if (OnNoBtnClickCall != null)
		{
			OnNoBtnClickCall();
		}
	}

	protected override void InitDataAndSetComponentState()
	{
	}

	protected override void InitPanel()
	{
	}

	protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		AddMediator(new UITipsPlayingPanelMediator("UITipsPlayingMediatorName", this));
	}
}
