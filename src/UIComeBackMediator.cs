/*
 * Connects the come-back activity panel to the PureMVC notification bus. When given a view, the
 * constructor fetches three proxies and subscribes to the panel's show, close and tab-ready
 * events, turning clicks into notifications, payment SDK calls or reward popups. Incoming refresh
 * notifications go the other way, each body handed to the matching refresh method on the panel.
 * Every task reward claim, direct or after the double-reward choice, ends in BtnGetReward.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using Talnotia;
using UnityEngine;
using System.Linq;

public class UIComeBackMediator : Mediator
{
    public static new string NAME = "UIComeBackMediator";
    AccountProxy accountProxy;
    GameDataProxy gameDataProxy;
    TaskProxy taskProxy;

    public UIComeBackMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // With no view component the proxies are not fetched and no panel events are subscribed.
        if (viewComponent != null)
        {
            // Runs first because the callbacks below read accountProxy, gameDataProxy and
            // taskProxy; it throws if any is missing, aborting construction.
            InitData();
            // Shared purchase handler for the gift bag tab: the fourth argument picks the route,
            // "cash" through the payment SDK and "coin" as a store5CliCmd notification; any other
            // value does nothing, not even the loading tip.
            Action<int, string, string, string> buyCallBack = (_price, _proId, _displayName, _buyType) =>
            {
                if(_buyType == "cash")
                {
                    ApplicationFacade.Instance.CreateUIHandle(Config.UIPanelName.UITipsLoadingPanel,
                    new LoadingTipsData() { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候" },
                    UIManager.UIOpenAction.DestorySameLayer);
                    MonoSingleton<TalnotiaSDK>.Instance.payBy(_price.ToString(), "1", _proId, _displayName, accountProxy.GetData.userId + "", 9999 + "", "", "");
                    List<string> content = new List<string>();
                    content.Add(_proId);
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(22002 + "", content);
                }
                else if(_buyType == "coin")
                {
                    ApplicationFacade.Instance.CreateUIHandle(Config.UIPanelName.UITipsLoadingPanel,
                    new LoadingTipsData() { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候" },
                    UIManager.UIOpenAction.DestorySameLayer);
                    Store5CliData data = new Store5CliData();
                    data.action = "coinbuy";
                    data.prodId = _proId;
                    data.prodCount = 1;
                    SendNotification("store5CliCmd", data);
                }

            };
            // Each time the panel shows, it asks for the daily-login state and the product list,
            // then sends a happyBag notification with action "ui".
            GetUIComeBack.OnShowCall += () =>
            {
                SendNotification(UIComeBackMediator.UIComeBackNotification.CliComeBackDailyLogin, "query");
                SendNotification(UIComeBackMediator.UIComeBackNotification.CliComeBackDailyLogin, "productInfo");
                TaskGetRewardData taskGetReward = new TaskGetRewardData();
                taskGetReward.action = "ui";
                SendNotification("happyBag", taskGetReward);
            };
            GetUIComeBack.OnBtnCloseCall += () =>
            {
                UIManager.DestroyUI(Config.UIPanelName.UIComeBack);
                MonoSingleton<PopupManager>.Instance.ClosePanelCall(Config.UIPanelName.UIComeBack);
            };
            // Runs per tab when that tab's handler is ready; the handler is looked up in
            // handlerDic and cast to the tab's concrete type. The Login tab adds a listener with
            // +=, while Bag and Task assign theirs, replacing any earlier callback.
            GetUIComeBack.OnHandleInitFinish += (UIComeBack.UITabType uITabType) =>
            {
                if (uITabType == UIComeBack.UITabType.Login)
                {
                    (GetUIComeBack.handlerDic[UIComeBack.UITabType.Login].uIHandlerBase as UIComeBackLoginHandler).OnGetTodayRewardCall += () =>
                    {
                        SendNotification(UIComeBackMediator.UIComeBackNotification.CliComeBackDailyLogin, "receive");
                    };
                }
                if (uITabType == UIComeBack.UITabType.Bag)
                {
                    (GetUIComeBack.handlerDic[UIComeBack.UITabType.Bag].uIHandlerBase as UIComeBackGiftBagHandler).OnBtnBuyClickCall = buyCallBack;
                }
                if (uITabType == UIComeBack.UITabType.Task)
                {
                    (GetUIComeBack.handlerDic[UIComeBack.UITabType.Task].uIHandlerBase as UIComeBackActivityTargetHandler).OnBtnGetRewardClickCall = (taskCompleteDetail, isCloseWhenReceive) =>
                    {
                        VideoRemainCount videoRemainCount = gameDataProxy.GetData.videoRemainCount;
                        string rewardText = taskCompleteDetail.kindId.ToString();
                        ShowRewardData rewardData = taskProxy.GetTaskReward(taskCompleteDetail.kindId);
                        // The double-reward popup is offered only when doubleRemain is above 0,
                        // CliPopActivityAdTime is below 1 and no order was bought today; otherwise
                        // the reward is claimed at once with isDouble 0.
                        if (videoRemainCount.doubleRemain > 0 && gameDataProxy.GetData.CliPopActivityAdTime < 1 && gameDataProxy.GetData.isBuyOrderToday == false)
                        {
                            // Pre-increment saves the new count, so a counter of 0 is stored as 1
                            // and the check above fails on later claims while that count stays.
                            gameDataProxy.SaveClientPopActivityAdTime(++gameDataProxy.GetData.CliPopActivityAdTime);
                            //添加翻倍信息
                            ApplicationFacade.Instance.CreateUIHandle(UIPanelName.UITipsPrizePanel, new PrizeTipsData()
                            { prizeTipsType = PrizeTipsType.AdBtnNeedClick, showRewardData = rewardData, normalCallBack = () =>
                              {
                                  // Declining the ad claims the normal reward and keeps the
                                  // caller's close preference.
                                  DoubleTaskRewardArg arg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 0, isCloseWhenReceive);
                                  BtnGetReward(arg);
                              }, doubleCallBack = () =>
                              {
                                  MonoSingleton<TalnotiaSDK>.Instance.BIReport(23007 + "", null);
                                  // The doubled claim uses isDouble 1 and always closes the
                                  // activity panel; BtnGetReward is handed to the ad manager with
                                  // this argument rather than called here.
                                  DoubleTaskRewardArg arg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 1, true);
                                  MonoSingleton<AdboxManager>.Instance.OpenRewardAd(UIPanelName.UIActivityPanel, BtnGetReward, arg);
                              } }, UIManager.UIOpenAction.DestorySameLayer);
                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(23006 + "", null);
                        }
                        else
                        {
                            DoubleTaskRewardArg arg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 0, isCloseWhenReceive);
                            BtnGetReward(arg);
                        }

                    };
                }
            };
        }
    }
    /// <summary>
    /// Common end of every reward claim; arg must be a DoubleTaskRewardArg, since the cast result
    /// is read without a null check. Sends a happyBag "getreward" with the ids and double flag,
    /// then optionally closes the activity panel.
    /// </summary>
    void BtnGetReward(object arg)
    {
        DoubleTaskRewardArg taskRewardArg = arg as DoubleTaskRewardArg;
        TaskGetRewardData data = new TaskGetRewardData();
        data.taskId = taskRewardArg.taskId;
        data.kindId = taskRewardArg.kindId;
        data.action = "getreward";
        data.isDouble = taskRewardArg.isDouble;
        if (taskRewardArg.isDouble == 1)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(23008 + "", null);
        }
        ApplicationFacade.Instance.SendNotification("happyBag", data);
        // Closing destroys UIActivityPanel and reports two closes to the popup manager, one for
        // that panel and one for a notice popup name.
        if (taskRewardArg.isCloseWhenReceive)
        {
            UIManager.DestroyUI(Config.UIPanelName.UIActivityPanel);
            MonoSingleton<PopupManager>.Instance.ClosePanelCall(Config.UIPanelName.UIActivityPanel);
            MonoSingleton<PopupManager>.Instance.ClosePanelCall("NoticePnaelName");
        }
    }

    protected UIComeBack GetUIComeBack
    {
        get { return ViewComponent as UIComeBack; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }
    /// <summary>
    /// Looks up the three proxies by name; the first failure throws straight away, so later proxies
    /// are not fetched.
    /// </summary>
    private void InitData()
    {
        accountProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        if (accountProxy == null)
        {
            throw new Exception("accountProxy is null");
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
    /// <summary>
    /// Three refresh names plus GoToSelectRoom; CliComeBackDailyLogin is only sent from this
    /// mediator, never received.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> msgList = new List<string>();
        msgList.Add(UIComeBackNotification.RefreshComeBackLoginUI);
        msgList.Add(UIComeBackNotification.RefreshComeBackTaskUI);
        msgList.Add(UIComeBackNotification.RefreshComeBackGiftBagUI);

        msgList.Add("GoToSelectRoom");
        return msgList.ToArray();
    }
    /// <summary>
    /// Bodies are cast with as, so a body of the wrong type reaches the refresh method as null.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UIComeBackNotification.RefreshComeBackLoginUI:
                GetUIComeBack.RefreshDailyLoginUI(notification.Body as ComeBackDailyData);
                break;
            case UIComeBackNotification.RefreshComeBackTaskUI:
                GetUIComeBack.RefreshTaskUI(notification.Body as ActivityData);
                break;
            case UIComeBackNotification.RefreshComeBackGiftBagUI:
                GetUIComeBack.RefreshGiftBagUI(notification.Body as List<UIComeBackGiftBagHandler.ComeBackGiftBagData>);
                break;
            // Leaving for room selection destroys the panel without the popup-manager close used
            // by the close button.
            case "GoToSelectRoom":
                UIManager.DestroyUI(Config.UIPanelName.UIComeBack);
                break;
        }
    }

    public class UIComeBackNotification
    {
        public const string RefreshComeBackLoginUI = "RefreshComeBackLoginUI";
        public const string RefreshComeBackGiftBagUI = "RefreshComeBackGiftBagUI";
        public const string RefreshComeBackTaskUI = "RefreshComeBackTaskUI";
        public const string CliComeBackDailyLogin = "CliComeBackDailyLogin";
    }
}
