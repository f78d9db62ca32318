/*
 * Runs a queue of panels that pop up one after another. Init reads the normal list from config and
 * sets aside entries flagged to pop after teaching. StartToPopupUiInitiative sends PopUpStopEvent,
 * and after INITTIMELIMIT seconds it builds the queue, can merge after-teach entries, and opens
 * the first panel. Each queued panel reported closed through ClosePanelCall opens the next one.
 * Check rates each panel, and the entry's weight for that rating orders the queue ascending. When
 * the queue runs out, ClosePopupUiInitiative ends it and may advance the main UI teaching step.
 */
using PureMVC.Patterns.Facade;
using PureMVC.Interfaces;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using LitJson;
using DG.Tweening;
using UnityEngine.UI;

public class PopupManager : MonoSingleton<PopupManager>
{
    /// <summary>
    /// Config entries carry one of these. AddAfterTeachPopList merges only entries that match the
    /// current list type, which InitPopupList sets to normal.
    /// </summary>
    public enum PopListType
    {
        normal,
        baodi
    }

    /// <summary>
    /// Order matters here: Receive is 0 and NoReceiveNoFinish is 1, and these values index each
    /// entry's weight list. NULL excludes the panel.
    /// </summary>
    public enum PupUpCheckResult
    {
        Receive,
        NoReceiveNoFinish,
        NULL,//直接排除
    }

    //配置
    List<PopUpUIData> configNormalList = new List<PopUpUIData>();
    List<PopUpUIData> configBaoDiList = new List<PopUpUIData>();

    //弹出栈
    Dictionary<string, PopUpUIData> popupDic = new Dictionary<string, PopUpUIData>();

    //教学结束后添加弹窗
    private List<PopUpUIData> afterTeachPopList = new List<PopUpUIData>();

    /// <summary>
    /// Position in popUpList of the next panel to open. It equals the queue count once the last
    /// panel has been opened.
    /// </summary>
    private int nextIndex;

    /// <summary>
    /// True while a queue is being shown. InitPopupList sets it, and ClosePopupUiInitiative and
    /// ResetPopup clear it.
    /// </summary>
    public bool isInPopup;
    /// <summary>
    /// Caps the number of queued panels. InitPopupList replaces the config value read in Init with
    /// 2 or 3 each time it runs.
    /// </summary>
    private int maxNumner;

    /// <summary>
    /// Name of the panel the queue opened last, so close and hide calls can tell whether they
    /// concern it.
    /// </summary>
    private string currentPanelName = "";

    /// <summary>
    /// Set when the init timer fires, not when it is registered. A call during the INITTIMELIMIT
    /// delay therefore schedules the build again.
    /// </summary>
    public bool isInit = false;


    private const float INITTIMELIMIT = 1;
    Timer popTimer;

    private PopListType popListType = PopListType.normal; //当前弹窗类型

    private IFacade facade;

    protected override void Init()
    {
        base.Init();
        facade = ApplicationFacade.Instance;
        configNormalList = GameConstDataMgr.popUpUIconfig.normalPopList;
        maxNumner = GameConstDataMgr.popUpUIconfig.maxNumner;

        for (int i = 0; i < configNormalList.Count; i++)
        {
            if (configNormalList[i].isPopAfterTeach)
            {
                afterTeachPopList.Add(configNormalList[i]);
            }
        }
    }

    public override void Dispose()
    {
        base.Dispose();
        popupDic.Clear();
       
    }

    /// <summary>
    /// Builds a fresh list from popupDic on every read, in the dictionary's enumeration order. That
    /// order is treated as the queue order.
    /// </summary>
    List<KeyValuePair<string, PopUpUIData>> popUpList
    {
        get {
          return  popupDic.ToList();
        }
    }
	/// <summary>
	/// Cancels any pending init timer and sends PopUpOpenEvent with the popUI priority.
	/// </summary>
	public void CancelTimer()
    {
        if (popTimer != null)
        {
            popTimer.Cancel();
        }
        ApplicationFacade.Instance.SendNotification("PopUpOpenEvent",UIStopEventMediator.ControlEventStopPriority.popUI);
    }
    public void StartToPopupUiInitiative(bool addTeachList = false)
    {
        // Handles three cases. If the queue is built and showing, it advances to the next panel.
        // If it isn't built, it schedules the build. If it is built but no longer showing, it does
        // nothing.
        if (isInPopup && isInit)
        {
            PopupNextUiInitiative();
        }
        else if(!isInit)
        {
            // CancelTimer sends PopUpOpenEvent, so PopUpStopEvent follows to leave the stop as the
            // last event sent. A repeat call before the timer fires replaces the pending timer
            // instead of adding a second one.
            CancelTimer();
            ApplicationFacade.Instance.SendNotification("PopUpStopEvent",UIStopEventMediator.ControlEventStopPriority.popUI);
            // Example: a call at time t sends the stop event, then builds and opens the queue at t
            // + 1 s, unless another call restarts the wait.
            popTimer = Timer.Register(INITTIMELIMIT, () =>
            {
                isInit = true;
                InitPopupList();
                if (addTeachList)
                {
                    AddAfterTeachPopList();
                }

                PopupNextUiInitiative();
                return;

            });
        }
    }

