/*
 * Turns server replies for the 2v2 team room into local state changes and UI notifications.
 * Execute fetches the game-table, role, room and account proxies, takes the reply's "result"
 * object and branches on its "action" string; unknown actions and an empty action do nothing. The
 * chosen handler reads that result object, either through the result field set just before it runs
 * or as a parameter. It then updates the room proxy's group data, selected room or chat history,
 * and sends PureMVC notifications or opens tip panels for the views to act on.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class Room2v2SvrCmd : SimpleCommand 
{
	private GameTableProxy gameTableProxy;
	private RoleProxy roleProxy;
	private RoomProxy  roomProxy;
	private AccountData accountData;
	/// <summary>
	/// Set by Execute before any handler runs; EnterAction, UpdateGroupInfoAction, ReadyAction,
	/// ChatAction and EnterTableAction read it here instead of taking a parameter.
	/// </summary>
	private JsonData result;

	public override void Execute (INotification notification)
	{
		base.Execute (notification);

		this.gameTableProxy = base.Facade.RetrieveProxy (GameTableProxy.NAME) as GameTableProxy;

		this.roleProxy = base.Facade.RetrieveProxy ("RoleProxy") as RoleProxy;

		this.roomProxy = base.Facade.RetrieveProxy (RoomProxy.NAME) as RoomProxy;

		var accountProxy = base.Facade.RetrieveProxy ("AccountProxy") as AccountProxy;
		// The account's userId is what UpdateGroupInfoAction uses to decide whether a group update
		// concerns this player.
		accountData = accountProxy.GetData;

		JsonResponse obj = notification.Body as JsonResponse;
		result = obj.data ["result"];
		string action = result ["action"].ToString ();
		if (!string.IsNullOrEmpty (action)) 
		{
			if (action.Equals ("enter")) 
			{
				EnterAction ();
			}
			else if (action.Equals ("groupInfo")) 
			{
				UpdateGroupInfoAction ();
			}
			else if (action.Equals ("leave")) 
			{
				long leaveUserId = result ["userId"].ToInt32 ();
				// The leave notification goes out before the chat history and group data are
				// wiped, so listeners still see the old team when they handle it.
				SendNotification (Room2v2Notification.Room2v2MemberLeave, leaveUserId);
				roomProxy.GetData.chatLocalHistory.chatList.Clear ();
				roomProxy.GetData.room2v2GroupData.Reset ();
			}
			else if (action.Equals ("chat")) 
			{
				ChatAction ();
			}
			else if (action.Equals ("ready")) 
			{
				ReadyAction ();
			}
			else if (action.Equals ("enter_table")) 
			{
				EnterTableAction ();
			}
			else if (action.Equals ("change_room")) 
			{
				ChangeRoomAction (result);
			}
			else if (action.Equals ("info")) 
			{
				VerificationGroupId (result);
			}
			else if(action.Equals("group_dismiss")) {
				GroupDismissAction(result);
			}
		}
	}

	/// <summary>
	/// Any nonzero errCode is treated as a failed join and the whole result is passed to listeners;
	/// the world chat panel is hidden in both cases.
	/// </summary>
	private void EnterAction()
	{
		if (result ["errCode"].ToInt32 () == 0) 
		{
			SendNotification (Room2v2Notification.NotifyRoom2v2GroupIdSuccess, null);
		} 
		else 
		{
			SendNotification (Room2v2Notification.NotifyRoom2v2GroupIdError, result);
		}
		SendNotification ("HideWorldChatPanel");
	}

	/// <summary>
	/// Rebuilds the member list from the "group" array and stores it only if the local account is
	/// one of the members; an update for another group is dropped, though the world chat panel is
	/// still hidden.
	/// </summary>
	private void UpdateGroupInfoAction()
	{
		string groupID = result ["groupId"].ToString ();
		bool isCurrentGroupData = false;
		List<Room2v2GroupUserData> list = new List<Room2v2GroupUserData> ();
		long recommandRoomId = result ["roomId"].ToLong ();

		JsonData data = result ["group"];
		if (data != null) {
			for (int i = 0; i < data.Count; i++) 
			{
				Room2v2GroupUserData md = new Room2v2GroupUserData ();
				md.userId = data [i] ["userId"].ToInt32();
				md.userName = data [i] ["nick"].ToString();
				md.purl = data [i] ["purl"].ToString();
				md.isCaptain = data [i] ["captain"].ToInt32() == 1 ? true : false;
				md.readyState = data [i] ["ready"].ToInt32();
				md.chip = data [i] ["chip"].ToLong ();

				List<BagDetail> avatars = new List<BagDetail> ();
				// Each avatar entry is a four-element array read by position: item id, kind id,
				// count, time. When "avatar" is absent the member's avatar list stays null rather
				// than empty.
				if (data [i] ["avatar"] != null) 
				{
					for(int j = 0; j < data[i]["avatar"].Count; j++) {
						var avatarData = data [i] ["avatar"] [j];
						BagDetail avatar = new BagDetail ();
						avatar.itemId = avatarData [0].ToInt32 ();
						avatar.itemKindId = avatarData [1].ToInt32 ();
						avatar.itemNum = avatarData [2].ToInt32 ();
						avatar.time = avatarData [3].ToInt32 ();
						avatars.Add (avatar);
					}
					md.avatar = avatars;
				}

				list.Add (md);

				if (md.userId == accountData.userId) {
					isCurrentGroupData = true;
				}
			}
			// Group id, recommended room id and member list are replaced together, so views
			// refreshed by the notification see one consistent snapshot.
			if (isCurrentGroupData) 
			{
				roomProxy.GetData.room2v2GroupData.groupID = groupID;
				roomProxy.GetData.room2v2GroupData.RecommandRoomId = recommandRoomId;
				roomProxy.GetData.room2v2GroupData.userList = list;
				SendNotification (Room2v2Notification.RefreshRoom2v2MemberInfo, roomProxy.GetData.room2v2GroupData);
			}
		}
		SendNotification ("HideWorldChatPanel");
	}

	/// <summary>
	/// Only the error codes below produce a reaction; 0 and any other code do nothing here.
	/// </summary>
	private void ReadyAction()
	{
		int errorCode = result ["errCode"].ToInt32 ();
		if (errorCode == -6) 
		{
			for (int i = 0; i < result ["locs"].Count; i++) 
			{
				// A location is a "server.room" string, e.g. "3.1024" gives server 3 and room
				// 1024; int.Parse and long.Parse throw if either part is not numeric.
				string[] locArray = result ["locs"][0].ToString ().Split ('.');
				int serverID = int.Parse (locArray [0]);//服务器ID
				long roomId = long.Parse (locArray [1]);//桌子ID
				// Already in the game scene: the room's id and game type are recorded, the current
				// table is ended and a quick start is requested.
				if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
				{
					roomProxy.UpdateGameType (roomId);
					SendNotification ("EndTableGame");
					roomProxy.GetData.selectRoomId = roomId;//记录桌子ID
					SendNotification ("QuickStartCliSend");
				}
				else
				{
                    ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
                    {
                        text = "你已经在其他游戏中，是否返回对局",
                        yesCallBack = () =>
                        {
                            roomProxy.UpdateGameType(roomId);
                            roomProxy.GetData.selectRoomId = roomId;//记录桌子ID
                            // The yes action records the room but enters the table only if the
                            // player is in the hall scene when it is pressed; no does nothing.
                            if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall)
                            {
                                MonoSingleton<EnterTableManager>.Instance.EnterTableByRoomId(roomProxy.GetData.selectRoomId);
                            }
                        },
                        noCallBack = () =>
                        {

                        },
                    }, UIManager.UIOpenAction.DestorySameLayer,false);
				}
			}
		}
		else if (errorCode == -5) 
		{
			ApplicationFacade.Instance.CreateUIHandle ("UITipsLoadingPanel", new LoadingTipsData () 
			{
				isStopEvent = false,
				timer = 1.5f,
				loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
				text = StringUtils.GetLocalText("TeamMateNotReady")
			}, UIManager.UIOpenAction.DestorySameLayer,false);
		}
		else if (errorCode == -7)
		{
			ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel",new LoadingTipsData()
				{
				isStopEvent = false,
					timer = 1.5f,
					loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
					text = StringUtils.GetLocalText("MoneyNotEnoughtTip")
			},UIManager.UIOpenAction.DestorySameLayer,false);
		}
		else if (errorCode == -8)
		{
			// -8 clears the charge-in-progress flag that ChangeRoomAction sets when it starts a
			// purchase.
			if (roomProxy.GetData.room2v2GroupData.isEnterGameCharge) {
				roomProxy.GetData.room2v2GroupData.isEnterGameCharge = false;
			}
			ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData () 
			{
				isStopEvent = false,
				timer = 1.5f,
				loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
				text = StringUtils.GetLocalText("TeatMateMoneyNotEnough")
			},UIManager.UIOpenAction.DestorySameLayer,false);
		} 
		else if(errorCode == -13) 
		{
			SendNotification ("Room2v2BackToMain");//3小时返回游戏登陆
		}
	}

	/// <summary>
	/// The chat is always broadcast, but only a speaker found in the current group gets a name and
	/// is kept in the local history; an unknown speaker reaches listeners with a null speakerName.
	/// </summary>
	private void ChatAction()
	{
		long uid = result ["speakerUid"].ToInt32 ();
		string content = result ["content"].ToString ();
		int contentType = result ["contentType"].ToInt32 ();
		Room2v2GroupUserData md = roomProxy.GetData.room2v2GroupData.getDataFromUid (uid);

		Room2v2ChatData data = new Room2v2ChatData ();
		data.speakerUid = uid;
		data.chat = content;
		data.contentType = contentType;
		if (md != null) {
			data.speakerName = md.userName;
			roomProxy.GetData.chatLocalHistory.chatList.Add (data);
		}
		SendNotification (Room2v2Notification.Room2v2Chat, data);
	}

	/// <summary>
	/// Only a success reply moves on; without a roomId, EnterGame uses whatever selectRoomId was
	/// already stored.
	/// </summary>
	private void EnterTableAction() 
	{
		if (result ["errCode"] != null && result ["errCode"].ToInt32 () == 0) 
		{
			if (result ["roomId"] != null) 
			{
				long roomId = result ["roomId"].ToLong ();
				roomProxy.GetData.selectRoomId = roomId;
			}
			SendNotification ("EnterGame");
		}
	}

	/// <summary>
	/// Success refreshes the selected room item; -7 opens a purchase when the reply names a product
	/// found in the shop table, else shows a money tip; -8 shows the TeatMateMoneyNotEnough tip.
	/// </summary>
	private void ChangeRoomAction(JsonData result) //  选择另一个匹配(邀请队友变更房间列表)
	{
		if (result ["errCode"] != null) 
		{
			int errorCode = result ["errCode"].ToInt32 ();
			if (errorCode == 0) 
			{
				if (result ["roomId"] != null) 
				{
					long roomId = result ["roomId"].ToLong ();
					SendNotification (Room2v2Notification.RefreshSelectRoomItem,roomId);
				}
			}
			else if (errorCode == -7)
			{
				if (result ["productId"] != null) 
				{
					string productId = result ["productId"].ToString ();
					if (GameConstDataMgr.shopItem.ContainsKey (productId)) 
					{
						ShopItemConstData data = GameConstDataMgr.shopItem [productId];
						SendNotification ("ChargeCommand", data, "EnterGameCharge");
						// ReadyAction clears this flag on a -8 reply.
						roomProxy.GetData.room2v2GroupData.isEnterGameCharge = true;
					}
					else
					{
						ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData () 
						{
							isStopEvent = false,
							timer = 1.5f,
							loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
							text = StringUtils.GetLocalText("MoneyNotEnoughtTip")
						},UIManager.UIOpenAction.DestorySameLayer,false);
					}
				}
				else
				{
					ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData () 
					{
						timer = 1.5f,
						loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
						text = StringUtils.GetLocalText("MoneyNotEnoughtTip")
					},UIManager.UIOpenAction.DestorySameLayer,false);
				}
			}
			else if(errorCode == -8 ) {
				ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData () 
				{
					isStopEvent = false,
					timer = 1.5f,
					loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
					text = StringUtils.GetLocalText("TeatMateMoneyNotEnough")
				},UIManager.UIOpenAction.DestorySameLayer,false);
			}
		}
	}

	/// <summary>
	/// Packs the error code, group id, in-game flag and a fullness test into one object for
	/// RefreshByGroupId listeners; nothing is sent when errCode is missing.
	/// </summary>
	private void VerificationGroupId(JsonData result) //  验证房间ID
	{
		if (result ["errCode"] != null) 
		{
			int errorCode = result ["errCode"].ToInt32 ();
			string groupId = result ["groupId"].ToString ();
			bool isGame = result ["inGame"].ToBool ();
			bool isFull = false;
			// A group counts as full at exactly two members, the size of one 2v2 team; a missing
			// array means not full.
			if (result ["group"] != null && result ["group"].Count == 2)
			{
				isFull = true;
			}

			UIWorldChatMediator.RefreshByGroupIdData datas = new UIWorldChatMediator.RefreshByGroupIdData ();
			datas.errorCode = errorCode;
			datas.groupId = groupId;
			datas.InGame = isGame;
			datas.isFull = isFull;

			SendNotification ("RefreshByGroupId",datas);
		}
	}

	/// <summary>
	/// Acts only on a successful dismiss while in the game scene; elsewhere the reply is ignored.
	/// Confirming the dialog clears other table icons and transfers to the hall, passing
	/// "Room2v2UI" to TransferToScene.
	/// </summary>
	private void GroupDismissAction(JsonData result) // 解散
	{
		if (result ["errCode"] != null && result ["errCode"].ToInt32()== 0) 
		{
			if (SceneMgr.Instance.CurrentSceneName == SceneName.Game) 
			{
                ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData() 
				{
					yesCallBack = () =>
					{
						Singleton<GameTableMgr>.instance.RemoveOtherIcons();
						SceneMgr.Instance.TransferToScene(SceneName.Hall, "Room2v2UI",null, true);
					},
					text = "没有匹配成功，请重试哦~"
                }, UIManager.UIOpenAction.DestorySameLayer,false);
			}
		}
	}
}
