/*
 * PureMVC mediator for the bonus panel. The constructor wires the panel's luck, free, close, ad
 * and show callbacks to UI switches, BI reports and notifications. OnRegister resolves the role,
 * lottery and task proxies that those callbacks and the handler read later. Showing the panel
 * sends three queries: daily give, lottery check-in and happyBag with action ui.
 * HandleNotification passes RefreshDaily, RefreshLuck and UIBonusRefreshTask notifications to the
 * panel's refresh methods, building an AdBonusData for the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using LGui;

public class UIBonusMediator : Mediator
{
    public static string NAME = "UIBonusMediator";



    /// <summary>
    /// Set in OnRegister and read by the button callbacks to attach the new-user flag to each BI
    /// report.
    /// </summary>
    private RoleProxy roleProxy;
    public UIBonusMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Callbacks are attached only when a view is supplied, since GetPanel casts the view
        // component.
        if (viewComponent != null)
        {
            // Closes the bonus panel before opening the luck panel, which replaces whatever is on
            // the same layer.
            GetPanel.OnBtnLuckGetClickCall += () =>
            {
                UIManager.DestroyUI("BonusUI", true);
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIKey.LUCKPANEL.ToString(), new List<string>() {roleProxy.GetData.isNewUser.ToString()});
                ApplicationFacade.Instance.CreateUIHandle("UILuckPanel", null, UIManager.UIOpenAction.DestorySameLayer);

            };//点击获取
            GetPanel.OnBtnFreeGetClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIKey.HAVEDAILYREWARD.ToString(), new List<string>() {roleProxy.GetData.isNewUser.ToString()});
                SendNotification("GetDailyGive", "recieve");
            };
            GetPanel.OnBtnCloseClickCall += () => {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIKey.NOTHAVEDAILYREWARD.ToString(), new List<string>() { roleProxy.GetData.isNewUser.ToString() });
                UIManager.DestroyUI("BonusUI", true); };//关闭
            // The rewarded ad is opened with GetAdBonus as its callback, and the bonus panel is
            // destroyed straight after the ad request.
            GetPanel.OnBtnAdGetClickCall += () => { MonoSingleton<AdboxManager>.Instance.OpenRewardAd("BonusUI", GetAdBonus); UIManager.DestroyUI("BonusUI", true); };//广告
            GetPanel.OnShowCall += () =>
            {
                // On each show, requests daily-give state, lottery check-in state and the happyBag
                // task data.
                SendNotification(Commands.QueryDailyGive, "query");
                LotteryRequestData data = new LotteryRequestData();
                data.action = "query";
                SendNotification("lotteryCheckin", data);
                TaskGetRewardData adTask = new TaskGetRewardData();
                adTask.action = "ui";
                SendNotification("happyBag", adTask);
            };
        }
    }
    /// <summary>
    /// Builds a read-ads reward request from the first AdTask kind's taskId and kindId, so that
    /// list needs at least one entry.
    /// </summary>
    private void GetAdBonus(object arg)
    {
        List<KindIdData> kindIdDataList = taskProxy.GetKindDataListByType(TaskModuleType.AdTask.ToString());

        TaskGetRewardData tgd = new TaskGetRewardData();
        tgd.taskId = kindIdDataList[0].taskId;
        tgd.kindId = kindIdDataList[0].kindId;
        tgd.action = "readaddsreward";
        ApplicationFacade.Instance.SendNotification("happyBag", tgd);

    }
    public UIBonus GetPanel
    {
        // Null when the view component is not a UIBonus.
        get { return ViewComponent as UIBonus; }
    }
    private LotteryProxy lottery;
    private TaskProxy taskProxy;
    /// <summary>
    /// Throws when any of the three proxies is missing, so those proxies must be registered before
    /// this mediator.
    /// </summary>
    override public void OnRegister()
    {
        base.OnRegister();
        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new System.Exception("roleProxy is null");
        }
        lottery = Facade.RetrieveProxy("LotteryProxy") as LotteryProxy;
        if (lottery == null)
        {
            throw new System.Exception("LotteryProxyis null");
        }
        taskProxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        if (taskProxy == null)
        {
            throw new System.Exception(TaskProxy.NAME + "is null");
        }
    }

    override public void OnRemove()
    {
        base.OnRemove();
    }
    public class UIBonusNotification
    {
        public const string UIBonusRefreshTask = "UIBonusRefreshTask";
    }
    /// <summary>
    /// Only these three notification names are routed to HandleNotification.
    /// </summary>
    override public string[] ListNotificationInterests()
    {
        List<string> s = new List<string>();
        s.Add(Commands.RefreshDaily);
        s.Add(Commands.RefreshLuck);
        s.Add(UIBonusNotification.UIBonusRefreshTask);
        return s.ToArray();
    }
    override public void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case Commands.RefreshDaily:
                GetPanel.RefreshDaily(notification.Body as DailyFreeGive);
                break;
            case Commands.RefreshLuck:
                GetPanel.RefreshLuck(lottery.GetData.isDiaplayLottery); break;
            case UIBonusNotification.UIBonusRefreshTask:
                // The body is expected to be a list of RefreshTaskData, and only its first entry
                // is read.
                List<RefreshTaskData> list = notification.Body as List<RefreshTaskData>;
                AdBonusData adBonus = new AdBonusData();
                if (list != null && list.Count > 0)
                {
                    TaskCompleteDetail taskDetail = list[0].taskCompleteDetail;
                    // Remaining uses are progressMax minus completeNum, clamped at 0. For example,
                    // a max of 5 with 2 completed leaves 3 and sets canGet true, while 5 or more
                    // completed leaves 0 and sets canGet false.
                    var leftCount = list[0].kindIdData.progressMax - taskDetail.completeNum;
                    if (leftCount > 0)
                    {
                        adBonus.canGet = true;
                    }
                    else
                    {
                        adBonus.canGet = false;
                        leftCount = 0;
                    }
                    adBonus.leftUseCount = leftCount;
                    adBonus.hasUseCount = taskDetail.completeNum;
                    adBonus.sumUseCount = list[0].kindIdData.progressMax;
                    adBonus.rewardNum = list[0].kindIdData.rewardCount;
                }
                else
                {
                    // A missing or empty list shows a zeroed ad bonus that cannot be claimed.
                    adBonus.canGet = false;
                    adBonus.leftUseCount = 0;
                    adBonus.hasUseCount = 0;
                    adBonus.sumUseCount = 0;
                    adBonus.rewardNum = 0;
                }
                GetPanel.RefreshAd(adBonus);
                break;
        }
    }
}