    //处理复杂逻辑前先简要重置Pop
    public void ResetPopup()
    {
        // Leaves any pending init timer alone; if it fires, it rebuilds the queue anyway.
        nextIndex = 0;
        isInPopup = false;
        isInit = false;
        currentPanelName = "";
        popupDic.Clear();
    }

    /// <summary>
    /// Rebuilds the queue from scratch. It rates every normal entry and keeps those that are
    /// neither excluded nor held back for after teaching. It then sorts them by weight and keeps
    /// the first maxNumner.
    /// </summary>
    private void InitPopupList()
    {
        GameDataProxy gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
        if (gameDataProxy != null && gameDataProxy.GetData.IsCliFirstLoginToday)
        {
            maxNumner = 2;
        }
        else
        {
            maxNumner = 3;
        }

        nextIndex = 0;
        isInPopup = true;
        currentPanelName = "";
        popupDic.Clear();

        Dictionary<string, PopUpUIData> dict = new Dictionary<string, PopUpUIData>();
        for (int i = 0; i < configNormalList.Count; i++)
        {
           PupUpCheckResult result= Check(configNormalList[i].name);
            // The rating is stored on the shared config entry, after-teach entries included, and
            // AddAfterTeachPopList reads it later.
            configNormalList[i].pupUpCheckResult = result;
            if (result != PupUpCheckResult.NULL && !configNormalList[i].isPopAfterTeach)
            {
               // Dictionary.Add throws on a duplicate key, so config names must be unique.
               dict.Add( configNormalList[i].name, configNormalList[i]);
            }
        }
        popListType = PopListType.normal;

        // The weight is picked by rating, so an entry needs at least two weights once it rates
        // NoReceiveNoFinish. Example: weights [10, 40] sort at 10 when Receive and at 40
        // otherwise. OrderBy is stable, so ties keep config order.
        dict = (from x in dict orderby x.Value.weight[(int)x.Value.pupUpCheckResult] ascending select x).ToDictionary(x => x.Key, x => x.Value);
        int num = 0;
        foreach (var item in dict)
        {
            popupDic.Add(item.Key, item.Value);
            num++;
            // Example: with maxNumner 2 and four eligible panels, only the two with the lowest
            // weights are queued.
            if (num == this.maxNumner)
            {
                break;
            }
        }
        return;
    }

    private void AddAfterTeachPopList()
    {
        foreach (PopUpUIData item in afterTeachPopList)
        {
            // The rating compared below was stored by InitPopupList, which runs before this in the
            // timer callback.
            if(item.popListType == popListType && Check(item.name) != PupUpCheckResult.NULL && !popupDic.ContainsKey(item.name))
            {
                // An empty queue takes the panel directly, since popUpList.Last() needs one entry.
                if (popupDic.Count == 0)
                {
                    popupDic.Add(item.name, item);
                    continue;
                }
                PopUpUIData lastData = popUpList.Last().Value;
                // The after-teach panel only takes the place of the current last one when it ranks
                // strictly better, so a non-empty queue never grows here.
                if (item.weight[(int)item.pupUpCheckResult] < lastData.weight[(int)lastData.pupUpCheckResult])
                {
                    popupDic.Add(item.name, item);
                    popupDic.Remove(lastData.name);
                    // Rebuilt from a sorted sequence, so the enumeration order follows weight
                    // again after the add and the remove.
                    popupDic = (from x in popupDic orderby x.Value.weight[(int)x.Value.pupUpCheckResult] ascending select x).ToDictionary(x => x.Key, x => x.Value);
                }
            }
        }
    }

    /// <summary>
    /// If the queue is empty or no longer active, only PopUpOpenEvent is sent. Otherwise it opens
    /// the panel at nextIndex and advances. Once every panel has been shown, it ends the queue and
    /// sends PlayPlayHandTween.
    /// </summary>
    public void PopupNextUiInitiative()
    {
        if (popupDic.Count == 0)
        {
            Debug.Log("====PopupNextUiInitiative popupDic.Count == 0");
            ApplicationFacade.Instance.SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.popUI);
            return;
        }

