/*
 * Wires the task panel to proxies, ads and room entry. OnRegister looks up the role, game data and
 * task proxies and throws if any is missing, and the constructor's callbacks rely on them when
 * they fire. Showing the panel sends a "happyBag" notification with action "ui". The
 * RefreshUITaskPanel notification carries a task list into InitTaskCommon, whose first run
 * triggers OnTaskHandlerInit so each row's claim click is subscribed here. A claim either goes
 * straight to BtnGetReward or, when CheckPopDouble allows, first opens a prize popup offering a
 * normal claim or a rewarded ad for a double claim.
 */
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
using Talnotia.GFrame;
using UnityEngine;

public class UITaskPanelMediator : Mediator
{

    public static string UITaskMediatorName = "UITaskMediatorName";

    /// <summary>
    /// Filled in OnRegister; the constructor's lambdas read them only later, when they fire.
    /// </summary>
    private RoleProxy roleProxy;
    private GameDataProxy gameDataProxy;
    private TaskProxy taskProxy;

    #region 通知列表 

    public class UITaskNotification
    {
        /// <summary>
        /// Name of the notification whose body is the task list for InitTaskCommon.
        /// </summary>
        public const string RefreshUITaskPanel = "RefreshUITaskPanel"; 
    }

    #endregion

    public UITaskPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // With no view component, none of the panel callbacks are wired.
        if (viewComponent != null)
        {
            //界面初始化  
            GetUITaskPanel.OnTaskHandlerInit = () => {
                // Runs once, after the panel has created its three handlers, so every row's claim
                // button is subscribed here.
                foreach (UITaskPanelHandler handler in GetUITaskPanel.taskHandlerList)
                {
                    handler.OnBtnShowRewardClickCall += (TaskCompleteDetail taskCompleteDetail, bool isCloseWhenReceive) => {

                        //获取任务 

                        ShowRewardData rewardD = taskProxy.GetTaskReward(taskCompleteDetail.kindId);
                        // If there is no reward data for the task's kind, the click does nothing.
                        if (rewardD != null)
                        {
                            // The popup path raises and saves the client counter first, so
                            // CheckPopDouble returns false on later claims while the counter stays
                            // at 1 or more.
                            if(CheckPopDouble() == true)
                            {
                                gameDataProxy.GetData.CliPopTaskAdTime += 1;
                                gameDataProxy.SaveClientPopTaskAdTime(gameDataProxy.GetData.CliPopTaskAdTime);

                                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BISettings.EntryId.ClickTaskWindow_Double_Show).ToString());

                                ApplicationFacade.Instance.CreateUIHandle(UITipsPrizePanel.Name, new PrizeTipsData
                                {
                                    prizeTipsType = PrizeTipsType.AdBtnNeedClick,
                                    showRewardData = rewardD,
                                    normalCallBack = () => {
                                        // A normal claim keeps the row's close flag and sends
                                        // isDouble 0.
                                        DoubleTaskRewardArg doubleArg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 0, isCloseWhenReceive);
                                        BtnGetReward(doubleArg);
                                    },
                                    doubleCallBack = () => {
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BISettings.EntryId.ClickTaskDouble_Show).ToString());

                                        // The double path omits the close argument, so it defaults
                                        // to true. BtnGetReward and this arg are handed to the ad
                                        // manager as its callback and argument.
                                        DoubleTaskRewardArg doubleArg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 1);
                                        MonoSingleton<AdboxManager>.Instance.OpenRewardAd(UITaskPanel.Name, BtnGetReward, doubleArg);
                                    },

                                });
                            }
                            else
                            {
                                // No popup: claims at normal value with the row's close flag.
                                DoubleTaskRewardArg doubleArg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 0, isCloseWhenReceive);
                                BtnGetReward(doubleArg);
                            }
                        }
                    };
                }
            };

            GetUITaskPanel.OnBtnCloseClickCall += () =>
            {
                // Reports the close with the user's new-user flag as text before destroying the
                // panel.
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BISettings.EntryId.ClickTaskWindow_Close).ToString(), new List<string> { roleProxy.GetData.isNewUser + "" });

                UIManager.DestroyUI(UITaskPanel.Name); 
                // Outside the game scene, the popup manager is also told the panel closed.
                if(SceneMgr.Instance.CurrentSceneName != SceneName.Game)
                {
                    MonoSingleton<PopupManager>.Instance.ClosePanelCall(UITaskPanel.Name);
                }
            };
            GetUITaskPanel.OnShowCall += () =>
            {
                //获取任务列表
                TaskGetRewardData data = new TaskGetRewardData();
                // Sends the same "happyBag" notification BtnGetReward uses, with action "ui"
                // instead of "getreward".
                data.action = "ui";
                SendNotification("happyBag", data);
            };

            GetUITaskPanel.OnBtnStartGameClickCall += () =>
            {
                RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
                // Without a recommended hall room, the button does nothing.
                if(roomProxy.GetData.hallRecommendRoom == null)
                {
                    return;
                }

                roomProxy.ClearLoc();

                EnterTableManager.SelectRoomData selectRoomData = new EnterTableManager.SelectRoomData
                {
                    selectRoomId = roomProxy.GetData.hallRecommendRoom.roomId,
                    modeName = roomProxy.GetData.hallRecommendRoom.modeName,
                };
                // The same room data object is passed as both arguments.
                MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectRoomData, selectRoomData);
            };


        }

    }

    /// <summary>
    /// All four must hold: doubles remaining above 0, the client counter below 1, not in the game
    /// scene, and no purchase today. Example: doubleRemain 2, counter 0, a non-game scene and
    /// isBuyOrderToday false give true. After one popup the counter is 1 and the result is false.
    /// </summary>
    private bool CheckPopDouble()
    {
        return gameDataProxy.GetData.videoRemainCount.doubleRemain > 0 &&
            gameDataProxy.GetData.CliPopTaskAdTime < 1 && SceneMgr.Instance.CurrentSceneName != SceneName.Game
            && gameDataProxy.GetData.isBuyOrderToday == false;
    }

    /// <summary>
    /// arg must be a DoubleTaskRewardArg. Builds a "getreward" request from it, reports BI only for
    /// double claims, sends the request, then closes the panel if the arg says so.
    /// </summary>
    private void BtnGetReward(System.Object arg)
    {
        DoubleTaskRewardArg arg1 = arg as DoubleTaskRewardArg; 
        TaskGetRewardData data = new TaskGetRewardData();
        data.taskId = arg1.taskId;
        data.kindId = arg1.kindId;
        data.action = "getreward";
        data.isDouble = arg1.isDouble;

        //任务翻倍 BI 上报  
        if (arg1.isDouble == 1)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BISettings.EntryId.ClickTaskWindow_Double).ToString());
        }

        SendNotification("happyBag", data);

        // The close flag is true for every double claim and equals the row's own flag otherwise.
        if(arg1.isCloseWhenReceive == true)
        {
            UIManager.DestroyUI(UITaskPanel.Name);
            if(SceneMgr.Instance.CurrentSceneName != SceneName.Game)
            {
                MonoSingleton<PopupManager>.Instance.ClosePanelCall(UITaskPanel.Name);
            }
        }
    }

    // 获取 UI 界面类
    protected UITaskPanel GetUITaskPanel =>
           ViewComponent as UITaskPanel;

    #region

    //获取 Proxy 实例
    public override void OnRegister()
    {
        base.OnRegister();

        // A missing proxy throws here, because the claim, close and double checks use these fields
        // without null checks.
        roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("roleProxy is null");
        }
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new Exception("gameDataProxy is null");
        }
        taskProxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        if (taskProxy == null)
        {
            throw new Exception("taskProxy is null");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        // Only names listed here are delivered to HandleNotification.
        List<string> listString = new List<string>();
        listString.Add(UITaskNotification.RefreshUITaskPanel);
        listString.Add(JoinRoomProxy.NotifyType.EndTableGame);
        listString.Add(TableNotifyType.HoverBtnInGameTable);
        listString.Add(ActivityNotifyType.ShowBuyHorseResult);
        return listString.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case UITaskNotification.RefreshUITaskPanel:
                {
                    // The body must be a List<RefreshTaskData>; any other type arrives as null.
                    GetUITaskPanel.InitTaskCommon(notification.Body as List<RefreshTaskData >);
                    break;
                }
            case JoinRoomProxy.NotifyType.EndTableGame:
                {
                    // An ended table game or a buy-horse result destroys the panel without telling
                    // the popup manager.
                    UIManager.DestroyUI(UITaskPanel.Name);
                    break;
                }
            case ActivityNotifyType.ShowBuyHorseResult:
                {
                    UIManager.DestroyUI(UITaskPanel.Name);
                    break;
                }
        }
    }

    #endregion
}
