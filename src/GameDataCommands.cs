/*
 * Runs the exit flow and several hall requests as PureMVC commands. QuitGameCheckCmd reads
 * quit-check config and proxy state, picks one reminder text for the exit dialog, and reports
 * which entry it chose with HoverBtnInMainUI. QuitGameCmd tears down the session and moves to the
 * Login scene. TransferToHallRoomCmd opens a room view in the Hall scene for a room type. The
 * remaining commands each send one JSON request built from the account's userId, gameId 9999 and
 * the client id; user_levelSvrCmd writes a pay record from a user_level reply into RoleProxy.
 */
using PureMVC.Patterns.Command;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using PureMVC.Interfaces;

public class QuitGameCheckCmd : SimpleCommand {
	RoleProxy roleProxy;
	GameDataProxy gameDataProxy;
	LotteryProxy lotteryProxy;
	DailyLoginProxy dailyLoginProxy;
	TaskProxy taskProxy;
	Dictionary<QuitCheckType, QuitGameCheckConfigData> checkDic = new Dictionary<QuitCheckType, QuitGameCheckConfigData>();
	/// <summary>
	/// Holds the entry the dialog text came from. It stays at the enum's default until a branch
	/// sets it and is sent as the body of HoverBtnInMainUI.
	/// </summary>
	QuitCheckType check;
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		// Only the six keys in the switch are mapped, and any other config key is skipped. The
		// later indexers need dailyDou, loginBag, task and activityBag present, and freeGive too
		// when chips are under 2000; a missing key throws KeyNotFoundException.
		foreach (var cfg in GameConstDataMgr.quitGameCheckConfig) {
			switch (cfg.Key) {
				case "救济金":
					checkDic[QuitCheckType.freeGive] = cfg.Value;
					break;
				case "登录礼包":
					checkDic[QuitCheckType.loginBag] = cfg.Value;
					break;
				case "每日一逗":
					checkDic[QuitCheckType.dailyDou] = cfg.Value;
					break;
				case "任务":
					checkDic[QuitCheckType.task] = cfg.Value;
					break;
				case "幸运转盘":
					checkDic[QuitCheckType.luckPanel] = cfg.Value;
					break;
				case "活动奖励礼包":
					checkDic[QuitCheckType.activityBag] = cfg.Value;
					break;
			}
		}
		// Rebuilds the dictionary in ascending weight. GetShowTxt walks it in enumeration order,
		// so the lowest-weight entry that can be claimed is the one shown.
		checkDic = checkDic.OrderBy(x => x.Value.weight).ToDictionary(x => x.Key, x => x.Value);

		roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
		gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
		lotteryProxy = Facade.RetrieveProxy("LotteryProxy") as LotteryProxy;
		dailyLoginProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<DailyLoginProxy>();
		taskProxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

		string showTxt = "";
		// Below 2000 chips, a claimable relief offer wins outright. Otherwise, or at 2000 chips or
		// more, GetShowTxt chooses. Example: with 1500 chips and freeGiveCanReceive false,
		// freeGive stays in checkDic, but GetShowTxt has no case for it and passes over it.
		if (roleProxy.GetData.chip < 2000) {
			if (CanFreeGive) {
				showTxt = checkDic[QuitCheckType.freeGive].haveTxt;
                // This branch records luckPanel, not freeGive, as the chosen entry.
                check = QuitCheckType.luckPanel;
                checkDic.Remove(QuitCheckType.freeGive);
			} else {
				showTxt = GetShowTxt();
			}
		} else {
			checkDic.Remove(QuitCheckType.freeGive);
			showTxt = GetShowTxt();
		}

