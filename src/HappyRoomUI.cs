/*
 * Builds a lobby screen on the main UI canvas with an exit button, a swappable background and one
 * 2v2 room entry that shows an online count and an effect. OnCreate builds the root module, and
 * Start then adds the room entry under the HContent element found there, so that order matters.
 * Clicks, showing and the online count go out through delegate fields that the HappyRoomUIMediator
 * added in RegisterMediator fills in. StartTimer runs a coroutine that calls enterRoomTimerOut if
 * waitForResult is still set after about two seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using PureMVC.Patterns.Facade;
using PureMVC.Interfaces;


public class HappyRoomUI : BaseUI
{
	public const string Name = "HappyRoomUI";

	public LGuiRootMgr mgr;
	public LGuiBase mVcontent;
	LGuiRootMgr m2v2RoomTypeBtn;
	private GameObject m2v2RoomTypeAnim;

	LGuiRootMgr mfanbeiXueliuTypeBtn;
	public List<GameObject> vFxObjList = new List<GameObject>();

	/// <summary>
	/// Must be set true before StartTimer, because the timer loop ends as soon as it reads false.
	/// Hide and ResetWaitForResult clear it.
	/// </summary>
	public bool waitForResult;
	public Action enterRoomTimerOut;
	
	public Action OnBtnOutClickCall;
	public Func<string, string> RefreshRoom2v2OnlineNumCall;

	public Action OnRoom2v2ItemClickCall;
	public Action OnShowCall;

	public override int TypeZ ()
	{
		return 11000;
	}

	public override BaseUI.CanvasType GetCanvasType ()
	{
		return CanvasType.mainUICanvas;
	}

	public override void OnCreate (ShowUIArg createUIMsg)
	{
		InitUI ();
	}

	protected override void Start ()
	{
		base.Start ();
		RefreshRoomTypeBtn ();
	}

	protected override void InitDataAndSetComponentState ()
	{
	}

	protected override void InitPanel ()
	{
	}

	protected override void RegisterComponent ()
	{
	}

	protected override void RegisterMediator ()
	{
		AddMediator (new HappyRoomUIMediator (HappyRoomUIMediator.NAME, this));
	}

	public override void OnShow ()
	{
		base.OnShow ();
		ApplicationFacade.Instance.SendNotification("UpdateMoney",null);

		if (OnShowCall != null) 
		{
			OnShowCall ();
		}
	}

	/// <summary>
	/// The 2v2 effect sits under the room entry's di element, so it is despawned through FXManager
	/// before that entry module is destroyed. base.BeforeDispose runs last.
	/// </summary>
	public override void BeforeDispose ()
	{
		for (int i = 0; i < vFxObjList.Count; i++) 
		{
			Singleton<FXManager>.instance.DespawnFX (vFxObjList [i].transform);
		}
		vFxObjList.Clear ();

		if (m2v2RoomTypeAnim != null) 
		{
			Singleton<FXManager>.instance.DespawnFX(m2v2RoomTypeAnim.transform);
			m2v2RoomTypeAnim = null;
		}

		if (m2v2RoomTypeBtn != null) 
		{
			UnityEngine.Object.DestroyImmediate (m2v2RoomTypeBtn);
			m2v2RoomTypeBtn = null;
		}

		if(mfanbeiXueliuTypeBtn !=null)
		{
			UnityEngine.Object.DestroyImmediate (mfanbeiXueliuTypeBtn);
			mfanbeiXueliuTypeBtn = null;
		}

		base.BeforeDispose ();
	}

	private void InitUI()
	{
		// HContent in this module becomes the parent of the room entry built by
		// RefreshRoomTypeBtn, so this has to run before Start.
		mgr = LGuiGlobal.Mgr.CreateModule (Root, "Yulemishi", 0, base.SortingLayerName);

		mgr.Get("btn_out").AddOnClick(BtnOutClick, null, BtnAnimType.Icon, ClickType.Open,SoundName.clickInterface);

		this.mVcontent = mgr.Get ("HContent");
	}

	public void ChangeBG(string bgName)
	{
		StartCoroutine ("ChangeBGCourtine", bgName);
	}

	GameObject bg;
	private IEnumerator ChangeBGCourtine(string bgName)
	{
		LGuiImage img = LGuiGlobal.Mgr.CreateImage (this.BGRoot.gameObject, "bg", bgName, true);
		// Matches the EventStop height and keeps the aspect ratio. For example, a 1024 by 512
		// image under a 720 high EventStop becomes 1440 by 720.
		img.SizeDelta = new Vector2 (img.SizeDelta.x * EventStop.SizeDelta.y / img.SizeDelta.y, EventStop.SizeDelta.y);

		// The old background is destroyed only after the frame ends, so the new image is already
		// in place and the screen is never left without one.
		yield return new WaitForEndOfFrame ();
		if (this.bg != null) 
		{
			GameObject.DestroyImmediate (this.bg);
		}
		this.bg = img.gameObject;
	}

	/// <summary>
	/// The module and its effect are each created at most once. The click handler, online count and
	/// date text are set again on every call.
	/// </summary>
	public void RefreshRoomTypeBtn()
	{
		if (m2v2RoomTypeBtn == null) {
			m2v2RoomTypeBtn = LGuiGlobal.Mgr.CreateModule (mVcontent, "M_yule_xueliu2v2", 0, base.SortingLayerName);
		}

		if (m2v2RoomTypeBtn != null) {
			var di = m2v2RoomTypeBtn.Get ("di");
			di.AddOnClick (OnRoom2v2ItemClick, null, BtnAnimType.Scale, ClickType.Open,SoundName.clickInterface);
			var Tx_renshu = m2v2RoomTypeBtn.Get ("tx_renshu") as LGuiText;
			// The count comes from the mediator's callback for the key xueliu2v2_room. If no
			// callback is set, the text becomes null.
			Tx_renshu.Text = RefreshRoom2v2OnlineNumCall != null ? RefreshRoom2v2OnlineNumCall ("xueliu2v2_room") : null;

			var Tx_riqi = m2v2RoomTypeBtn.Get ("tx_riqi") as LGuiText;

			Tx_riqi.Text = GameLocalResConfig.game2v2Date;
			Tx_riqi.gameObject.SetActive (false);

			if (m2v2RoomTypeAnim == null) 
			{
				var fx = Singleton<FXManager>.instance.GetFXPrefab ("Avatar/Effects/Fx_2v2_anim", di.transform); 
				m2v2RoomTypeAnim = fx;
				Singleton<UIManager>.instance.SetFxOrder(fx, 801, this.SortingLayerName);
				fx.transform.localPosition = Vector3.zero;
			}
		}
	}

	private void BtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (OnBtnOutClickCall != null) 
		{
			 OnBtnOutClickCall ();
		}
	}

	private void OnRoom2v2ItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		if (OnRoom2v2ItemClickCall != null) 
		{
			OnRoom2v2ItemClickCall ();
		}
	}

	private void OnFanbeiItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
	{
		ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() 
			{ 
				isStopEvent = false, 
				timer = 1.5f, 
				loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
				text = "正在开发中,请耐心等待~"
			}, 
			UIManager.UIOpenAction.DestorySameLayer);

	}

	public override void Hide ()
	{
		base.Hide ();
		// Hiding also stops the timer, so a pending timeout cannot fire while the screen is
		// hidden.
		this.ResetWaitForResult ();
	}

	public void StartTimer()
	{
		// Started by name so that ResetWaitForResult can stop it by name, since Unity's string
		// StopCoroutine only stops coroutines started that way.
		this.StartCoroutine ("EnterRoom2v2Timer");
	}

	public void ResetWaitForResult()
	{
		waitForResult = false;
		this.StopCoroutine ("EnterRoom2v2Timer");
	}

	/// <summary>
	/// Each pass adds one and then waits a second. Pass three reaches 3 and calls
	/// enterRoomTimerOut, about two seconds after the start. If waitForResult turns false first, or
	/// no callback is set, the loop just ends.
	/// </summary>
	private IEnumerator EnterRoom2v2Timer()
	{
		int timer = 0;
		while (true) 
		{
			if (waitForResult == false) {
				break;
			}

			timer++;
			if (timer >= 3) 
			{
				if(waitForResult == true)
				{
				if (enterRoomTimerOut == null) {
					break;
				}
					enterRoomTimerOut ();
					break;
				}
			}
			yield return new WaitForSeconds (1f);
		}
		yield return null;
	}
}
