/*
 * A PureMVC mediator that links UIUserInfoPanel, the panel of player heads around the table, to
 * the game's notifications and proxies. The constructor subscribes to three panel callbacks: head
 * click, chat sound and left anchor ratio. Those handlers read proxy fields that OnRegister fills,
 * so they only work after registration. HandleNotification sends each name listed in
 * ListNotificationInterests to one panel method, casting Body to the type that case expects. A few
 * cases also mark TransMgr transactions complete or turn one notification into another.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UIUserInfoMediator : Mediator
{
	/// <summary>
	/// Returns null when no view component was given or when it is not a UIUserInfoPanel.
	/// </summary>
	public UIUserInfoPanel GetUIUserInfoPanel
	{
		get
		{
			return base.ViewComponent as UIUserInfoPanel;
		}
	}

	public UIUserInfoMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
		// Handlers are attached only when a view is passed in; without one, the panel's callbacks
		// never reach this mediator.
		if (viewComponent != null)
		{
			GetUIUserInfoPanel.BtnHeadClickCall += delegate(object arg)
			{
				// The argument must be PlayerData; any other type throws InvalidCastException.
				PlayerData playerData = (PlayerData)arg;
				long userId = -1L;
				string text = "";
				string text2 = "";
				int mySeat = -1;
				gameTableProxy.GetViewPos(playerData.seatId);
				userId = playerData.userId;
				// A null money text becomes an empty string, which then fails the guard below and
				// stops the popup.
				text = (GameUtility.GetMoneyTxt(playerData.tableCoin, 4) ?? "");
				text2 = playerData.pic;
				mySeat = playerData.seatId;
				// The personal info popup opens only when the user id, money text and picture are
				// all set.
				if (userId != -1L && text != "" && text2 != "")
				{
					// Requests the bag item list before the info panel is opened.
					SendNotification("item5List", new BagRequestData
					{
						action = "list",
						itemId = -1
					}, null);
					// For the player's own account, chipNum uses the role proxy's chip text
					// instead of the formatted table coin.
					ShowPersonInfoData body = new ShowPersonInfoData
					{
						userId = userId,
						openFrom = 0,
						chipNum = (userId != accProxy.GetData.userId) ? text : roleProxy.GetData.GetChipTx,
						picUrl = text2,
						seatId = mySeat
					};
					// The panel is created before ShowPersonInfo is sent, and the BI report
					// carries the clicked seat's view position as its single parameter.
					ApplicationFacade.Instance.CreateUIHandle("UIPersonInfoPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
					SendNotification("ShowPersonInfo", body, null);
					MonoSingleton<TalnotiaSDK>.Instance.BIReport(21009.ToString(), new List<string>
					{
						gameTableProxy.GetViewPos(playerData.seatId).ToString()
					});
				}
			};
			GetUIUserInfoPanel.OnPlayChatTxtSoundCall += delegate(int localSeat, int msgIndex)
			{
				// Nothing plays if the local seat is unknown or the message index has no mapped
				// sound.
				if (gameTableProxy.PlayerLocalSeatDic.ContainsKey(localSeat))
				{
					bool isBoy = gameTableProxy.PlayerLocalSeatDic[localSeat].IsAvatarBoy;
					if (GameConstDataMgr.chatTextDic.ContainsKey(msgIndex))
					{
						SoundName name = GameConstDataMgr.chatTextDic[msgIndex];
						MonoSingleton<SoundManager>.Instance.PlaySound(name, SoundType.TableChatFx, true, isBoy, false);
					}
				}
			};
			GetUIUserInfoPanel.RefreshLeftRatioCallBack += delegate(float leftRatio)
			{
				// Writes the panel's reported ratio into the shared table data.
				gameTableProxy.GetGameTableData.leftAnchorRatio = leftRatio;
			};
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
		// Each of the four proxies must already be registered, or registering this mediator
		// throws. The HuanSanZhang proxy is not fetched here; it is looked up on each direction
		// change.
		gameTableProxy = (Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy);
		if (gameTableProxy == null)
		{
			throw new Exception(GameTableProxy.NAME + "is null");
		}
		accProxy = (Facade.RetrieveProxy("AccountProxy") as AccountProxy);
		if (accProxy == null)
		{
			throw new Exception("AccountProxyis null");
		}
		roleProxy = (Facade.RetrieveProxy("RoleProxy") as RoleProxy);
		if (roleProxy == null)
		{
			throw new Exception("RoleProxyis null");
		}
		roomProxy = (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy);
		if (roomProxy == null)
		{
			throw new Exception(RoomProxy.NAME + "is null");
		}
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		// Each name here has a matching case label in HandleNotification; a name listed without a
		// case would be silently ignored.
		return new List<string>
		{
			"RefreshSitInfo",
			"ShowFlyScore",
			"SetCurDiretion",
			"ChargeSucc",
			"RoundResult",
			"RefreshTextMoney",
			"RefreshUserGuohuInfo",
			"ShowUserAlreadyTing",
			"ShowUserGameState",
			"ShowYuYinKuang",
			"ShowEmotions",
			"ShowMagicEmotion",
			"ShowUserChat",
			"EndTableGame",
			"UserLeave",
			"UserHide",
			"UserReady",
			"RefreshUserStatusTxt",
			"NextGame",
			"ChangeSelfHeadPosForHorse",
			"ResetSelfHeadPos",
			"ShowFriendContent",
			"RefreshTextScore",
			"BirdFlyFxAnimate",
			"ShowZhuangIcon",
			"ShowBirdBeiShu",
			"ShowUserLaPaoZuoIcon",
			"HideUserLaPaoZuoIcon",
			"ShowUserDaPiaoScoreIcon",
			"ShowUserChickenIcon",
			"UpdateMoney",
			"HideUserHead"
		}.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		switch (name)
		{
		case "UpdateMoney":
			// Money updates are ignored while a hand is in play. Otherwise the role's chip total
			// is shown as a single absolute value.
			if (this.gameTableProxy.GetGameTableData.tableState == TableState.Playing)
			{
				return;
			}
			this.GetUIUserInfoPanel.RefreshTxMoney(new TxMoneyData
			{
				isDelta = false,
				moneys = new List<long>
				{
					this.roleProxy.GetData.chip
				}
			});
			return;
		// NextGame and RoundResult both end up in OnGameOver.
		case "NextGame":
			this.GetUIUserInfoPanel.OnGameOver();
			return;
		case "UserReady":
			// These seat cases expect a boxed int as Body; any other type throws on the cast.
			this.GetUIUserInfoPanel.UserReady((int)notification.Body);
			return;
		case "UserHide":
			this.GetUIUserInfoPanel.UserHide((int)notification.Body);
			return;
		case "UserLeave":
			this.GetUIUserInfoPanel.UserLeave((int)notification.Body);
			return;
		case "RoundResult":
			this.GetUIUserInfoPanel.OnGameOver();
			return;
		case "RefreshSitInfo":
		{
			// The room type flag is refreshed on every seat update, before the head is created.
			GetUIUserInfoPanel.IsRoom2v2Match = this.roomProxy.GetData.Is2v2RoomType();
			PlayerData playerData = notification.Body as PlayerData;
			// The server seat id is mapped to a view position, which selects the head slot.
			int viewPos = this.gameTableProxy.GetViewPos(playerData.seatId);
			this.GetUIUserInfoPanel.CreateHead(viewPos, playerData);
			GameTypeData gameTypeData = this.roomProxy.GetData.gameTypeData;
			// Exactly one of the two texts is active: money for ordinary rooms, score for 2v2 or
			// friend rooms.
			this.GetUIUserInfoPanel.SetUserMoneyTextActive(!gameTypeData.is2v2Type() && !gameTypeData.isFriendType());
			this.GetUIUserInfoPanel.SetUserScoreTextActive(gameTypeData.is2v2Type() || gameTypeData.isFriendType());
			return;
		}
		case "HideUserHead":
		{
			int seatId = (int)notification.Body;
			int headViewPos = this.gameTableProxy.GetViewPos(seatId);
			this.GetUIUserInfoPanel.HideHead(headViewPos);
			return;
		}
		case "ShowYuYinKuang":
		{
			FriendRoomYuyinArgu sendData = notification.Body as FriendRoomYuyinArgu;
			this.GetUIUserInfoPanel.ShowYuyinkuang(sendData);
			return;
		}
		case "RefreshTextMoney":
			this.GetUIUserInfoPanel.RefreshTxMoney(notification.Body as TxMoneyData);
			return;
		case "RefreshUserGuohuInfo":
		{
			UIUserInfoPanel getUIUserInfoPanel = this.GetUIUserInfoPanel;
			GuoHuData getUserGuoHuInfo = notification.Body as GuoHuData;
			getUIUserInfoPanel.RefreshGuohuInfo(getUserGuoHuInfo);
			return;
		}
		case "ShowUserAlreadyTing":
			// Accepted but has no effect on the panel.
			return;
		case "ShowUserGameState":
			this.GetUIUserInfoPanel.ShowUserGameState(notification.Body as UserStateData);
			return;
		case "SetCurDiretion":
		{
			this.huanSanZhangProxy = (Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy);
			// The direction highlight is skipped while the HuanSanZhang data's Color is -1. When
			// that proxy is not registered, the update goes ahead.
			if (this.huanSanZhangProxy != null && this.huanSanZhangProxy.GetData.Color == -1)
			{
				return;
			}
			DirectionInfo directionInfo = notification.Body as DirectionInfo;
			int viewPos2 = this.gameTableProxy.GetViewPos(directionInfo.currDirect);
			this.GetUIUserInfoPanel.RefreshHeadAnimate(directionInfo, viewPos2);
			return;
		}
		case "ChargeSucc":
			// ChargeData goes to a RefreshTxMoney overload that is separate from the TxMoneyData
			// one.
			this.GetUIUserInfoPanel.RefreshTxMoney(notification.Body as ChargeData);
			return;
		case "ShowEmotions":
			this.GetUIUserInfoPanel.PlayGameEmotion(notification.Body as RequestTableChatData);
			// The transaction is marked complete only after the emotion has started on the panel.
			Singleton<TransMgr>.instance.TransCompleted("ShowEmotions");
			return;
		case "ShowMagicEmotion":
			this.GetUIUserInfoPanel.PlayMagicEmotion(notification.Body as RequestTableChatData);
			return;
		case "ShowUserChat":
		{
			UIUserInfoPanel getUIUserInfoPanel2 = this.GetUIUserInfoPanel;
			TableChatData chatContent = notification.Body as TableChatData;
			getUIUserInfoPanel2.PlayUserChat(chatContent);
			return;
		}
		case "ShowFriendContent":
		{
			RequestTableChatData requestTableChatData = notification.Body as RequestTableChatData;
			// Converts a friend-room chat request into TableChatData and re-sends it as
			// ShowUserChat. That notification comes back into this mediator and reaches
			// PlayUserChat.
			TableChatData notification2 = new TableChatData
			{
				chat = requestTableChatData.content,
				localSeatId = requestTableChatData.sendLocalSeatId
			};
			this.SendNotification("ShowUserChat", notification2, null);
			return;
		}
		case "RefreshUserStatusTxt":
			this.GetUIUserInfoPanel.ResetUserStatus();
			return;
		case "ChangeSelfHeadPosForHorse":
			this.GetUIUserInfoPanel.ChangeHeadPosForHorse();
			return;
		case "ResetSelfHeadPos":
			this.GetUIUserInfoPanel.ResetHeadPos();
			return;
		case "RefreshTextScore":
			this.GetUIUserInfoPanel.RefreshTxScore(notification.Body as TxScoreData);
			// The score refresh is applied before its transaction is marked complete.
			TransMgr.Instance.TransCompleted("RefreshTextScore");
			return;
		case "BirdFlyFxAnimate":
			this.GetUIUserInfoPanel.PlayBirdFlyFx();
			return;
		case "ShowZhuangIcon":
		{
			int zhuangSeatId = (int)notification.Body;
			this.GetUIUserInfoPanel.ShowZhuangIcon(zhuangSeatId);
			return;
		}
		case "ShowBirdBeiShu":
			this.GetUIUserInfoPanel.ShowBirdBeishu();
			return;
		case "ShowUserLaPaoZuoIcon":
		{
			LaPaoZuoData laPaoZuoData = notification.Body as LaPaoZuoData;
			// A body of the wrong type becomes null through the as-cast and is skipped, unlike the
			// unchecked cases above.
			if (laPaoZuoData != null)
			{
				this.GetUIUserInfoPanel.ShowLaPaoZuoInfo(laPaoZuoData);
			}
			return;
		}
		case "ShowUserDaPiaoScoreIcon":
			this.GetUIUserInfoPanel.ShowDaPiaoScore(notification.Body as List<int>);
			return;
		case "ShowUserChickenIcon":
		{
			ChickenAnimData showChickenAnimData = notification.Body as ChickenAnimData;
			if (showChickenAnimData != null)
			{
				this.GetUIUserInfoPanel.ShowUserChickenIcon(showChickenAnimData);
			}
			return;
		}
		}
	}

	public static string NAME = "UIUserInfoMediator";

	private AccountProxy accProxy;

	private RoleProxy roleProxy;

	private GameTableProxy gameTableProxy;

	/// <summary>
	/// Looked up again on every SetCurDiretion, so it can be null if that proxy is not registered.
	/// </summary>
	private HuanSanZhangProxy huanSanZhangProxy;

	private RoomProxy roomProxy;
}
