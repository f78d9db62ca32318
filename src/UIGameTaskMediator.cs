/*
 * Connects the in-game task panel to the rest of the application. Panel callbacks become
 * notifications (happyBag for reward claims and for timer completion, ShowGameTaskPop and
 * ChangeGameTaskPop for the popup) or writes to the table data (whether a reward can be claimed,
 * whether every task is done). Incoming notifications refresh the task, show or hide the panel,
 * and place the hover button while the tips-playing panel is open. popMgr holds that panel's root
 * manager from its show notification until the hover request.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Patterns.Mediator;
using UnityEngine;

public class UIGameTaskMediator : Mediator
{
    public static string NAME = "UIGameTaskMediator";
    /// <summary>
    /// Refresh messages must use this name, and their body is a List&lt;RefreshTaskData&gt;.
    /// </summary>
    public class UIGameTaskNotification {
        public const string UIGameTaskRefreshTask = "UIGameTaskRefreshTask";
    }
    private GameTableProxy tableProxy;
    /// <summary>
    /// Root manager of the tips-playing panel. It is stored only when that panel is shown while
    /// isBackWinShow is true, and the hover request reads its parent and its sorting layer.
    /// </summary>
    private LGui.LGuiRootMgr popMgr;
    public UIGameTaskMediator(string mediatorName, System.Object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // These handlers read tableProxy, which OnRegister sets, so the panel must not raise them
        // before the mediator is registered.
        this.GetUIGameTaskPanel.OnBtnGetCall += (TaskGetRewardData taskGetRewardData) =>
        {
            // The BI report carries the claimed kind id as its only parameter.
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21022.ToString(), new List<string>() { taskGetRewardData.kindId.ToString() });
            ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
            // While the back-win tips panel is up, a reward claim also asks for that panel to be
            // hidden.
            if (tableProxy.GetGameTableData.isBackWinShow == true)
                this.SendNotification(HallNotification.HideTipsPlaying);
        };
        this.GetUIGameTaskPanel.OnShowPopCall += (ShowGameTaskArg arg) =>
        {
            ApplicationFacade.Instance.SendNotification("ShowGameTaskPop", arg);
        };
        this.GetUIGameTaskPanel.OnChangePopCall += (ShowGameTaskArg arg) =>
        {
            ApplicationFacade.Instance.SendNotification("ChangeGameTaskPop", arg);
        };
        // When a timer task runs out, two happyBag messages are sent in this order: holdon with
        // the task and kind ids, then ui without ids.
        this.GetUIGameTaskPanel.OnSendCompleteCall += (int taskId, int kindId) =>
        {
            TaskGetRewardData getData = new TaskGetRewardData();
            getData.action = "holdon";
            getData.taskId = taskId;
            getData.kindId = kindId;
            ApplicationFacade.Instance.SendNotification("happyBag", getData);

            TaskGetRewardData finishData = new TaskGetRewardData();
            finishData.action = "ui";
            ApplicationFacade.Instance.SendNotification("happyBag", finishData);
        };
        // These two callbacks keep the table data's claim and all-complete flags in step with the
        // panel.
        this.GetUIGameTaskPanel.CanReceiveRewardCallBack += (bool canReceive) =>
        {
            tableProxy.GetGameTableData.canReceiveTaskInGameReward = canReceive;
        };
        this.GetUIGameTaskPanel.IsAllCompleteCallBack += (bool all) => 
        {
            tableProxy.GetGameTableData.isAllTaskInGameComplete = all;
        };
        // On panel reset the back-win flag is cleared and the hover button is reset, the same as
        // when the tips panel hides.
        this.GetUIGameTaskPanel.OnResetCallBack += () =>
        {
            if (tableProxy.GetGameTableData.isBackWinShow == true)
            {
                tableProxy.GetGameTableData.isBackWinShow = false;
                MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
            }
        };
    }
    public UIGameTaskPanel GetUIGameTaskPanel
    {
        get { return (ViewComponent as UIGameTaskPanel); }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        tableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (tableProxy == null)
        {
            // Registration goes on with a null proxy; any handler that later reads tableProxy will
            // then throw a NullReferenceException.
            Debug.LogError("tableProxy is null");
        }
    }
    public override string[] ListNotificationInterests()
    {
        List<string> interestNotifications = new List<string>();
        interestNotifications.Add(UIGameTaskNotification.UIGameTaskRefreshTask);
        interestNotifications.Add(UIPlayerStatusNotification.HoverBtnInGameTable);
        interestNotifications.Add(UITipsPlayingPanelNotice.OnUITipsPlayingPanelHide);
        interestNotifications.Add(UITipsPlayingPanelNotice.OnUITipsPlayingPanelShow);
        //阵亡之后避免疑问，添加移除面板的方法
        interestNotifications.Add(UIPlayerStatusNotification.ShowSomeButton);


        return interestNotifications.ToArray();
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UIPlayerStatusNotification.HoverBtnInGameTable:
                {
                    // The body must be a boxed QuitCheckType; only littleTaskInTable is acted on,
                    // and other values are ignored.
                    QuitCheckType type = (QuitCheckType)notification.Body;
                    switch (type)
                    {
                        case QuitCheckType.littleTaskInTable:
                            {
                                // popMgr must already have been set by an OnUITipsPlayingPanelShow
                                // that arrived while isBackWinShow was true, because its parent
                                // and sorting layer are read here.
                                MonoSingleton<HoverBtnManger>.Instance.HoverBtn(
                                    //hover 预制
                                    "Playing_renwu",
                                    //hover 挂载父节点
                                    popMgr.transform.parent,
                                    //任务图层
                                    GetUIGameTaskPanel.taskhMgr,
                                    //小弹窗显示在什么模块下
                                    //该示例中为可以显示在全局canvas下
                                    GetUIGameTaskPanel.gameUIPanelMgr.transform,
                                    popMgr.mSortingLayerName,
                                    true, 802
                                    );
                            }
                            break;
                    }
                }
                break;
            case UITipsPlayingPanelNotice.OnUITipsPlayingPanelHide:
                {
                    if (tableProxy.GetGameTableData.isBackWinShow == true)
                    {
                        tableProxy.GetGameTableData.isBackWinShow = false;
                        MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                    }
                }
                break;
            case UITipsPlayingPanelNotice.OnUITipsPlayingPanelShow:
                {
                    if (tableProxy.GetGameTableData.isBackWinShow == true)
                    {
                        // The body is expected to be the tips panel's root manager; when
                        // isBackWinShow is false, popMgr keeps its earlier value.
                        popMgr = notification.Body as LGui.LGuiRootMgr;
                    }

                }
                break;
            case UIGameTaskNotification.UIGameTaskRefreshTask:
                GetUIGameTaskPanel.RefreshTask(notification.Body as List<RefreshTaskData>);
                break;
            case UIPlayerStatusNotification.ShowSomeButton:
                // The bool body shows or hides the whole task layout.
                GetUIGameTaskPanel.Show((bool)notification.Body);
                break;
        }
    }


}