        if (this.isInPopup)
        {
            Debug.Log("====PopupNextUiInitiative isInPopup");
            if (this.nextIndex < popupDic.Count)
            {
                Debug.Log("====PopupNextUiInitiative nextIndex < popupDic.Count name:" + popUpList[this.nextIndex].Value.name);
                ApplicationFacade.Instance.SendNotification("PopUpOpenEvent",UIStopEventMediator.ControlEventStopPriority.popUI);
                ShowUI(popUpList[nextIndex].Value.name);
                // Recorded so that ClosePanelCall advances only when this panel closes.
                this.currentPanelName = popUpList[nextIndex].Value.name;
                this.nextIndex++;
                return;
            }
            Debug.Log("====PopupNextUiInitiative ClosePopupUiInitiative");
            ClosePopupUiInitiative();

            ApplicationFacade.Instance.SendNotification("PlayPlayHandTween");
            return;
        }
        else
        {
            Debug.Log("====PopupNextUiInitiative popupDic.Count != 0 count:" + popupDic.Count);
            ApplicationFacade.Instance.SendNotification("PopUpOpenEvent", UIStopEventMediator.ControlEventStopPriority.popUI);
        }
        return;
    }

    /// <summary>
    /// If main UI teaching is unfinished and at step 4, advances one step and shows the tip for the
    /// step read after advancing.
    /// </summary>
    public void ClosePopupUiInitiative()
    {
        currentPanelName = "";
        this.isInPopup = false;
        ApplicationFacade.Instance.SendNotification("PopUpOpenEvent",UIStopEventMediator.ControlEventStopPriority.popUI);
        TeachGuideProxy teachGuideProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
        if (!teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
        {
            Debug.Log("======ClosePopupUiInitiative !teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI)");
            if (teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI) == 4)
            {
                Debug.Log("=====ClosePopupUiInitiative GetCurStep");
                teachGuideProxy.AddStep(TeachGuideViewType.MainUI);
                facade.SendNotification("ShowTeachTips", new CommonUITeachData
                {
                    viewType = TeachGuideViewType.MainUI,
                    step = teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI)
                });
            }
        }
    }

    /// <summary>
    /// Advances the queue only when it is active and the closed panel is the one it opened last.
    /// Every other case only logs.
    /// </summary>
    public void ClosePanelCall(string panelName)
    {
        Debug.Log("====ClosePanelCall in ");
        if (this.isInPopup && popupDic.ContainsKey(panelName))
        {
            if (IsCurrentPopPanel(panelName))
            {
                Debug.Log("====ClosePanelCall PopupNextUiInitiative ");
                PopupNextUiInitiative();
            }
            else
            {
                Debug.Log("====ClosePanelCall !IsCurrentPopPanel(panelName)");
            }
        }
        else
        {
            if (!popupDic.ContainsKey(panelName))
            {
                Debug.Log("====ClosePanelCall !popupDic.ContainsKey(panelName ");
            }
            else if (!IsCurrentPopPanel(panelName))
            {
                Debug.Log("====ClosePanelCall !IsCurrentPopPanel(panelName)");
            }
        }
    }

    /// <summary>
    /// Hiding the current panel ends the queue only when it was the last one. Earlier panels wait
    /// for ClosePanelCall to open the next.
    /// </summary>
    public void HidePanelCall(string panelName)
    {
        if (popupDic.ContainsKey(panelName))
        {
            if (IsCurrentPopPanel(panelName))
            {
                if (this.isInPopup)
                {
                    if (this.nextIndex >= this.popupDic.Count)
                    {
                        ClosePopupUiInitiative();
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError(" is not isInPopup");
                }
            }          
        }
    }

    public bool IsCurrentPopPanel(string panelName)
    {
        if (this.currentPanelName.Equals(panelName))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A name without a case stays NULL, so such a config entry is never queued.
    /// </summary>
    private PupUpCheckResult Check(string uiName)
    {
        GameDataProxy gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
        TaskProxy taskProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TaskProxy>();
       PupUpCheckResult result = PupUpCheckResult.NULL;
        switch (uiName)
        {
            case "UILuckPanel":
                LotteryProxy lotteryProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<LotteryProxy>();
                if (lotteryProxy != null && lotteryProxy.GetData.isDiaplayLottery)
                {
                    result = PupUpCheckResult.Receive;
                    break;
                }
                result = PupUpCheckResult.NULL;
                break;
            case "UITaskPanel":
                if (taskProxy.GetData.IsNormalTaskAllFinish)
                {
                    result = PupUpCheckResult.NULL;
                    break;
                }
                // A red point rates the panel Receive; without one it stays eligible as
                // NoReceiveNoFinish.
                if (RedPointManager.instance.GetRedPointSystemState("RedPointTaskSystem"))
                {
                    result = PupUpCheckResult.Receive;
                }
                else
                {
                    result = PupUpCheckResult.NoReceiveNoFinish;
                }
                break;
            case "UIComeBack":
                if (gameDataProxy.GetData.olduserTaskStatus && RedPointManager.instance.GetRedPointSystemState("RedPointComeBackSystem"))
                {
                    result = PupUpCheckResult.Receive;
                    break;
                }
                result = PupUpCheckResult.NULL;
                break;
            case "UIActivityPanel":
                if (RedPointManager.instance.GetRedPointSystemIsAllDone("RedPointActivitySystem"))
                {
                    result = PupUpCheckResult.NULL;
                    break;
                }
                if (RedPointManager.instance.GetRedPointSystemState("RedPointActivitySystem"))
                {
                    result = PupUpCheckResult.Receive;
                }
                else
                {
                    result = PupUpCheckResult.NoReceiveNoFinish;
                }
                break;

            case "UINewYearActivityPanel":
                if (RedPointManager.instance.GetRedPointSystemIsAllDone("RedPointYuanXiaoSystem"))
                {
                    result = PupUpCheckResult.NULL;
                    break;
                }
                if (RedPointManager.instance.GetRedPointSystemState("RedPointYuanXiaoSystem"))
                {
                    result = PupUpCheckResult.Receive;
                }
                else
                {
                    result = PupUpCheckResult.NoReceiveNoFinish;
                }
                break;
            case "UIFirstChargeGiftPanel":
                RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
                // Eligible only before any first payment and before the pop flag is set. Even then
                // it needs login day 3 or later, or a bought order.
                if (gameDataProxy.GetData.firstPay == 0 && !gameDataProxy.GetData.CliFirstChargePopFlag)
                {
                    if (roleProxy.GetData.loginDay >= 3 || gameDataProxy.GetData.isBuyOrder)
                    {
                        result = PupUpCheckResult.Receive;
                        break;
                    }
                }
                result = PupUpCheckResult.NULL;
                break;
            case "UINewDailyPanel":
                // A daily-login panel that is displayed is always eligible; dailyCanReceive only
                // picks which weight applies.
                if (gameDataProxy.GetData.displayDailyLogin)
                {
                    if (gameDataProxy.GetData.dailyCanReceive)
                    {
                        result = PupUpCheckResult.Receive;
                    }
                    else
                    {
                        result = PupUpCheckResult.NoReceiveNoFinish;
                    }
                    break;
                }
                result = PupUpCheckResult.NULL;
                break;
            case "UIMonthlyBag":
                if (gameDataProxy.IsPopMonth)
                {
                    result = PupUpCheckResult.Receive;
                    break;
                }
                result = PupUpCheckResult.NULL;
                break;
            case "UIShakeAwardPanel":
                if (gameDataProxy.GetData.showPanel && gameDataProxy.GetData.canReceiveAward)
                {
                    result = PupUpCheckResult.Receive;
                }
                else
                {
                    result = PupUpCheckResult.NULL;
                }
                break;
        }
        return result;
    }


    /// <summary>
    /// Maps a queued name to its open call. "NoticePnaelName" opens UIActivityPanel on the notice
    /// module. An unmatched name opens nothing, but the queue still counts it as shown.
    /// </summary>
    private void ShowUI(string uiName)
    {
        
        switch (uiName)
        {
            case "UIShakeAwardPanel":
                ApplicationFacade.Instance.CreateUIHandle("UIShakeAwardPanel");
                break;
            case "UIComeBack":
                ApplicationFacade.Instance.CreateUIHandle(uiName);
                break;
            case "UINewDailyPanel":
                ApplicationFacade.Instance.CreateUIHandle(uiName);
                break;
            case "UILuckPanel":
                ApplicationFacade.Instance.CreateUIHandle(uiName, new UILuckPanel.LuckPanelShowArg { isPop = true });
                break;
            case "UIFirstChargeGiftPanel":
                ApplicationFacade.Instance.CreateUIHandle(uiName);
                break;
            case "UIActivityPanel":
                ApplicationFacade.Instance.CreateUIHandle(uiName, new ShowActivityPanelArg { moduleType = ActModuleType.Activity, isNeedGuide = true, isCloseWhenReceive = true }, UIManager.UIOpenAction.DestorySameLayer);
                break;
            case "UITaskPanel":
                ApplicationFacade.Instance.CreateUIHandle(uiName, true);
                break;
            case "UIMonthlyBag":
                ApplicationFacade.Instance.CreateUIHandle(uiName);
                break;
            case "NoticePnaelName":
                ApplicationFacade.Instance.CreateUIHandle("UIActivityPanel", ActModuleType.Notice);
                break;
            case "UIDoubleEggActGiftPanel":
                ApplicationFacade.Instance.CreateUIHandle(uiName);
                break;
            case "UINewYearActivityPanel":
                ApplicationFacade.Instance.CreateUIHandle(uiName);
                break;
        }
    }
}
