/*
 * Builds a friend invite panel inside the parent screen's HaoyouUI element, with a close button
 * and one 2v2 invite entry, and starts it hidden. Button clicks go out through the
 * OnBtnCloseClickCallback and OnInvitePlay2V2Callback fields. RegisterMediator adds a
 * UIInviteFriendMediator with this module as its view.
 */
using System;
using UnityEngine;
using LGui;
using PureMVC.Patterns.Facade;


public class UIInviteFriendModule : ModuleUI
{
	public const string UIInviteFriendMediatorName = "UIInviteFriendMediatorName";
	
	public LGuiRootMgr parentMgr;
	public LGuiRootMgr rootMgr;
	LGuiBase vContent;

	public Action OnBtnCloseClickCallback;
	public Action OnInvitePlay2V2Callback;

	public override void OnCreate (object arg)
	{
		// arg must be the parent LGuiRootMgr. Any other value leaves parentMgr null, and the next
		// line throws.
		parentMgr = arg as LGuiRootMgr;
		
		rootMgr = LGuiGlobal.Mgr.CreateModule(parentMgr.Get ("HaoyouUI"), "Haoyou_yaoqingyouxiUI", 0, parentMgr.mSortingLayerName);
		myGameObj = rootMgr.Get ("Haoyou_yaoqingyouxiUI").gameObject;
		rootMgr.Get ("btn_Close").AddOnClick (OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
		vContent = rootMgr.Get ("VContent");

		Add2v2InviteBtn ();
		
		// Show only toggles myGameObj, the root object found in the new module.
		Show (false);
	}

	public void Add2v2InviteBtn(){
		// The entry uses the parent's sorting layer, like the panel, and fills both image-number
		// labels with fixed text.
		LGuiRootMgr m_haoyou_btn = LGuiGlobal.Mgr.CreateModule(vContent, "M_haoyou_btn", 0, parentMgr.mSortingLayerName);

		m_haoyou_btn.Get ("di_1").AddOnClick (OnBtnInviteGame2v2Click, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
		LGuiImageNum m_haoyou_btn_Tx_wanfa1 = m_haoyou_btn.Get ("Tx_wanfa1") as LGuiImageNum;
		LGuiImageNum m_haoyou_btn_Tx_wanfa2 = m_haoyou_btn.Get ("Tx_wanfa2") as LGuiImageNum;
		m_haoyou_btn_Tx_wanfa1.Text = "2v2";
		m_haoyou_btn_Tx_wanfa2.Text = "血流";
	}

	public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		// A click with no callback set does nothing here.
		if (OnBtnCloseClickCallback != null) {
			OnBtnCloseClickCallback ();
		}
	}

	public void OnBtnInviteGame2v2Click(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (OnInvitePlay2V2Callback != null) 
		{
			OnInvitePlay2V2Callback ();
		}
	}

	public void Show(bool isShow)
	{
		myGameObj.SetActive (isShow);
	}

	protected override void InitPanel()
	{
	}

	protected override void InitDataAndSetComponentState()
	{
	}

	protected override void RegisterComponent()
	{
	}

	protected override void RegisterMediator()
	{
		AddMediator (new UIInviteFriendMediator (UIInviteFriendMediatorName, this));
	}

	public override void OnReset () {
		base.OnReset ();
	}
}
