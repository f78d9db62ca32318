/*
 * Drives the in-game table screen's buttons and flags. The constructor subscribes to
 * UIMatchPanel's click and reset callbacks. Click handling turns button ids into notifications,
 * analytics reports and UI opens, using the game-table and room proxies that OnRegister fetches.
 * HandleNotification keeps the panel's show flags in step with the show/hide notifications, so a
 * button press decides between showing and hiding by reading a flag those same notifications set.
 * It also manages the task hover button: a tips-show notification captures the popup root that a
 * later hover request attaches to, and a tips-hide notification or a panel reset undoes it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using UnityEngine;
using System;
/// <summary>
/// 对局界面
/// </summary>
public class UIMatchMediator : Mediator {

	public static string NAME="UIMatchMediator";

    /// <summary>
    /// Assigned in OnRegister. The click and reset handlers read it, so they work only after
    /// registration.
    /// </summary>
    private GameTableProxy gameTableProxy;

    private RoomProxy roomProxy;

    /// <summary>
    /// The tips popup root, captured by OnUITipsPlayingPanelShow while isBackWinShow is set.
    /// HoverBtnInGameTable uses its parent transform and sorting layer.
    /// </summary>
    private LGui.LGuiRootMgr popMgr;

	public UIMatchMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
	{
        // Without a view component there is no panel to subscribe to, so no handlers are attached.
        if(viewComponent != null)
        {
            GetUIMatchPanel.OnBtnClickCall += type => {
                switch (type)
                {
                    case "btnTask":
                        // The happyBag notification carries a request tagged with action "ui", and
                        // it is sent before the task panel opens.
                        TaskGetRewardData trd = new TaskGetRewardData();
                        trd.action = "ui";
                        this.SendNotification("happyBag", trd);
                        ApplicationFacade.Instance.CreateUIHandle("UITaskPanel", true, UIManager.UIOpenAction.DestorySameLayer);
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIDataID.PlayingClickTask.ToString());
                        // When the back-win tips are showing, opening tasks also asks for those
                        // tips to hide.
                        if (gameTableProxy.GetGameTableData.isBackWinShow)
                        {
                            this.SendNotification("HideTipsPlaying");
                        }
                        break;
                    case "btnMenu":
                        this.SendNotification("ShowMenu");
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIDataID.PlayingClickMenu.ToString());
                        break;
                    case "btnData":
                        // isShowLiuShui is flipped only by the ShowLiuShui and HideLiuShui
                        // notifications handled below, so the button toggles whatever state those
                        // notifications last set.
                        if (!GetUIMatchPanel.isShowLiuShui)
                        {
                            // The data is passed on as it is, even when null.
                            LiuShuiData tmpData = gameTableProxy.GetGameTableData.liuShuiData;

                            this.SendNotification("ShowLiuShui", tmpData);
                        }
                        else
                        {
                            this.SendNotification("HideLiuShui");
                        }

                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIDataID.PlayingClickData.ToString());
                        break;
                    case "btnAuto":
                        // If no data qualifies, no ShowHuInfo is sent and isShowHuInfo stays
                        // false. The analytics report below still fires in every case.
                        if (!GetUIMatchPanel.isShowHuInfo)
                        {
                            HuPaiInfo huPaiTargetPlayerData = gameTableProxy.GetGameTableData.huPaiInfo;
                            if (roomProxy.GetData.gameTypeData.is2v2Type())
                            {
                                HuPaiInfo huPaiFriendPlayerData = gameTableProxy.GetGameTableData.friendHuPaiInfo;
                                // In 2v2 mode the info is sent if either the target or the
                                // teammate has data. The body is the target's data in both
                                // branches, so here it can be null.
                                if (huPaiTargetPlayerData != null || huPaiFriendPlayerData != null)
                                {
                                    ApplicationFacade.Instance.SendNotification("ShowHuInfo", huPaiTargetPlayerData);
                                }
                            }
                            else
                            {
                                //屏蔽自己屁胡数据
                                if (huPaiTargetPlayerData != null)
                                {
                                    ApplicationFacade.Instance.SendNotification("ShowHuInfo", huPaiTargetPlayerData);
                                }
                            }
                        }
                        else
                        {
                            this.SendNotification("HideHuInfo");
                        }

                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIDataID.PlayingClickAuto.ToString());
                        break;
                    case "btnChat":
                        this.SendNotification("ShowTableChat");
                        break;
                } 
            };
            // Runs at the end of every panel OnReset. It does the same as the
            // OnUITipsPlayingPanelHide case: clears the back-win flag and resets the hover button.
            GetUIMatchPanel.OnResetCallBack += () =>
            {
                if (gameTableProxy.GetGameTableData.isBackWinShow)
                {
                    gameTableProxy.GetGameTableData.isBackWinShow = false;
                    MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                }
                
            };
        }
	}

	protected UIMatchPanel GetUIMatchPanel {
		get{
			return (UIMatchPanel)ViewComponent;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();

        // Both proxies are required, and a missing one throws here, so both must be registered
        // before this mediator.
        gameTableProxy = (GameTableProxy)Facade.RetrieveProxy(GameTableProxy.NAME);
        if (gameTableProxy == null)
        {
            throw new System.Exception(GameTableProxy.NAME+"is null");
        }

        roomProxy = (RoomProxy)Facade.RetrieveProxy(RoomProxy.NAME);
        if (roomProxy == null)
        {
            throw new System.Exception(RoomProxy.NAME + "is null");
        }

        //需求：打筒屁胡数据屏蔽
        if(roomProxy.GetData.gameTypeData.modeName== "dazhong")
        {
            GetUIMatchPanel.SetBtnLiushuiActive(false);
        }
        else
        {
            GetUIMatchPanel.SetBtnLiushuiActive(true);
        }


    }

	public override void OnRemove()
	{
		base.OnRemove();
	}

	public override string[] ListNotificationInterests()
	{
		List<string> notification=new List<string>();
		notification.Add("ShowSomeButton");
        notification.Add("HideLiuShuiBtn");

		notification.Add("ShowHuInfo");
		notification.Add("HideHuInfo");

        notification.Add("ShowLiuShui");
		notification.Add("HideLiuShui");

        notification.Add("HideHuInfoBtn");
        notification.Add("HideMenu");
        notification.Add("RoundResult");
        notification.Add("NextGame");
        notification.Add("ShowLaiziInfo");
        notification.Add("HideLaiziInfo");
        //显示任务状态
        notification.Add("RefreshUITaskPanel");
        //显示hoverBtn
        notification.Add("HoverBtnInGameTable");
        //noticeHide
        notification.Add("OnUITipsPlayingPanelHide");
        notification.Add("OnUITipsPlayingPanelShow");

        return notification.ToArray();
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
            case "ShowSomeButton":
                // The body must be a bool, and only the menu button follows it.
                GetUIMatchPanel.SetSomeBtnActive((bool)notification.Body);
                break;
            case "HideLiuShuiBtn":
                GetUIMatchPanel.SetBtnLiushuiActive(false);
                break;
            case "ShowHuInfo":
                // These four cases only record a flag on the panel; nothing here draws the info.
                GetUIMatchPanel.SetIsShowHuInfo(true);
                break;
			case "HideHuInfo":
                GetUIMatchPanel.SetIsShowHuInfo(false);
                break;
            case "ShowLiuShui":
				GetUIMatchPanel.SetIsShowLiuShui(true);
				break;
			case "HideLiuShui":
				GetUIMatchPanel.SetIsShowLiuShui(false);
				break;
			case "HideHuInfoBtn":
                // The body is a bool: true shows the hu-info button and false hides it.
                GetUIMatchPanel.IsShowHuInfoBtn((bool)notification.Body);
                break;
            case "ShowLaiziInfo":
                // The body must be an int tile value.
                GetUIMatchPanel.ShowLaizi((int)notification.Body);
                break;
            case "HideLaiziInfo":
                GetUIMatchPanel.HideLaizi();
                break;
            case "RefreshUITaskPanel":
                // The task red point follows the state of the RedPointTaskSystem.
                bool taskRootState = Singleton<RedPointManager>.instance.GetRedPointSystemState("RedPointTaskSystem");
                GetUIMatchPanel.RefreshTask(taskRootState);
                break;
            case "HoverBtnInGameTable":
                 // The body must be a QuitCheckType; only the task type is acted on.
                 QuitCheckType quitCheckType=(QuitCheckType)(notification.Body);
                if (quitCheckType == QuitCheckType.task)
                {
                    // popMgr must already have been captured by OnUITipsPlayingPanelShow, since
                    // its parent transform and sorting layer are read here.
                    MonoSingleton<HoverBtnManger>.Instance.HoverBtn("btn_task", popMgr.transform.parent, GetUIMatchPanel.matchMgr,
                    GetUIMatchPanel.matchMgr.transform, popMgr.mSortingLayerName,true,802);
                }
                    break;
            case "OnUITipsPlayingPanelHide":
                if (gameTableProxy.GetGameTableData.isBackWinShow)
                {
                    gameTableProxy.GetGameTableData.isBackWinShow = false;
                    MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                }
                break;
            case "OnUITipsPlayingPanelShow":
                // The root is captured only while isBackWinShow is true; otherwise the earlier
                // popMgr is kept.
                if (gameTableProxy.GetGameTableData.isBackWinShow)
                {
                    popMgr = notification.Body as LGui.LGuiRootMgr;
                }
                break;
            // Both the next game and round results reset the panel, which also triggers the
            // OnResetCallBack subscribed in the constructor.
            case "NextGame":
			case "RoundResult":
				GetUIMatchPanel.OnReset();
				break;
		}
	}
}
