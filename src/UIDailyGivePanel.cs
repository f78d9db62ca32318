/*
 * Shows the daily free coin grant popup and, once the server confirms the grant, continues
 * whatever game or room entry the player was attempting. The panel reads a FreeGiveTipsData on
 * creation, fills in the texts and wires its two buttons. The mediator it registers subscribes to
 * the panel's click actions. A Yes click runs the data's own yesCallBack and hands the entry
 * context (enter-game flag, room, 2v2 flag) to the mediator. The mediator holds that context until
 * GC_RECIVEDAILYGIVE arrives, then enters the room or restarts the table. Cancel and
 * HideDailyFreeGive both destroy the panel by its Name.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UIDailyGivePanel : TopPopUIBase
{
    /// <summary>
    /// Same string as the mediator's static UIDailyGiveMediatorName, and RegisterMediator registers
    /// the mediator under this value.
    /// </summary>
    public const string UIDailyGiveMediatorName = "UIDailyGiveMediatorName";

    public const string Name = "UIDailyGivePanel";

    public LGuiRootMgr dailyGiveMgr;
    public LGuiBase btnCancel;
    public LGuiBase btnYes;
    public LGuiText txTips;
    public LGuiImageNum txMoneyNum;
    /// <summary>
    /// Kept so the click handlers can reach the data's yes and no callbacks; OnBtnNoClick clears it
    /// after running noCallBack.
    /// </summary>
    public ShowTipsData tempData;
    private bool isEnterGame;
    private bool is2v2;
    private EnterTableManager.SelectRoomData roomItem;
    /// <summary>
    /// The mediator subscribes in its constructor and keeps the three values for EnterRoom.
    /// </summary>
    public System.Action<bool, EnterTableManager.SelectRoomData, bool> OnYesBtnClickCall;
    public System.Action OnNoBtnClickCall;

    public override void OnCreate(ShowUIArg showUIArg)
    {
        dailyGiveMgr = LGuiGlobal.Mgr.CreateModule(Root, LGuiResPath.M_Tips_Charity);
        btnCancel = dailyGiveMgr.Get(LGuiName.btn_Close);
        btnYes = dailyGiveMgr.Get(LGuiName.btn_get);
        txTips = dailyGiveMgr.Get( LGuiName.Tex) as LGuiText;
        txMoneyNum = dailyGiveMgr.Get("imageText_2") as LGuiImageNum;
        // showArg is cast with as, so it must really be a FreeGiveTipsData for OpenDailyFreeGive
        // to read it.
        OpenDailyFreeGive(showUIArg.showArg as FreeGiveTipsData);
    }

    public void OpenDailyFreeGive(FreeGiveTipsData showTipsData)
    {
        isEnterGame = showTipsData.isEnterGame;
        roomItem = showTipsData.enterGameSelectRoom;
        tempData = showTipsData;
        is2v2 = showTipsData.is2v2;
        // Ordinal of the current claim, derived from the remaining count: with maxCount 3 and
        // leftCount 3 this gives 1 (first claim), and with leftCount 1 it gives 3.
        int total = showTipsData.dailyFreeGiveData.maxCount - showTipsData.dailyFreeGiveData.leftCount + 1;
        // The message combines giveAmount, that ordinal and maxCount; the number image below shows
        // the same amount after an x.
        txTips.Text = "您的游戏币不足！系统赞助您" + showTipsData.dailyFreeGiveData.giveAmount + "游戏币，这是您今天第" + total + "次领取，一共可以领取" + showTipsData.dailyFreeGiveData.maxCount + "次";
        txMoneyNum.Text = "x" + showTipsData.dailyFreeGiveData.giveAmount;
        btnYes.AddOnClick(OnBtnYesClick);
        btnCancel.AddOnClick(OnBtnNoClick, null, (BtnAnimType)5);
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)(BIEventTypeDef.BET_EVENT_2310_0)).ToString());
    }

    private void OnBtnYesClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The data's own callback runs before the mediator receives the entry context.
        if (tempData.yesCallBack != null)
        {
            tempData.yesCallBack.Invoke();
        }

        OnYesBtnClickCall?.Invoke(isEnterGame,roomItem,is2v2);
    }

    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The mediator's handler requests destruction of the panel before the data's noCallBack
        // runs, so that callback executes after DestroyUI has been called.
        OnNoBtnClickCall?.Invoke();
        if (tempData != null)
        {
            if (tempData.noCallBack != null)
            {
                tempData.noCallBack.Invoke();
            }

            // Cleared so a second Cancel click finds no data and does not run noCallBack again.
            tempData = null;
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
		// Creating the mediator with this panel as view component is what wires the panel's click
		// actions to it.
		AddMediator(new UIDailyGivePanelMediator(UIDailyGiveMediatorName, this));
	}
}

public class UIDailyGivePanelMediator : Mediator
{
    public static string UIDailyGiveMediatorName = "UIDailyGiveMediatorName";

    /// <summary>
    /// Entry context copied from the panel on a Yes click and consumed by the GC_RECIVEDAILYGIVE
    /// handler.
    /// </summary>
    private bool isEnterGame;
    private bool is2v2;
    private EnterTableManager.SelectRoomData roomItem;
    public UIDailyGivePanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Yes only records the context; nothing is entered until the grant notification
            // arrives.
            GetUIDailyGivePanel.OnYesBtnClickCall += (_isEnterGame, _roomItem, _is2v2) =>
            {
                isEnterGame = _isEnterGame;
                roomItem = _roomItem;
                is2v2 = _is2v2;
            };

            GetUIDailyGivePanel.OnNoBtnClickCall += () =>
            {
                UIManager.DestroyUI(UIDailyGivePanel.Name);
            };
        }
    }

    /// <summary>
    /// Chooses the follow-up after a confirmed grant from the current scene and the stored context,
    /// then shows the success tip unless a quick start was sent.
    /// </summary>
    private void EnterRoom(bool isEnterGame, EnterTableManager.SelectRoomData roomItem, bool is2v2)
    {
        GameTipsData temp = new GameTipsData();
        temp.tips = "救济金领取成功，即将进入游戏~~";
        // In the game scene the stored flags are ignored: only a table in WaitForRestart leads to
        // CG_QUICKSTART, and that path returns before the success tip is sent.
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Game)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)(BIEventTypeDef.BET_EVENT_2311_0)).ToString());
            GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (gameTableProxy != null && gameTableProxy.GetGameTableData.tableState == TableState.WaitForRestart)
            {
                SendNotification(PureMVCTypeDef.CG_QUICKSTART);
                return;
            }
        }
        else if (isEnterGame && roomItem != null)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)(BIEventTypeDef.BET_EVENT_2311_0)).ToString());
            // For 2v2, a ready request is sent as captain for the room selected in RoomProxy, and
            // it is skipped if that proxy is not found; otherwise the room item is passed as both
            // arguments to RequestEnterTable.
            if (is2v2)
            {
                RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
                if (roomProxy != null)
                { 
                    SendNotification(PureMVCTypeDef.RequestReady2v2Room, new Room2v2RequestReadyData() { readyState = 1, isCaptain = true, roomID = roomProxy.GetData.selectRoomId });
                }
            }
            else
            {
                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(roomItem, roomItem);
            }
        }
        // Reached on every path except the quick-start return, so the success tip also shows when
        // no room is entered.
        SendNotification(PureMVCTypeDef.ST_SHOW_TIPS, temp);
    }

    protected UIDailyGivePanel GetUIDailyGivePanel
    {
        get { return ViewComponent as UIDailyGivePanel; }
    }

    public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		List<string> lst = new List<string>();

		lst.Add(UIPopUpTipsNotification.HideDailyFreeGive);
        lst.Add(PureMVCTypeDef.GC_RECIVEDAILYGIVE);
		return lst.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
            case PureMVCTypeDef.GC_RECIVEDAILYGIVE:
                {
                    // Runs with the context from the last Yes click, then clears the flag and room
                    // so a repeated notification cannot take the enter-room branch with stale
                    // values.
                    EnterRoom(isEnterGame, roomItem, is2v2);
                    isEnterGame = false;
                    roomItem = null;
                    UIManager.DestroyUI(UIDailyGivePanel.Name);
                    break;
                }
			case UIPopUpTipsNotification.HideDailyFreeGive:
			{
				UIManager.DestroyUI(UIDailyGivePanel.Name);
                break;
			}
		}
	}
}