		// An empty text means nothing can be claimed now. With all tasks and activities done, the
		// text looks ahead to login rewards; otherwise it points at unfinished work.
		if (string.IsNullOrEmpty(showTxt)) {
			if (IsAllTaskFinish && IsAllActivityFinish) {
                int recevieDays = dailyLoginProxy.GetData.lastReceiveDays;
                int totalDays = dailyLoginProxy.GetData.dailyLoginRewards.Count;
                // Uses the dailyDou no-reward text when the login display is off or the last
                // reward's day has been reached. With the display on and an empty reward list,
                // totalDays - 1 is -1 and the index throws.
                if (!gameDataProxy.GetData.displayDailyLogin || recevieDays == dailyLoginProxy.GetData.dailyLoginRewards[totalDays - 1].days) {
                    showTxt = checkDic[QuitCheckType.dailyDou].noRewardTxt;
                } else {
                    string dayDesc = "";
                    string reward = "";
                    // Finds the first reward day still ahead, and the gap chooses the wording.
                    // Example: lastReceiveDays 3 with rewards at days 1, 4 and 6 stops at 4 with a
                    // gap of 1, giving "明". Rewards at 1 and 6 give a gap of 3 and "再过3". If no
                    // day lies ahead, both strings stay empty.
                    for (int i = 0; i < totalDays; i++) {
                        DailyLoginRewardsData data = dailyLoginProxy.GetData.dailyLoginRewards[i];
                        if (recevieDays < data.days) {
                            if (data.days - recevieDays == 1) {
                                dayDesc = "明";
                            } else if (data.days - recevieDays == 2) {
                                dayDesc = "后";
                            } else {
                                dayDesc = "再过" + (data.days - recevieDays);
                            }
                            reward = data.desc;
                            break;
                        }
                    }
                    // The loginBag noRewardTxt is a format string taking the day wording as {0}
                    // and the reward description as {1}.
                    showTxt = string.Format(checkDic[QuitCheckType.loginBag].noRewardTxt, dayDesc, reward);
                }
			} else {
                // Tasks come first. The activity text is used only when the task branch left
                // showTxt empty, so with both unfinished check ends as task, unless the task text
                // is configured empty.
                if (!IsAllTaskFinish) {
                    showTxt = checkDic[QuitCheckType.task].noRewardTxt;
                    check = QuitCheckType.task;
                } 
                if (string.IsNullOrEmpty(showTxt) && !IsAllActivityFinish) {
                    showTxt = checkDic[QuitCheckType.activityBag].noRewardTxt;
                    check = QuitCheckType.activityBag;
                }
			}
		}
        // Only a dailyDou choice raises the dialog by 70. check becomes dailyDou only inside
        // GetShowTxt, because the dailyDou no-reward text above leaves check unchanged.
        float yOffset = 0;
        if (check == QuitCheckType.dailyDou) {
            yOffset = 70;
        }
		// The confirm button sends QuitGame and then reports 20075. The cancel button only reports
		// 20074.
		ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
			{ 
				yOffset = yOffset,
				text = showTxt,
				sureBtnTxt = "冷酷退出",
				cancelBtnTxt = "再玩玩",
				yesCallBack = () => { 
					SendNotification("QuitGame");
					//BI 退出游戏点击
					MonoSingleton<TalnotiaSDK>.Instance.BIReport(20075.ToString(), null);
				},
				noCallBack = () => { 
					//BI 退出游戏取消
					MonoSingleton<TalnotiaSDK>.Instance.BIReport(20074.ToString(), null);
				} 
			} , UIManager.UIOpenAction.DestorySameLayer);
		// Sent after the dialog is opened, carrying whichever entry was recorded in check.
		SendNotification("HoverBtnInMainUI", check);
	}

	/// <summary>
	/// These properties read the proxy fields that Execute assigns, so they can only be used after
	/// Execute has run. TaskCanReceive and CanActivityReceive read red-point state instead of
	/// proxies.
	/// </summary>
	public bool CanFreeGive {
		get {
			return gameDataProxy.GetData.freeGiveCanReceive;
		}
	}

	public bool CanDailyReceive {
		get {
			return gameDataProxy.GetData.dailyCanReceive;
		}
	}

	public bool CanDouZaiBao {
		get {
			return gameDataProxy.GetData.zaiBaoCanReceive;
		}
	}

	public  bool TaskCanReceive
	{
		get
		{
			return Singleton<RedPointManager>.instance.GetRedPointSystemState("RedPointTaskSystem");
		}
	}

	public bool CanLuckReceive {
		get {
			return lotteryProxy.GetData.isDiaplayLottery;
		}
	}

	public bool CanActivityReceive {
		get {
            return Singleton<RedPointManager>.instance.GetRedPointSystemState("RedPointActivitySystem");
		}
	}

    public bool IsAllTaskFinish {
        get {
            return taskProxy.GetData.IsNormalTaskAllFinish;
        }
    }

    public bool IsAllActivityFinish {
        get {
            return gameDataProxy.GetData.isAllActivityFinish;
        }
    }

	/// <summary>
	/// Stops at the first entry, in weight order, whose reward can be claimed now, and records it
	/// in check. freeGive has no case and never matches. Returns an empty string when nothing can
	/// be claimed.
	/// </summary>
	public string GetShowTxt() {
		string showTxt = "";
		foreach (var data in checkDic) {
            if (!string.IsNullOrEmpty(showTxt)) {
                break;
            }
			switch (data.Key) {
				case QuitCheckType.loginBag:
					if (CanDailyReceive){
						showTxt = data.Value.haveTxt;
                        check = QuitCheckType.loginBag;
                    }
					break;
				case QuitCheckType.dailyDou:
					if (CanDouZaiBao) {
						showTxt = data.Value.haveTxt;
                        check = QuitCheckType.dailyDou;
                    }
					break;
				case QuitCheckType.task:
					if (TaskCanReceive) {
						showTxt = data.Value.haveTxt;
                        check = QuitCheckType.task;
                    }
					break;
				case QuitCheckType.luckPanel:
					if (CanLuckReceive) {
						showTxt = data.Value.haveTxt;
                        check = QuitCheckType.luckPanel;
                    }
					break;
				case QuitCheckType.activityBag:
					if (CanActivityReceive) {
						showTxt = data.Value.haveTxt;
                        check = QuitCheckType.activityBag;
                    }
					break;

			}
		}
        return showTxt;
	}
}

