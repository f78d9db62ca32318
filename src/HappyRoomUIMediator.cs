/*
 * Connects HappyRoomUI to game data. The constructor hooks the view's delegates. InitData runs on
 * registration and again on every show: it fetches the role, room and account proxies, refreshes
 * the background and asks for the 2v2 room list. The hooked callbacks read roleProxy and
 * roomProxy, so they depend on InitData having run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using PureMVC.Patterns.Facade;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;

public class HappyRoomUIMediator : Mediator {
	public static string NAME = "HappyRoomUIMediator";
	private RoleProxy roleProxy;
    private RoomProxy roomProxy;
    private AccountProxy accountProxy;

	public string bgName = "";

	public HappyRoomUIMediator(string mediatorName, object viewComponent = null):base(mediatorName, viewComponent)
	{
		// With no view there is nothing to hook, so no callbacks are set.
		if (viewComponent == null) {
			return;
		}

		this.GetHappyRoomUI.OnBtnOutClickCall += (()=>
			{
				UIManager.DestroyUI(HappyRoomUI.Name,true);
				roleProxy.GetData.wearingAvatarData.avatarAnimType = AvatarAnimType.room2MainAnim;
				ApplicationFacade.Instance.CreateUIHandle("MainUI", null);
			}
		);

		GetHappyRoomUI.OnShowCall += ()=>
		{
			this.InitData();
		};

		GetHappyRoomUI.RefreshRoom2v2OnlineNumCall += (string arg) =>
		{
			return roomProxy.GetOnlineRoomSumNum(arg) + "";
		};

		GetHappyRoomUI.OnRoom2v2ItemClickCall += () => 
		{
			EnterTableManager.SelectRoomData selectRoomData = null;
			// Takes the first room under xueliu that is flagged isRecommend. If the key is missing
			// or no room is flagged, the click does nothing. The same data goes in as both
			// arguments, and Room2v2UI opens only from the RequestEnterTable callback.
			if(roomProxy.GetData.roomDics.ContainsKey("xueliu"))
			{
				foreach(RoomItem room in roomProxy.GetData.roomDics["xueliu"].room2v2Items)
				{
					if(room.isRecommend)
					{
						selectRoomData = new EnterTableManager.SelectRoomData (){ selectRoomId=room.roomId, modeName = room.modeName};
						break;
					}
				}

				if(selectRoomData != null)
				{
					MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectRoomData, selectRoomData, ()=>
						{
							ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null);
						}
					);
				}
			}
		};

		GetHappyRoomUI.enterRoomTimerOut = () =>
		{
			// The wait is cleared first so the timer stops before the rotating tip is shown.
			GetHappyRoomUI.ResetWaitForResult ();
			ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData() 
				{ 
					loadingImageName = "Commond_UI1_53",
					isStopEvent = false, 
					timer = 1.0f, 
					loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
					text = "网络不稳定，请稍候再试"
				}, 
				UIManager.UIOpenAction.DestorySameLayer);

		};
	}
	protected HappyRoomUI GetHappyRoomUI{ get { return (ViewComponent as HappyRoomUI); } }

	public override void OnRegister ()
	{
		base.OnRegister ();
		InitData ();
	}

	private void InitData()
	{
		this.roleProxy = this.Facade.RetrieveProxy ("RoleProxy") as RoleProxy;
			if (this.roleProxy == null)
			{ throw new Exception ("RoleProxy is null."); }
        
		this.roomProxy = Facade.RetrieveProxy (RoomProxy.NAME) as RoomProxy;
			if (this.roomProxy == null)
			{ throw new Exception (RoomProxy.NAME + "is null."); }

		this.accountProxy = this.Facade.RetrieveProxy ("AccountProxy") as AccountProxy;
		if (this.accountProxy == null)
		{ throw new Exception ("AccountProxyis null."); }

		SendNotification ("game_dataCliCmd",null,null);

		// bgName starts empty, so the first run changes the background unless blurBGName is also
		// empty. Later shows skip ChangeBG while the name stays the same.
		if (bgName != roleProxy.GetData.wearingBGData.blurBGName) {
			bgName = roleProxy.GetData.wearingBGData.blurBGName;
			GetHappyRoomUI.ChangeBG (bgName);
		}

		// The same xueliu2v2_room entry is stored on the room proxy and then sent with the room
		// list request.
		roomProxy.GetData.gameTypeData = GameConstDataMgr.gameTypeDic["xueliu2v2_room"];
		GameTypeData gameTypeData = GameConstDataMgr.gameTypeDic ["xueliu2v2_room"];
		SendNotification("room_listCliCmd",gameTypeData);
	}

	public override string[] ListNotificationInterests ()
	{
		List<string> list = new List<string>();
        list.Add("ReqEnterGame");
        list.Add("WearChangeBG");
		return list.ToArray();
	}

	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name) {
		case "WearChangeBG":
			if (GetHappyRoomUI.IsActive && bgName != this.roleProxy.GetData.wearingBGData.bgName) {
				bgName = roleProxy.GetData.wearingBGData.blurBGName;
				GetHappyRoomUI.ChangeBG (roleProxy.GetData.wearingBGData.blurBGName);
			}
			break;

		case "ReqEnterGame":
			// ReqEnterGame becomes EnterGame only while this lobby is active.
			if (GetHappyRoomUI.IsActive) {
				SendNotification("EnterGame");
			}
			break;

		default:
			break;
		}
	}

}
