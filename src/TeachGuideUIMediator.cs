/*
 * Connects PureMVC notifications to the TeachGuideUI overlay, which walks a new user through the
 * hall, game, 2v2 room, game-end, ShuangBei, MianPei and Xueliuhongzhong guides. ShowTeachTips
 * asks TeachGuideProxy whether a screen's guide is finished. If it is not, ShowTeachTips shows the
 * module for the current step and wires its callbacks, so that a click or finish calls AddStep and
 * then either re-enters ShowTeachTips with the next step or posts a TeachPop notification.
 * HandleNotification routes incoming notifications to these steps, to reward handling and to the
 * 2v2 group-id outcomes. OnRegister must run before any notification is handled, because every
 * path reads teachGuideProxy.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Interfaces;
using System;
using PureMVC.Patterns.Mediator;
using DG.Tweening;

public class TeachGuideUIMediator : Mediator
{
    public static string NAME = "TeachGuideUIMediator";

	Action nextDelegate;

    TeachGuideProxy teachGuideProxy;
    NewUserProxy newUserProxy;
    RoomProxy roomProxy;
    AccountProxy accountProxy;
    bool isShowNext;
    public TeachGuideUIMediator(string mediatorName, object viewComponent = null)
           : base(mediatorName, viewComponent)
    {
        ViewComponent = viewComponent;
    }
    /// <summary>
    /// Every handler goes through this cast, so the view component must be a TeachGuideUI; any
    /// other object makes the result null.
    /// </summary>
    public TeachGuideUI GetTeachGuideUI
    {
        get { return ViewComponent as TeachGuideUI; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        teachGuideProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
        // Registration throws when TeachGuideProxy is missing, which guarantees the field is set
        // for every later handler.
        if (teachGuideProxy == null)
        {
            throw new System.Exception(TeachGuideProxy.NAME + "is null");
        }
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    /// <summary>
    /// HandleNotification only receives the names listed here, so a new case there also needs its
    /// name added to this list.
    /// </summary>
    public override String[] ListNotificationInterests()
    {
        List<String> notificationList = new List<string>();
        notificationList.Add("ShowTeachTips");
		notificationList.Add("ReceiveReward");
        notificationList.Add("CloseAllWindow");
        notificationList.Add("ResetReceiveTimerFlag");
        notificationList.Add("NotifyRoom2v2GroupIdError");
        notificationList.Add("NotifyRoom2v2GroupIdSuccess");
        notificationList.Add("WaitMainStateChange");
        notificationList.Add("DestroyDoublePanel");
        return notificationList.ToArray();
    }

    /// <summary>
    /// Set by HandleExcuteRoom2v2GroupId while the Main scene is current; the next
    /// WaitMainStateChange runs mainStateCallBack and clears the flag.
    /// </summary>
    bool isWaitMainState = false;
    Action mainStateCallBack;
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "DestroyDoublePanel":
                if (notification.Body != null)
                {
                    // The body is a boxed int: 1 removes the ShuangBei step-0 module and 0 removes
                    // the MianPei one, matching the values those modules' buttons send with
                    // SendShuangbeiBoapei. Other values and a null body do nothing.
                    int type = (int)notification.Body;
                    if (type == 1)
                    {
                        GetTeachGuideUI.DestoryModule(new TeachData()
                        {
                            viewType = TeachGuideViewType.ShuangBei,
                            step = 0
                        });
                    }
                    else if (type == 0)
                    {
                        GetTeachGuideUI.DestoryModule(new TeachData()
                        {
                            viewType = TeachGuideViewType.MianPei,
                            step = 0
                        });
                    }
                }
                break;
            case "WaitMainStateChange":
                if (this.isWaitMainState)
                {
                    // The flag is cleared before the call, so each arming runs the callback at
                    // most once; the delegate itself stays stored.
                    this.isWaitMainState = false;
                    mainStateCallBack?.Invoke();
                }
                break;
            case "ResetReceiveTimerFlag":
                GetTeachGuideUI.ResetWaitResult();
                break;
            case "CloseAllWindow":
                UIManager.HideUI("TeachGuideUI");
                // 把当前显示出来的指引页面关闭
                GetTeachGuideUI.CloseAllWindow();
                break;
            case "ReceiveReward":
                string tipsText = (string)notification.Body;
                // An empty or null body skips the tip, but the hall step still advances.
                if (!string.IsNullOrEmpty(tipsText))
                    ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
                    {
                        text = tipsText
                    }, UIManager.UIOpenAction.DestorySameLayer);
                // Advances the hall guide and re-sends ShowTeachTips, which this mediator handles
                // itself. The next hall step, or the finished-guide path, is therefore shown
                // before the popup check runs.
                teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                GetTeachGuideUI.ReceiveFinishReward();
                SendNotification("ShowTeachTips", new CommonUITeachData()
                {
                    viewType = TeachGuideViewType.MainUI,
                    step = teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI)
                });
                //先检查有没有群id参数。有的话，再检查开关是否开启
                if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI)
                    && (!MonoSingleton<TalnotiaSDK>.Instance.IsExcuteGroupIdFromSchemeParam() || !GameLocalResConfig.game2v2Switch))
                {
                    // Popups start only once the hall guide is finished, unless a scheme group id
                    // is being executed while the 2v2 switch is on; in every other case they are
                    // closed.
                    MonoSingleton<PopupManager>.Instance.StartToPopupUiInitiative();
                }
                else
                {
                    MonoSingleton<PopupManager>.Instance.ClosePopupUiInitiative();
                }
                break;
            case "ShowTeachTips":
                ShowTeachTips(notification.Body as TeachData);
                break;
            case "NotifyRoom2v2GroupIdSuccess":
                Debug.Log("NotifyRoom2v2GroupIdSuccess");
                // Sent when a 2v2 group id from a scheme can be joined; Room2v2UI opens now or
                // after the Main scene changes.
                HandleExcuteRoom2v2GroupId();
                break;
            case "NotifyRoom2v2GroupIdError":
                // The body is the JsonData from which HandleNotExcuteRoom2v2GroupId reads errCode
                // and locs.
                LitJson.JsonData result = (LitJson.JsonData)notification.Body;
                HandleNotExcuteRoom2v2GroupId(result);
                break;
        }
    }
    /// <summary>
    /// Shows one guide step. The overlay is made visible first. If the screen's guide is
    /// unfinished, clicks are blocked and the module for teachData.viewType and teachData.step is
    /// shown and wired. Otherwise the overlay is disabled and leftover modules are cleaned up.
    /// Callbacks wired here capture teachData and this call's teachPopData.
    /// </summary>
    public void ShowTeachTips(TeachData teachData)
    {
        GetTeachGuideUI.Show();
        if (!teachGuideProxy.CheackTeachFinish(teachData.viewType))
        {
            GetTeachGuideUI.SetCanClick(false);
            // 临时用于大厅主界面
            TeachPopData teachPopData = new TeachPopData();
            switch (teachData.viewType)
            {
                case TeachGuideViewType.MainUI:
                    // MainUI steps require the data to be a CommonUITeachData; its text and step
                    // type are filled in below before ShowModule.
                    CommonUITeachData commonUITeachData = teachData as CommonUITeachData;
                    // The integer step is read as a MainStep; a value with no case below disables
                    // the overlay.
                    MainStep mainStep = (MainStep)teachData.step;
                    switch (mainStep)
                    {
                        case MainStep.Start:
                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(20001 + "");
                            // NewUserProxy is fetched only for the first step, which passes its
                            // reward data into HallFirstUITeachData.
                            newUserProxy = Facade.RetrieveProxy("NewUserProxy") as NewUserProxy;
                            if (newUserProxy == null)
                            {
                                throw new System.Exception("NewUserProxyis null");
                            }
                            HallFirstUITeachData firstStepData = new HallFirstUITeachData()
                            {
                                viewType = commonUITeachData.viewType,
                                step = commonUITeachData.step,
                                newUserRewardDatas = newUserProxy.GetData.data
                            };
                            // ShowModule must come first, because the module is then looked up in
                            // teachViewDic by viewType and step. Its button is pointed at
                            // ShowMoneyFX, which advances to the next hall step.
                            GetTeachGuideUI.ShowModule(firstStepData);
                            (GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as HallTeachGuideFirstStepModule).OnBtnClickCall = ShowMoneyFX;
                            break;
                        case MainStep.Choose:
                            teachPopData.mainStep = MainStep.Choose;
                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(20005 + "");
                            commonUITeachData.InfoText = "选一个玩法吧！";
                            commonUITeachData.teachStepType = TeachStepType.mainChoose;
                            GetTeachGuideUI.ShowModule(commonUITeachData);
                            teachPopData.parent = GetTeachGuideUI.GetCommonTrans();
                            break;
                        case MainStep.QuickStart:
                        case MainStep.More:
                            // QuickStart and More share this branch; mainStep keeps whichever of
                            // the two was passed in, and ResetTeachPop later receives it.
                            teachPopData.mainStep = (MainStep)teachData.step;
                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(20012 + "");
                            accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
                            if (accountProxy == null)
                            {
                                throw new System.Exception("AccountProxyis null");
                            }
                            // The tip text and step type depend only on IsIPFromGuangdong, not on
                            // which of the two steps was requested.
                            if (accountProxy.IsIPFromGuangdong())
                            {
                                commonUITeachData.InfoText = "更多里还有其他玩法哦 例如广东麻将呀";
                                commonUITeachData.teachStepType = TeachStepType.mainMore;
                            }
                            else
                            {
                                commonUITeachData.InfoText = "快速开始，一键进入上次玩的房间";
                                commonUITeachData.teachStepType = TeachStepType.mainQuickStart;
                            }
                            GetTeachGuideUI.ShowModule(commonUITeachData);
                            teachPopData.parent = GetTeachGuideUI.GetCommonTrans();
                            // A click advances the MainUI step, reports, and resets the teach pop
                            // for this step. It then shows the step the proxy now reports as
                            // current.
                            GetTeachGuideUI.AddClickEvent(() => {
                                teachGuideProxy.AddStep(teachData.viewType);
                                MonoSingleton<TalnotiaSDK>.Instance.BIReport(20014 + "");
                                SendNotification("ResetTeachPop", teachPopData.mainStep);
                                ShowTeachTips(new CommonUITeachData()
                                {
                                    viewType = teachData.viewType,
                                    step = teachGuideProxy.GetCurStep(teachData.viewType)
                                });
                            });
                            break;
                        case MainStep.End:
                            // The last hall step turns off isNeedOpenEvent and routes its click to
                            // ShowFinishRewardFX instead of advancing the step here.
                            commonUITeachData.isNeedOpenEvent = false;
                            teachPopData.mainStep = MainStep.End;
                            MonoSingleton<TalnotiaSDK>.Instance.BIReport(20015 + "");
                            commonUITeachData.InfoText = "指引流程结束，崽宝再送大礼";
                            GetTeachGuideUI.AddClickEvent(() => {
                                ShowFinishRewardFX();
                            });
                            commonUITeachData.teachStepType = TeachStepType.mainEnd;
                            GetTeachGuideUI.ShowModule(commonUITeachData);
                            break;
                        default:
                            GetTeachGuideUI.Disable();
                            break;
                    }
                    // TeachPopMainUI is posted for every MainUI step, including Start and
                    // unmatched steps, where teachPopData keeps its defaults.
                    SendNotification("TeachPopMainUI", teachPopData);
                    break;
                case TeachGuideViewType.GameUI:
                    // The game guide module is shown first, then fetched from teachViewDic so its
                    // page, finish and enter-game events can be subscribed.
                    GetTeachGuideUI.ShowModule(teachData);
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(19998 + "");
                    GameTeachGuideModule gameTeachGuideModule = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as GameTeachGuideModule;
                    // Pages 1 to 3 each send their own report code; other pages send nothing.
                    gameTeachGuideModule.PageClick += (int page) =>
                    {
                        switch (page)
                        {
                            case 1:
                                MonoSingleton<TalnotiaSDK>.Instance.BIReport(19997 + "");
                                break;
                            case 2:
                                MonoSingleton<TalnotiaSDK>.Instance.BIReport(19996 + "");
                                break;
                            case 3:
                                MonoSingleton<TalnotiaSDK>.Instance.BIReport(19995 + "");
                                break;
                        }
                    };
                    // Finishing the game guide only advances the GameUI step; entering the game is
                    // a separate event.
                    gameTeachGuideModule.GameTeachFinishCall += () =>
                    {
                        teachGuideProxy.AddStep(TeachGuideViewType.GameUI);
                    };
                    // Entering the game removes the module and disables the overlay before showing
                    // loading and sending QuickStartCliSend.
                    gameTeachGuideModule.EnterGameCall += () =>
                    {
                        GetTeachGuideUI.DestroyGameModule();
                        GetTeachGuideUI.Disable();
                        SendNotification("ShowLoading");
                        SendNotification("QuickStartCliSend");
                    };
                    break;
                case TeachGuideViewType.Room2v2UI:
                    GetTeachGuideUI.ShowModule(teachData);
                    // Step 0 uses a paged Room2v2TeachGuideModule and steps 1 to 4 use a
                    // HallTeachGuideModule with hovered buttons; any other step is shown without
                    // wiring.
                    switch (teachData.step)
                    {
                        case 0:
                            Room2v2TeachGuideModule room2v2TeachGuideModule = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as Room2v2TeachGuideModule;
                            room2v2TeachGuideModule.PageClick += (int page) =>
                            {
                                switch (page)
                                {
                                    case 1:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19984 + "");
                                        break;
                                    case 2:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19985 + "");
                                        break;
                                    case 3:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19986 + "");
                                        break;
                                }
                            };
                            // TeachPopRoom2v2UI carries this call's teachPopData, whose fields
                            // stay at their defaults in this branch.
                            room2v2TeachGuideModule.Room2v2TeachFinishCall += () =>
                            {
                                teachGuideProxy.AddStep(TeachGuideViewType.Room2v2UI);
                                SendNotification("TeachPopRoom2v2UI", teachPopData);
                            };
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            HallTeachGuideModule hallTeachGuideModule = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as HallTeachGuideModule;
                            CommonUITeachData commonData = teachData as CommonUITeachData;
                            // Each hover entry is redirected to the module's Root with layer
                            // "TeachGuide" and order 801, and then HoverBtnManger moves the button
                            // there. The data must be a CommonUITeachData with
                            // teachGuideHoverDatas set.
                            foreach (var data in commonData.teachGuideHoverDatas)
                            {
                                data.hoverBtnData.toLayer = "TeachGuide";
                                data.hoverBtnData.toOrder = 801;
                                data.toRootParent = hallTeachGuideModule.Root;
                                MonoSingleton<HoverBtnManger>.Instance.HoverBtn(data.toRootParent, data.fromRootParent, data.hoverBtnData);
                            }
                            // The click handler reports the step, advances Room2v2UI and restores
                            // the hovered buttons. It then clears itself with AddClickEvent(null),
                            // so one click advances exactly one step.
                            GetTeachGuideUI.AddClickEvent(() =>
                            {
                                switch (teachData.step)
                                {
                                    case 1:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19984 + "");
                                        break;
                                    case 2:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19983 + "");
                                        break;
                                    case 3:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19982 + "");
                                        break;
                                    case 4:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19981 + "");
                                        break;
                                }
                                //点击当前页面
                                teachGuideProxy.AddStep(TeachGuideViewType.Room2v2UI);
                                MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                                GetTeachGuideUI.AddClickEvent(null);
                                // Reset2v2Teach receives the step just finished, not the new
                                // current step.
                                SendNotification("Reset2v2Teach", teachData.step);
                                SendNotification("TeachPopRoom2v2UI", teachPopData);
                            });
                            break;
                    }
                    break;
                case TeachGuideViewType.GameEnd:
                    GetTeachGuideUI.ShowModule(teachData);
                    switch (teachData.step)
                    {
                        // Only step 0 of the game-end guide is wired. It shows its module with the
                        // data, moves its hover buttons as the 2v2 steps do, and advances GameEnd
                        // on click.
                        case 0:
                            CommonUITeachData commonUITeachData1 = teachData as CommonUITeachData;
                            GameEndTeachGuideModule gameEndTeachGuideModule = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as GameEndTeachGuideModule;
                            gameEndTeachGuideModule.Show(commonUITeachData1);
                            foreach (var data in commonUITeachData1.teachGuideHoverDatas)
                            {
                                data.hoverBtnData.toLayer = "TeachGuide";
                                data.hoverBtnData.toOrder = 801;
                                data.toRootParent = gameEndTeachGuideModule.Root;
                                MonoSingleton<HoverBtnManger>.Instance.HoverBtn(data.toRootParent, data.fromRootParent, data.hoverBtnData);
                            }
                            GetTeachGuideUI.AddClickEvent(() =>
                            {
                                switch (teachData.step)
                                {
                                    case 0:
                                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(19980 + "");
                                        break;
                                }
                                teachGuideProxy.AddStep(TeachGuideViewType.GameEnd);
                                MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                                GetTeachGuideUI.AddClickEvent(null);
                                SendNotification("TeachPopGameEnd", teachPopData);
                            });
                            GetTeachGuideUI.ShowModule(teachData);
                            break;
                    }
                    break;
                case TeachGuideViewType.ShuangBei:
                    // Unlike the click-driven screens, the ShuangBei step is advanced as soon as
                    // it is shown.
                    switch (teachData.step)
                    {
                        case 0:
                            DoubleCardTeachGuideModule doubleCardTeachGuideModule = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as DoubleCardTeachGuideModule;
                            // The main button sends SendShuangbeiBoapei with 1, where the MianPei
                            // branch sends 0. Closing destroys the module and then sends
                            // ShowJieSuanPanel.
                            doubleCardTeachGuideModule.OnBtnClickCall = () => { SendNotification("SendShuangbeiBoapei", 1); };
                            doubleCardTeachGuideModule.OnCloseBtnClickCall = () => { GetTeachGuideUI.DestoryModule(new TeachData() { viewType = TeachGuideViewType.ShuangBei, step = 0 }); SendNotification("ShowJieSuanPanel"); };
                            teachGuideProxy.AddStep(TeachGuideViewType.ShuangBei);
                            GetTeachGuideUI.AddClickEvent(null);
                            GetTeachGuideUI.ShowModule(teachData);
                            break;
                    }
                    break;
                case TeachGuideViewType.MianPei:
                    GetTeachGuideUI.ShowModule(teachData);
                    switch (teachData.step)
                    {
                        case 0:
                            AvoidCardTeachGuideModule avoidCardTeachGuideModule = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as AvoidCardTeachGuideModule;
                            avoidCardTeachGuideModule.OnBtnClickCall = () => { SendNotification("SendShuangbeiBoapei", 0); };
                            avoidCardTeachGuideModule.OnCloseBtnClickCall = () => { GetTeachGuideUI.DestoryModule(new TeachData() { viewType = TeachGuideViewType.MianPei, step = 0 }); SendNotification("ShowJieSuanPanel"); };
                            // MianPei is also advanced on display, and the overlay's click handler
                            // is cleared.
                            teachGuideProxy.AddStep(TeachGuideViewType.MianPei);
                            GetTeachGuideUI.AddClickEvent(null);
                            break;
                    }
                    break;
                case TeachGuideViewType.RoomXueliuhongzhong:
                    GetTeachGuideUI.ShowModule(teachData);
                    // Step 0 advances on the module's TeachFinishCall. Steps 1 and 2 follow the
                    // same hover-and-click pattern as 2v2 steps 1 to 4, without report codes.
                    switch (teachData.step)
                    {
                        case 0:
                            RoomXlhzTeachGuideModule textArray = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as RoomXlhzTeachGuideModule;
                            textArray.TeachFinishCall += () =>
                            {
                                teachGuideProxy.AddStep(TeachGuideViewType.RoomXueliuhongzhong);
                                SendNotification("TeachPopRoomXueliuHongzhong", teachPopData);
                            };
                            break;
                        case 1:
                        case 2:
                            HallTeachGuideModule hallTeachGuideModule = GetTeachGuideUI.teachViewDic[teachData.viewType][teachData.step] as HallTeachGuideModule;
                            CommonUITeachData commonData = teachData as CommonUITeachData;
                            foreach (var data in commonData.teachGuideHoverDatas)
                            {
                                data.hoverBtnData.toLayer = "TeachGuide";
                                data.hoverBtnData.toOrder = 801;
                                data.toRootParent = hallTeachGuideModule.Root;
                                MonoSingleton<HoverBtnManger>.Instance.HoverBtn(data.toRootParent, data.fromRootParent, data.hoverBtnData);
                            }
                            GetTeachGuideUI.AddClickEvent(() =>
                            {
                                teachGuideProxy.AddStep(TeachGuideViewType.RoomXueliuhongzhong);
                                MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn();
                                GetTeachGuideUI.AddClickEvent(null);
                                SendNotification("TeachPopRoomXueliuHongzhong", teachPopData);
                            });
                            break;
                    }
                    break;
            }
        }
        else
        {
            // A finished screen only disables the overlay here; the cleanup below depends on which
            // guides are done.
            GetTeachGuideUI.Disable();
            // 判断大厅指引是否完成，避免有时大厅空指针的报错
            if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI) && teachGuideProxy.CheackTeachFinish(TeachGuideViewType.RoomUI))
            {
                GetTeachGuideUI.DestroyHallModule();
            }
            // When the game guide is already done, quick start begins directly, with the same
            // notifications EnterGameCall sends but in the opposite order.
            if (teachData.viewType == TeachGuideViewType.GameUI)
            {
                GetTeachGuideUI.DestroyGameModule();
                SendNotification("QuickStartCliSend");
                SendNotification("ShowLoading");
            }
        }
    }

    /// <summary>
    /// Runs when the first hall step's button is pressed, or when a 2v2 group id fails before the
    /// hall guide is done. It plays the coin effect from Vector3.zero, advances the MainUI step,
    /// shows the next step through ShowTeachTips, flags the finish reward and plays the reward
    /// sound.
    /// </summary>
    private void ShowMoneyFX()
    {
        //飞金币
        SendNotification("TeachGuideFlyFx", Vector3.zero);
        teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
        SendNotification("ShowTeachTips", new CommonUITeachData()
        {
            viewType = TeachGuideViewType.MainUI,
            step = teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI)
        });
        SendNotification("SetFinishReward", true);
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.commonRewardInterface, SoundType.Fx);
    }
    /// <summary>
    /// Shows a loading tip and sends query_finish_teach. While waitForResult is true, repeated
    /// clicks do not send the query again.
    /// </summary>
    public void ShowFinishRewardFX()
    {
        // 领取指引礼包
        ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
        {
            loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate,
            text = "正在领取新手礼包，请稍候~"
        }, UIManager.UIOpenAction.DestorySameLayer);
        if (!GetTeachGuideUI.waitForResult)
        {
            SendNotification("query_finish_teach");
            GetTeachGuideUI.waitForResult = true;
        }
        // The ReceiveRewardTimer coroutine is started on every call, even when the query was
        // already pending.
        GetTeachGuideUI.StartCoroutine("ReceiveRewardTimer");
    }

    /// <summary>
    /// Opens Room2v2UI for a joinable group id. In the Main scene the opening is deferred to the
    /// next WaitMainStateChange, in the Hall scene it happens at once, and other scenes do nothing.
    /// If the hall guide is unfinished, the hall step is advanced, the hall module hidden and the
    /// overlay disabled before the room opens.
    /// </summary>
    private void HandleExcuteRoom2v2GroupId()
    {
        if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
        {
            //大厅已经完成指引
            if (SceneMgr.Instance.CurrentSceneName == SceneName.Main)
            {
                this.isWaitMainState = true;
                mainStateCallBack = () =>
                {
                    ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null, UIManager.UIOpenAction.DestorySameLayer);
                };
            }
            else if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall)
            {
                ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
        else
        {
            //大厅未完成指引
            if (SceneMgr.Instance.CurrentSceneName == SceneName.Main)
            {
                this.isWaitMainState = true;
                Debug.LogError("!CheackTeachFinish isWaitMainState");
                mainStateCallBack = () =>
                {
                    teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                    GetTeachGuideUI.hallTeachGuideModule.Hide();
                    GetTeachGuideUI.Disable();
                    ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null, UIManager.UIOpenAction.DestorySameLayer);
                };
            }
            else if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall)
            {
                teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                GetTeachGuideUI.hallTeachGuideModule.Hide();
                GetTeachGuideUI.Disable();
                ApplicationFacade.Instance.CreateUIHandle("Room2v2UI", null, UIManager.UIOpenAction.DestorySameLayer);
            }
        }
    }

    private void HandleNotExcuteRoom2v2GroupId(LitJson.JsonData result)
    {
        // errCode selects the tip text; loc is the first entry of locs and stays empty when locs
        // is missing or empty.
        int errCode = (int)result["errCode"].ToInt32();
        string loc = "";
        if (result["locs"] != null && result["locs"].Count>0)
        {
            loc= result["locs"][0].ToString();
        }
        //当前进入的群存在其他未完成的对局（队友未到齐）
        //进入的群已经开始对局
        //队伍已解散
        Action yesCallBack =() => { this.SendNotification("Room2v2BackToMain"); };
        Action noCallBack = () => { this.SendNotification("Room2v2BackToMain"); };
        //如果已经完成指引
        if (teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
        {
            string tipsText = string.Empty;
            if (errCode == -6)
            {
                tipsText = "您还有未完成对局哦，现在进去看看吧～";
                yesCallBack = () =>
                {
                    //需要进入TournamentRoom，进入自己当前未完成的比赛（错误码-6）
                    if (!string.IsNullOrEmpty(loc))
                    {
                        // The room id is the second dot-separated field of loc, so a loc of
                        // "x.12345" gives 12345; long.Parse needs that field to be numeric.
                        long selectRoomId = long.Parse(loc.Split('.')[1]);
                        MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(new EnterTableManager.SelectRoomData() { selectRoomId = selectRoomId }, new EnterTableManager.SelectRoomData() { selectRoomId = selectRoomId }, null);
                    }
                    else
                    {
                        Debug.LogError("loc is null");
                    }
                };

            }
            else
            {
                // Any code other than -6, -1 and -11 gets the same text as -2.
                if (errCode == -1)
                    tipsText = "队伍已满员，请重新组队~";
                else if (errCode == -11)
                    tipsText = "该队伍已经开始对局，请重新组队~";
                else if (errCode == -2)
                    tipsText = "该队伍已解散，请重新组队~";
                else
                    tipsText = "该队伍已解散，请重新组队~";
                roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
                //正常情况下，如果群队已解散，应该在离开2v2TournamentRoom界面的时候会自动发507。但是客户端的处理是先生成的TournamentRoom/Room2v2UI，再退出的Room2v2BackTeachUI，所以此时GroupID不是null。
                //这样进入指引界面的时候，会因为groupId不为空发送507，导致进入`已解散`的房间。
                //客户端的处理流程：点击分享链接->保存Param，进入桌子界面->点击指引开始指引->进入指引界面同时进入Room2v2UI
                //加这段代码，防止特殊情况下，还会发送507
                roomProxy.GetData.room2v2GroupData.groupID = string.Empty;
                roomProxy.GetData.ReqGroupIdFromWorldChat = string.Empty;
                //离开2v2Room
                SendNotification("RequestLeave2v2Room");
            }
            ApplicationFacade.Instance.CreateUIHandle("UITipsPlayingPanel", new TwoBtnTipsData()
            {
                text = tipsText,
                yesCallBack = yesCallBack,
                noCallBack = noCallBack
            }, UIManager.UIOpenAction.DestorySameLayer);
            // Both branches clear the scheme parameter and the pending add-friend data; the
            // add-friend data is cleared only when RoomProxy and its data exist.
            MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
            roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
            if (roomProxy != null&& roomProxy.GetData!=null)
            {
                roomProxy.GetData.ClearNeedAddFriendData();
            }
        }
        else
        {
            // Before the hall guide is done no tip is shown; ShowMoneyFX advances the hall guide
            // instead.
            ShowMoneyFX();
            MonoSingleton<TalnotiaSDK>.Instance.ClearParamFromScheme();
            roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
            if (roomProxy != null && roomProxy.GetData != null)
            {
                roomProxy.GetData.ClearNeedAddFriendData();
            }
        }
    }
}