public class QuitGameCmd : SimpleCommand 
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
        //关闭alert
        SendNotification("HideTipsLoading");

		// On the Login scene only the loading screen is removed. Anywhere else the SDK session,
		// red points, saved login type, guide hand, reconnect data, socket, pop-ups and picture
		// cache are reset, and then the client moves to Login.
		if(SceneMgr.Instance.CurrentSceneName != SceneName.Login)
		{	
			MonoSingleton<TalnotiaSDK>.Instance.logout();
			Singleton<RedPointManager>.instance.Reset();

			// Saved at once so the cleared login type is written out, not left only in memory.
			PlayerPrefs.SetString("loginType","");
			PlayerPrefs.Save ();
            MonoSingleton<UIHandManager>.Instance.HandReset();

			//清理重连数据
			MonoSingleton<ReconnectHelper>.Instance.Dispose();

            //长连接
            SocketGate.Instance.Close();

            // Reset after the socket closes, so the next session starts with this flag false.
            JsonRequest.IsFirstCmdSend = false;
			MonoSingleton<PopupManager>.Instance.ResetPopup ();

            Singleton<PicLoadManager>.instance.Dispose();

            // These proxies may not be registered at this point, so each one is null-checked
            // before its state is reset.
            RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
            if (roleProxy != null)
            {
                roleProxy.GetData.DestoryAvatar();
            }


            TeachGuideProxy teachGuideProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
            if (teachGuideProxy != null) {
                teachGuideProxy.Reset();
            }

			// EndTableGame goes out only when leaving the Game scene, and it is sent before the
			// transfer to Login starts.
			if (SceneMgr.Instance.CurrentSceneName == SceneName.Game) {
				ApplicationFacade.Instance.SendNotification ("EndTableGame");
			}
			SceneMgr.Instance.TransferToScene (SceneName.Login, null, true, null, null, true);
		}else{
			
			SendNotification("LoadingDestroy");
		}

		
	}
}

public class TransferToHallRoomCmd : SimpleCommand 
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// The notification body must be a RoomUI.RoomType; any value other than RoomRight or
		// RoomMore is ignored.
		RoomUI.RoomType curRoomType = (RoomUI.RoomType)notification.Body;
		if (curRoomType == RoomUI.RoomType.RoomRight)
        {
            RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
            // Both xueliuhongzhong modes use their own room view; every other mode opens the
            // right-hand view of RoomUI.
            if (roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong" || roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong6")
            {
                SceneMgr.Instance.TransferToScene(SceneName.Hall, "RoomXlhzUI", null, true, null, true);
            }
            else
            {
                SceneMgr.Instance.TransferToScene(SceneName.Hall, "RoomUI", null, true, RoomUI.RoomType.RoomRight, true);
            }
		} else if(RoomUI.RoomType.RoomMore == curRoomType)
		{
			// RoomMore always opens RoomUI, whatever the game mode.
			SceneMgr.Instance.TransferToScene(SceneName.Hall, "RoomUI", null, true, RoomUI.RoomType.RoomMore, true);
		}else
		{
			return;
		}
	}
}


/// <summary>
/// The body carries only userId, gameId 9999 and intClientId. Unlike the user_level and user5
/// requests here, it sets no msgVer, no action and no top-level clientId.
/// </summary>
public class game_dataCliCmd : SimpleCommand {
    public override void Execute(INotification notification) {
        base.Execute(notification);
        AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;

        JsonData jMsg = JsonData.New();
        JsonData jBody = JsonData.New();

        jBody["userId"] = accountData.userId;
        jBody["gameId"] = 9999;
        jBody["intClientId"] = GameConnectDef.intClientId;

        jMsg["cmd"] = "game_data5";
        jMsg["apiVersion"] = 5;
        jMsg["params"] = jBody;

        new JsonRequest(jMsg).Send();

    }
}

public class user_levelCliCmd : SimpleCommand {
    public override void Execute(INotification notification) {
        base.Execute(notification);
        AccountData accountData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;

        JsonData jMsg = JsonData.New();
        JsonData jBody = JsonData.New();

        jBody["userId"] = accountData.userId;
        jBody["gameId"] = 9999;
        jBody["intClientId"] = GameConnectDef.intClientId;
        jBody["msgVer"] = 2;
        // The behaviorRecord action is the only thing that sets this request apart from the user5
        // requests below, which use the same fields.
        jBody["action"] = "behaviorRecord";


        jMsg["cmd"] = "user_level";
        jMsg["apiVersion"] = 5;
        jMsg["clientId"] = GameConnectDef.clientId;
        jMsg["params"] = jBody;

        new JsonRequest(jMsg).Send();

    }
}


public class user_levelSvrCmd : SimpleCommand {
    public override void Execute(INotification notification) {
        base.Execute(notification);
        // The reply must hold data["result"]. payRecord is optional, but when present its
        // curRecord must carry cost and maxValue, which go to setChargeLevel as ints.
        JsonData result = ((JsonResponse)notification.Body).data["result"];
        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        if (result["payRecord"] != null) {
            JsonData curRecord = result["payRecord"]["curRecord"];
            roleProxy.setChargeLevel(curRecord["cost"].ToInt32(), curRecord["maxValue"].ToInt32());
        }

    }
}

public class user5loc_CliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;

		JsonData jMsg = JsonData.New();
		JsonData jBody = JsonData.New();

		jBody["userId"] = accountData.userId;
		jBody["gameId"] = 9999;
		jBody["intClientId"] = GameConnectDef.intClientId;
		jBody["msgVer"] = 2;
		// The loc action is the only field that differs from the room_online request below.
		jBody["action"] = "loc";

		jMsg["cmd"] = "user5";
		jMsg["apiVersion"] = 5;
		jMsg["clientId"] = GameConnectDef.clientId;
		jMsg["params"] = jBody;

		new JsonRequest(jMsg).Send();
	}
}
public class user5RoomOnline_CliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;

		JsonData jMsg = JsonData.New();
		JsonData jBody = JsonData.New();

		jBody["userId"] = accountData.userId;
		jBody["gameId"] = 9999;
		jBody["intClientId"] = GameConnectDef.intClientId;
		jBody["msgVer"] = 2;
		// Built exactly like the loc request above, with the action set to room_online.
		jBody["action"] = "room_online";

		jMsg["cmd"] = "user5";
		jMsg["apiVersion"] = 5;
		jMsg["clientId"] = GameConnectDef.clientId;
		jMsg["params"] = jBody;

		new JsonRequest(jMsg).Send();
	}
}
