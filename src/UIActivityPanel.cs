/*
 * Builds and runs an in-game window with two modules, activities and notices. For each server
 * activity and each configured notice it creates a tab and a content panel, and it shows one
 * module's tabs at a time with one tab selected. The mediator passes data in by notification. A
 * full server activity list goes to RefreshCommonActivityPanels, which creates, refreshes or
 * destroys entries in acDic and then reselects a tab through SwitchModule and SelectCommon. A
 * single activity's task change goes to UpdateCommonActivity. Notice tabs are built once, when the
 * mediator registers. The mediator gives each new activity handler a reward-claim callback, which
 * claims at once or first offers a doubled reward through a rewarded ad.
 */
using System.Collections.Generic;
using UnityEngine;
using LGui;
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using System.Linq;
using System;
using System.Globalization;

/// <summary>
/// 活动界面
/// </summary>
public class UIActivityPanel : BaseUI
{
    /// <summary>
    /// Module last passed to SwitchModule. Refreshes and task updates pass it back in, so the
    /// window stays on the module being viewed.
    /// </summary>
    public ActModuleType openTargetModule;

    /// <summary>
    /// 活动Mediator名
    /// </summary>
    public const string UIActivityPanelMediatorName = "UIActivityPanelMediatorName";
    /// <summary>
    /// 该界面的名称
    /// </summary>
    public const string Name = "UIActivityPanel";

    //获取到LGUI节点的根节点
    LGuiRootMgr activityMgr;

    LGuiBase btnClose;

    /// <summary>
    /// Header pairs: the "On" node marks the active module, and the visible "Pick_Off" node is the
    /// clickable header of the other module. Tx_Pick_Off_2 switches to Activity and Tx_Pick_Off_1
    /// switches to Notice.
    /// </summary>
    LGuiBase activityPickOn;
    LGuiBase activityPickOff;

    LGuiBase noticePickOn;
    LGuiBase noticePickOff;

    /// <summary>
    /// Parent of the tab buttons of both modules. panelParent below holds all content panels.
    /// </summary>
    LGuiBase commonParent;

    LGuiBase panelParent;

    //子节点
    LGuiBase Content;
    /// <summary>
    /// Second panel name given to PopupManager next to Name whenever the window hides or closes.
    /// </summary>
    public const string NoticePnaelName = "NoticePnaelName";
    /// <summary>
    /// Keyed by activityId. Holds each built activity's panel, tab, handler and its current
    /// position in the server list. Only activity types that CreateCommonActivity supports get an
    /// entry.
    /// </summary>
    Dictionary<int, AcData> acDic = new Dictionary<int, AcData>();
    LGuiBase Activity_Group; 
    /// <summary>
    /// These three lists run in parallel: one position in all of them is one notice. CreateNotice
    /// appends to all three together, and each notice tab's click argument is that position.
    /// </summary>
    private List<LGuiRootMgr> noticeCommons = new List<LGuiRootMgr>();
    private List<LGuiRootMgr> noticePanels = new List<LGuiRootMgr>();
    private List<int> noticeIds = new List<int>();

    /// <summary>
    /// Raised on every show. The mediator uses it to send its data queries.
    /// </summary>
    public Action OnShowCall;

    /// <summary>
    /// Raised before the popups are closed. The mediator destroys the UI from this callback.
    /// </summary>
    public Action OnBtnCloseCallBack;

    /// <summary>
    /// Last activity list from the server. It is null until the first RefreshCommonActivityPanels,
    /// and UpdateCommonActivity does nothing until then.
    /// </summary>
    private List<ActivityData> activityDatas;
    /// <summary>
    /// Read when each activity handler is created and passed in its init data.
    /// </summary>
    private bool isCloseWhenReceive;
    /// <summary>
    /// When false, RefreshCommonActivityPanels does not recompute the default tab, so currentTab
    /// keeps its old value (0 at first).
    /// </summary>
    private bool isNeedGuide = true;

    /// <summary>
    /// Default activity tab state, shared by RefreshCommonActivityPanels and UpdateCommonActivity.
    /// </summary>
    CurrentTabStatus currentTabStatus = new CurrentTabStatus();
    /// <summary>
    /// Raised for every activity handler once it has been built and first refreshed.
    /// </summary>
    public Action<UIActivityHandler> OnHandlerCreate;


    /// <summary>
    /// SwitchModule runs here before isNeedGuide and isCloseWhenReceive are copied from the
    /// argument. That call only sets the headers and selects among the tabs that exist at that
    /// moment. Without a ShowActivityPanelArg, both flags keep their defaults.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        activityMgr = LGuiGlobal.Mgr.CreateModule(Root, "Activity", 0, SortingLayerName);

        // The pop-up tween type is set here so that PlayTween in Show plays it.
        Activity_Group = activityMgr.Get("Activity_Group").SetTweenType(TweenType.PopUp);

        //获取各个节点
        btnClose = activityMgr.Get("btn_Close");
        activityPickOn = activityMgr.Get("PIck_On_1");
        activityPickOff = activityMgr.Get("Tx_Pick_Off_2");
        noticePickOn = activityMgr.Get("PIck_On_2");
        noticePickOff = activityMgr.Get("Tx_Pick_Off_1");

        commonParent = activityMgr.Get("VContent");
        panelParent = activityMgr.Get("Panel_Activity");


        //给各个节点添加事件
        btnClose.AddOnClick(OnBtnClose, null,BtnAnimType.ColorBlack);
        // The click argument is the module to switch to; OnBtnSwitch casts it back to
        // ActModuleType.
        activityMgr.Get("Tx_Pick_Off_2").AddOnClick(OnBtnSwitch, ActModuleType.Activity, BtnAnimType.ColorBlack);
        activityMgr.Get("Tx_Pick_Off_1").AddOnClick(OnBtnSwitch, ActModuleType.Notice, BtnAnimType.ColorBlack);
        


        ShowActivityPanelArg showArg = createUIMsg.showArg as ShowActivityPanelArg;
        if (showArg != null)
        {
            SwitchModule(showArg.moduleType);
            isNeedGuide = showArg.isNeedGuide;
            isCloseWhenReceive = showArg.isCloseWhenReceive;
        }

    }


    public override void OnShow()
    {
        base.OnShow();
        OnShowCall?.Invoke();
    }

    /// <summary>
    /// One built activity. Destroy removes its tab and panel at once. The handler component sits on
    /// the panel object, so it goes with the panel.
    /// </summary>
    private class AcData
    {
        public int activityId;
        public int tabId;
        public LGuiRootMgr activityPanel;
        public LGuiRootMgr activityCommon;
        public UIHandlerBase activityHandler;

        public void Destroy()
        {
            GameObject.DestroyImmediate(activityCommon.gameObject);
            GameObject.DestroyImmediate(activityPanel.gameObject);
        }
    }

    /// <summary>
    /// currentTab is a position in the server list, matched against AcData.tabId. taskStatus
    /// records why it was chosen: 1 for a claimable task, 0 for an unfinished one.
    /// </summary>
    private class CurrentTabStatus
    {
        public int currentTab;
        public int taskStatus;
    }

    /// <summary>
    /// Builds the panel and tab for one activity; index is the activity's position in the server
    /// list. Each supported type has its own prefab and handler component, and all are given the
    /// same init data. Any other type returns at default before anything is created, so it gets no
    /// tab and no acDic entry.
    /// </summary>
    private void CreateCommonActivity(ActivityData data,int index)
    {
        LGuiRootMgr createdAcPanel = null;
        UIActivityHandler activityHandler = null;

        switch ((ActivityType)data.activityType)
        {
            //累积签到-活动类型0
            case ActivityType.Encourage:
                createdAcPanel = LGuiGlobal.Mgr.CreateModule(panelParent, "M_Activity_Encourage", 0, SortingLayerName);
                activityHandler = createdAcPanel.gameObject.AddComponent<UIActivityEncourageHandler>();
                activityHandler.InitHandler(createdAcPanel,this,new UIActivityHandler.ActivityHandlerInitData()
                {
                    data = data,
                    nameSufix = "",
                    index = index,
                    _isCloseWhenReceive = isCloseWhenReceive,
                    activitySubTasks = data.subTask.Select(x => x.kindIdData).ToList()
                });
                break;
            //修补签到-活动类型1
            case ActivityType.Redress:
                createdAcPanel = LGuiGlobal.Mgr.CreateModule(panelParent, "M_Activity_Redress", 0, SortingLayerName);
                activityHandler = createdAcPanel.gameObject.AddComponent<UIActivityRedressHandler>();
                activityHandler.InitHandler(createdAcPanel,this,new UIActivityHandler.ActivityHandlerInitData()
                {
                    data = data,
                    nameSufix = "",
                    index = index,
                    _isCloseWhenReceive = isCloseWhenReceive,
                    activitySubTasks = data.subTask.Select(x => x.kindIdData).ToList()
                });
                break;
            //达标领取-活动类型2
            case ActivityType.Target:
                createdAcPanel = LGuiGlobal.Mgr.CreateModule(panelParent, "M_Activity_Target", 0, SortingLayerName);
                activityHandler = createdAcPanel.gameObject.AddComponent<UICommonActivityTargetHandler>();
                activityHandler.InitHandler(createdAcPanel,this,new UIActivityHandler.ActivityHandlerInitData()
                {
                    data = data,
                    nameSufix = "",
                    index = index,
                    _isCloseWhenReceive = isCloseWhenReceive,
                    activitySubTasks = data.subTask.Select(x => x.kindIdData).ToList()
                });
                break;
            case ActivityType.ShuiPian:
                createdAcPanel = LGuiGlobal.Mgr.CreateModule(panelParent, "M_Activity_Shuipian", 0, SortingLayerName);
                activityHandler = createdAcPanel.gameObject.AddComponent<UIActivityShuiPianHandler>();
                activityHandler.InitHandler(createdAcPanel, this, new UIActivityHandler.ActivityHandlerInitData()
                {
                    data = data,
                    nameSufix = "",
                    index = index,
                    _isCloseWhenReceive = isCloseWhenReceive,
                    activitySubTasks = data.subTask.Select(x => x.kindIdData).ToList()
                });
                break;
            default: return;
        }

        // Centres the new panel in panelParent.
        createdAcPanel.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        // The entry must exist before the common tab is built, because the tab's fields below are
        // set through it.
        acDic[data.activityId] = new AcData
        {
            activityPanel = createdAcPanel,
            activityHandler = activityHandler,
            activityId = data.activityId
        };

        var createdCommon = LGuiGlobal.Mgr.CreateModule(commonParent, "Activity_Common", 0, SortingLayerName);
        // The name holds the index at creation time. RefreshCommonActivityPanels uses this name as
        // the red point node key, and the name does not change when tabId changes later.
        createdCommon.gameObject.name = "Activity_Common_" + index;

        var lableCommon1 = createdCommon.Get("LableCommon1");
        var lableCommon2 = createdCommon.Get("LableCommon2");
        // New takes precedence over hot. With isNew true only label 2 shows; label 1 shows only
        // when the activity is hot and not new.
        lableCommon1.gameObject.SetActive(data.isHot && !data.isNew);
        lableCommon2.gameObject.SetActive(data.isNew);

        var lableOn1 = createdCommon.Get("LableOn1");
        var lableOn2 = createdCommon.Get("LableOn2");
        lableOn1.gameObject.SetActive(data.isHot && !data.isNew);
        lableOn2.gameObject.SetActive(data.isNew);

        var pitchOn = createdCommon.Get("btn_PitchOn");
        // The selected-state button has no click action and stays hidden until SelectCommon picks
        // this tab.
        pitchOn.AddOnClick(null);
        pitchOn.gameObject.SetActive(false);
        (createdCommon.Get("Tx_PitchOn") as LGuiText).Text = data.activityName;

        var common = createdCommon.Get("btn_Common");
        // The click argument is the activity id; the tab's current tabId is read at the click.
        var arg = new CommonArg(data.activityId, 0);
        common.AddOnClick(OnBtnCommon, arg);

        (createdCommon.Get("Tx_Activity") as LGuiText).Text = data.activityName;

        // This field keeps only the Content node of the last tab created. The red point loop reads
        // each tab's Content node again from the tab itself.
        Content = createdCommon.Get("Content");

        acDic[data.activityId].activityCommon = createdCommon;
        // tabId is the activity's position in the server list, the index SelectCommon is given.
        acDic[data.activityId].tabId = index;
        activityHandler.RefreshHandler(new UIActivityHandler.ActivityHandlerData()
        {
            data = data,
            activitySubTasks = data.subTask.Select(x => x.kindIdData).ToList()
        });
        // The mediator attaches the reward-claim callback here.
        OnHandlerCreate?.Invoke(activityHandler);
    }

    public void ShowPpanel(ActModuleType type, int index)
    {
        UIManager.ShowUI(Name);
    }

    /// <summary>
    /// Builds a hidden panel and a hidden tab for each configured notice of type 1 or 2. Other
    /// types hit continue before anything is appended, so the three parallel lists stay aligned.
    /// The tabs stay hidden until SwitchModule shows the Notice module.
    /// </summary>
    public void CreateNotice()
    {
        foreach (var item in GameConstDataMgr.noticeConfig)
        {
            var data = item.Value;
            LGuiRootMgr createdNoticePanel = null;
            switch (data.noticeType)
            {
                case 1:
                    createdNoticePanel = LGuiGlobal.Mgr.CreateModule(panelParent, "M_Activity_Notice_01", 0, SortingLayerName);
                    createdNoticePanel.gameObject.AddComponent<UINoticeHnadler>().InitPanel(data, createdNoticePanel);
                    break;
                case 2:
                    createdNoticePanel = LGuiGlobal.Mgr.CreateModule(panelParent, "M_Activity_Notice_02", 0, SortingLayerName);
                    createdNoticePanel.gameObject.AddComponent<UINoticeHnadler>().InitPanel(data, createdNoticePanel);
                    break;
                default: continue;
            }
            createdNoticePanel.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            createdNoticePanel.gameObject.SetActive(false);
            noticePanels.Add(createdNoticePanel);
            noticeIds.Add(data.noticeId);

            var createdCommon = LGuiGlobal.Mgr.CreateModule(commonParent, "Activity_Common", 0, SortingLayerName);

            var lableCommon1 = createdCommon.Get("LableCommon1");
            var lableCommon2 = createdCommon.Get("LableCommon2");
            lableCommon1.gameObject.SetActive(data.isHot && !data.isNew);
            lableCommon2.gameObject.SetActive(data.isNew);

            var lableOn1 = createdCommon.Get("LableOn1");
            var lableOn2 = createdCommon.Get("LableOn2");
            lableOn1.gameObject.SetActive(data.isHot && !data.isNew);
            lableOn2.gameObject.SetActive(data.isNew);

            var pitchOn = createdCommon.Get("btn_PitchOn");
            pitchOn.AddOnClick(null);
            (createdCommon.Get("Tx_PitchOn") as LGuiText).Text = data.noticeName;

            var common = createdCommon.Get("btn_Common");
            // The count is read before the Add, so it equals this notice's position in all three
            // lists. For example, the third notice accepted gets 2.
            var arg = new CommonArg(noticeCommons.Count, 1);
            common.AddOnClick(OnBtnCommon, arg);

            (createdCommon.Get("Tx_Activity") as LGuiText).Text = data.noticeName;
            createdCommon.gameObject.SetActive(false);
            noticeCommons.Add(createdCommon);
        }
    }

    /// <summary>
    /// openIndex means different things per module. For Activity it is a server-list position
    /// (tabId); for Notice it is a position in noticeCommons. Any module other than Activity is
    /// treated as Notice.
    /// </summary>
    public void SwitchModule(ActModuleType moduleType, int openIndex = 0)
    {
        openTargetModule = moduleType;

        bool isActivity = false;
        if (moduleType == ActModuleType.Activity)
        {
            isActivity = true;
        }

        activityPickOn.gameObject.SetActive(isActivity);
        activityPickOff.gameObject.SetActive(!isActivity);
        noticePickOn.gameObject.SetActive(!isActivity);
        noticePickOff.gameObject.SetActive(isActivity);

        // Hides the other module's tabs and panels. Visibility of the active module's panels is
        // left to SelectCommon.
        foreach (var key in acDic.Keys)
        {
            acDic[key].activityCommon.gameObject.SetActive(isActivity);
            if (isActivity == false)
                acDic[key].activityPanel.gameObject.SetActive(false);
        }

        for (int i = 0; i < noticeCommons.Count; i++)
        {
            noticeCommons[i].gameObject.SetActive(!isActivity);
            if (isActivity)
                noticePanels[i].gameObject.SetActive(false);
        }

        if (isActivity)
        {
            SelectCommon(openIndex, 0);
        }
        else
        {
            SelectCommon(openIndex, 1);
        }
    }

    /// <summary>
    /// An activity tab carries its activity id, which is turned into its current tabId. A click
    /// therefore goes through the same tabId-to-position mapping as SwitchModule, even after the
    /// server list has reordered.
    /// </summary>
    private void OnBtnCommon(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        CommonArg arg = (CommonArg)Arguments;
        SelectCommon(arg.type == 0 ? acDic[arg.index].tabId : arg.index, arg.type);
    }


    /// <summary>
    /// Type 0 means activities and type 1 means notices. Exactly the tab at the matching position
    /// shows its selected button and its panel; every other tab shows its normal button and hides
    /// its panel.
    /// </summary>
    private void SelectCommon(int index, int type)
    {
        List<LGuiRootMgr> allCommon = null;
        List<LGuiRootMgr> allPanel = null;
        if (type == 0)
        {
            // For activities the tab and panel lists are rebuilt from acDic in its enumeration
            // order, so the server list index is turned into the position of the tab holding it.
            allCommon = acDic.Values.Select(x => x.activityCommon).ToList();
            allPanel = acDic.Values.Select(x => x.activityPanel).ToList();
            // Example: the values enumerate as A(tabId 2), B(tabId 0), C(tabId 1) and index is 1.
            // FindIndex returns 2, so C is selected. If no tab has that tabId, the result is -1
            // and nothing is selected.
            index = acDic.Values.ToList().FindIndex(x => x.tabId == index);
        }
        else if (type == 1)
        {
            allCommon = noticeCommons;
            allPanel = noticePanels;
        }

        for (int i = 0; i < allCommon.Count; i++)
        {
            if (i == index)
            {
                allCommon[i].Get("btn_PitchOn").gameObject.SetActive(true);
                allCommon[i].Get("btn_Common").gameObject.SetActive(false);
                allPanel[i].gameObject.SetActive(true);
            }
            else
            {
                allCommon[i].Get("btn_PitchOn").gameObject.SetActive(false);
                allCommon[i].Get("btn_Common").gameObject.SetActive(true);
                allPanel[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Replaces the subTask of the stored entry with the one that arrived, so the stored list stays
    /// current for later refreshes. The handler is then refreshed from that stored entry.
    /// </summary>
    public void UpdateCommonActivity(ActivityData activityData)
    {
        if (activityDatas == null)
            return;
        var subTask = activityData.subTask;
        var data = activityDatas.Find(x => x.activityId == activityData.activityId);
         data.subTask = subTask;

        // 隐藏奢华红包的特殊处理 发送模式：有可领取的就自动打开
        var isActivityCakeTask = activityData.activityType == (int)ActivityType.ShuiPian;
        if (isActivityCakeTask)
        {
            var readyGetIndex = subTask.Exists(x => x.taskCompleteDetail.status == 1);
            if (readyGetIndex)
            {
                // A ShuiPian activity with a claimable task becomes the selected tab in two cases:
                // it sits at or before the current tab, or the current tab was not chosen for a
                // claimable task. Example: currentTab 3 with taskStatus 1 and tabId 1 moves to 1.
                // currentTab 0 with taskStatus 1 and tabId 2 stays at 0. taskStatus itself is not
                // changed here.
                var index = acDic[activityData.activityId].tabId;
                if (currentTabStatus.currentTab >= index)
                {
                    currentTabStatus.currentTab = index;
                    SwitchModule(openTargetModule,currentTabStatus.currentTab);
                }else if (currentTabStatus.taskStatus!=1)
                {
                    currentTabStatus.currentTab = index;
                    SwitchModule(openTargetModule, currentTabStatus.currentTab);
                }
            }
        }

        // Passes the current default tab along with the updated data. This refresh sends no
        // activitySubTasks, unlike the one at creation.
        acDic[activityData.activityId].activityHandler.RefreshHandler(new UIActivityHandler.ActivityHandlerData
        {
            data = data,
            switchTab = currentTabStatus.currentTab
        });
    }

    /// <summary>
    /// Tabs and handlers are rebuilt in a fixed order: default tab, then create or refresh, then
    /// red points, then removal, then reselection. Because tabIds are updated in the loop, the tab
    /// that SwitchModule selects is matched against the new positions.
    /// </summary>
    public void RefreshCommonActivityPanels(List<ActivityData> acData)
    {
        activityDatas = acData;

        // 找出需要默认定位的活动序号
        if (isNeedGuide)
        {
            // Default tab is the first activity with a claimable task (status 1); otherwise the
            // first with an unfinished task (status 0); otherwise currentTab keeps its value. The
            // chosen value is a position in the server list, as the tabs' tabId.
            int openIndexDefault = activityDatas.FindIndex(x =>  //找到可领的
            {
                return x.subTask.Exists(task => task.taskCompleteDetail.status == 1);
            });
            if (openIndexDefault != -1)
            {
                currentTabStatus.currentTab = openIndexDefault;
                currentTabStatus.taskStatus = 1;
            }
            else
            {
                 openIndexDefault = activityDatas.FindIndex(x =>// 没有可领的话找未达成的，打开第一个未达成的
                 {
                        return x.subTask.Exists(task => task.taskCompleteDetail.status == 0);
                 });
                 if (openIndexDefault != -1)
                    {
                        currentTabStatus.currentTab = openIndexDefault;
                        currentTabStatus.taskStatus = 0;
                    }
            }
        }


        for (int i = 0; i < activityDatas.Count; i++)
        {
            // Activities already built are only refreshed and take their new position in the server
            // list. New ones are created with that position as the index.
            bool isCreated = acDic.ContainsKey(activityDatas[i].activityId);
            if (isCreated)
            {
                acDic[activityDatas[i].activityId].tabId = i;
                acDic[activityDatas[i].activityId].activityHandler.RefreshHandler(new UIActivityHandler.ActivityHandlerData()
                {
                    data = activityDatas[i],
                    switchTab = currentTabStatus.currentTab
                });
            }
            else
                CreateCommonActivity(activityDatas[i],i);
        }

        // Registers every tab in acDic with the red point manager, using the tab's object name as
        // the node key and its Content node as the place to draw.
        foreach (var item in acDic)
        {
            var tabPanel = item.Value.activityCommon;
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointActivitySystem", tabPanel.gameObject.name, tabPanel.Get("Content"), RedPointType.kelingIcon);
        }

        // Ids present both locally and in the new server list. Every other local entry belongs to
        // an activity the server no longer sends.
        var exists = acDic.Join(activityDatas, localData => localData.Key, serverData => serverData.activityId, (localData, serverData) => localData.Key).ToList(); ;
        // The keys are copied to a list first, so removing entries inside the loop does not change
        // the collection being enumerated.
        foreach (var key in acDic.Keys.ToList().Select(x=>x).Except(exists))
        {
            if (acDic.ContainsKey(key))
            {
                acDic[key].Destroy();
                acDic.Remove(key);
            }
        }
        // Reselects with the module in use and the default tab computed above.
        SwitchModule(openTargetModule,currentTabStatus.currentTab);
    }

    public override int TypeZ()
    {
        return 9000;
    }

    /// <summary>
    /// Hides both popup names on top of the base hide.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();

        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        MonoSingleton<PopupManager>.Instance.HidePanelCall(NoticePnaelName);

    }

    public override void Show()
    {
        base.Show();
        // Plays the pop-up tween set in OnCreate.
        Activity_Group.PlayTween();
        //动画播放后开启按钮
        EventStop.gameObject.SetActive(true);
        StopEvent();
    }

    /// <summary>
    /// The callback runs first, so the mediator destroys the UI before PopupManager closes both
    /// names.
    /// </summary>
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCallBack?.Invoke();
        MonoSingleton<PopupManager>.Instance.ClosePanelCall(Name);
        MonoSingleton<PopupManager>.Instance.ClosePanelCall(NoticePnaelName);
    }

    public void OnBtnSwitch(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ActModuleType type = (ActModuleType)Arguments;
        SwitchModule(type);
    }

    public override void BeforeDispose()
    {
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        MonoSingleton<UIHandManager>.Instance.HandReset();
        base.BeforeDispose();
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

    /// <summary>
    /// The panel itself is passed as the view component. The mediator's constructor reads it at
    /// once to subscribe to the panel's callbacks, so it must be this panel.
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UIActivityPanelMediator(UIActivityPanelMediatorName, this));
    }
}

/// <summary>
/// 活动整体界面的中介者
/// </summary>
public class UIActivityPanelMediator : Mediator
{
    /// <summary>
    /// 游戏数据的代理
    /// </summary>
    private GameDataProxy gameDataProxy;
    /// <summary>
    /// 任务的代理
    /// </summary>
    private TaskProxy taskProxy;

    /// <summary>
    /// Notification names the mediator handles; both appear in ListNotificationInterests.
    /// </summary>
    public class ActivityNotification
    {
        public const string CreateActivityUIAfterRedPoint = "CreateActivityUIAfterRedPoint";

        public const string ActivityTaskChange = "ActivityTaskChange";
    }

    /// <summary>
    /// The callbacks registered here read gameDataProxy and taskProxy only when they run. Those
    /// fields are set later, in OnRegister.
    /// </summary>
    public UIActivityPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        GetUIActivityPanel.OnBtnCloseCallBack += ()=>UIManager.DestroyUI(UIActivityPanel.Name);
        GetUIActivityPanel.OnHandlerCreate += UIHandlerBase =>
        {
            // One callback is attached to each activity handler and receives the task to claim and
            // that handler's close-after-claim flag.
            UIHandlerBase.OnBtnGetRewardClickCall = (taskCompleteDetail,isCloseWhenReceive) =>
            {
                // 有次数并且没点击过才会出翻倍界面，翻倍界面会出领取界面，点击领取会走领取逻辑
                VideoRemainCount adTime = gameDataProxy.GetData.videoRemainCount;
                var reward = taskProxy.GetTaskReward(taskCompleteDetail.kindId);
                // The doubling popup shows only when three conditions hold: doubles remain, the
                // saved popup count is below 1, and no order was bought today. In every other case
                // the reward is claimed at once without doubling.
                if ( adTime.doubleRemain > 0 && gameDataProxy.GetData.CliPopActivityAdTime < 1 && !gameDataProxy.GetData.isBuyOrderToday)
                {
                    // Pre-increment stores the new count. Example: 0 is saved as 1, so the next
                    // claim skips the popup while that count stays at 1.
                    gameDataProxy.SaveClientPopActivityAdTime(++gameDataProxy.GetData.CliPopActivityAdTime);
                    ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel",
                        new PrizeTipsData()
                        {
                            prizeTipsType = PrizeTipsType.AdBtnNeedClick,
                            showRewardData = reward,
                            normalCallBack = () =>
                            {
                                // A normal claim from the popup uses isDouble 0 and keeps the
                                // handler's close flag.
                                var arg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 0, isCloseWhenReceive);
                                BtnGetReward(arg);
                            },
                            doubleCallBack = () =>
                            {
                                MonoSingleton<TalnotiaSDK>.Instance.BIReport("23007", null);
                                // A doubled claim uses isDouble 1 and always closes the window.
                                // BtnGetReward runs as the ad's callback with this argument.
                                var arg = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 1, true);
                                MonoSingleton<AdboxManager>.Instance.OpenRewardAd(UIActivityPanel.Name, BtnGetReward, arg);   
                            }
                        },UIManager.UIOpenAction.DestorySameLayer,false);
                    
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport("23006", null);

                    return;
                }

                var arg1 = new DoubleTaskRewardArg(taskCompleteDetail.taskId, taskCompleteDetail.kindId, 0, isCloseWhenReceive);
                BtnGetReward(arg1);
            };
        };

        // Sends two queries each time the panel is shown, through the "happyBag" and
        // "HallActivityCliCmd" notifications.
        GetUIActivityPanel.OnShowCall += () =>
        {
            TaskGetRewardData getRewardData = new TaskGetRewardData();
            getRewardData.action = "task_check";
            SendNotification("happyBag", getRewardData);

            HallActivityRequestArg arg = new HallActivityRequestArg();
            arg.action = "query_piece";
            SendNotification("HallActivityCliCmd", arg);


        };
    }

    /// <summary>
    /// Builds a "getreward" request from a DoubleTaskRewardArg and sends it through the "happyBag"
    /// notification. Doubled claims send an extra report.
    /// </summary>
    private void BtnGetReward(object arg)
    {
        var arg1 = arg as DoubleTaskRewardArg;
        TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
        taskGetRewardData.taskId = arg1.taskId;
        taskGetRewardData.kindId = arg1.kindId;
        taskGetRewardData.action = "getreward";
        taskGetRewardData.isDouble = arg1.isDouble;
        
        if (arg1.isDouble == 1)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport("23008", null);
        }
            
        ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
        // Closing destroys the UI and closes both popup names, the same as the close button does.
        if (arg1.isCloseWhenReceive)
        {
            UIManager.DestroyUI(UIActivityPanel.Name);
            MonoSingleton<PopupManager>.Instance.ClosePanelCall(UIActivityPanel.Name);
            MonoSingleton<PopupManager>.Instance.ClosePanelCall(UIActivityPanel.NoticePnaelName);
        }
    }

    /// <summary>
    /// 得到活动界面的脚本引用
    /// </summary>
    protected UIActivityPanel GetUIActivityPanel
    {
        get
        {
            // Null when the view component is not a UIActivityPanel.
            return ViewComponent as UIActivityPanel;
        }
    }

    /// <summary>
    /// A full activity list rebuilds the tabs; a single activity updates one tab; a module value
    /// switches the displayed module.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ActivityNotification.CreateActivityUIAfterRedPoint:
                //根据服务器传来的活动数据刷新活动界面
                GetUIActivityPanel.RefreshCommonActivityPanels(notification.Body as List<ActivityData>);
                break;
            case ActivityNotification.ActivityTaskChange:
                GetUIActivityPanel.UpdateCommonActivity(notification.Body as ActivityData);
                break;
            case "ShowActivityPanel":
                GetUIActivityPanel.SwitchModule((ActModuleType)notification.Body);
                break;
        }
    }

    /// <summary>
    /// Lists exactly the three names that HandleNotification matches.
    /// </summary>
    public override string[] ListNotificationInterests()
    {
        List<string> noticeLists = new List<string>();
        noticeLists.Add(ActivityNotification.ActivityTaskChange);
        noticeLists.Add(ActivityNotification.CreateActivityUIAfterRedPoint);
        noticeLists.Add("ShowActivityPanel");

        return noticeLists.ToArray();
    }

    /// <summary>
    /// Notice tabs are built here, once per registration. A missing proxy logs an error and returns
    /// early, so no notice tabs are built in that case.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();

        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            Debug.LogError(GameDataProxy.NAME + "is null");
            return;
        }
        taskProxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
        if (taskProxy == null)
        {
            Debug.LogError(TaskProxy.NAME + "is null");
            return;
        }
        GetUIActivityPanel.CreateNotice();
    }

    //判断当前的时间是否在某一个活动的时间范围内
    private bool CheckTime(string startTime, string endTime)
    {
        //获取当前的时间
        int currentTime =(int) this.gameDataProxy.CurSvrTime();
        //把Unix时间戳转换成标准时间
        // 定义起始时间（1970年1月1日，转为本地时间）
        DateTime unixEpoch = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

        // 将起始时间加上总秒数，以获取当前时间
        DateTime currentTimeToUTCTime = unixEpoch.AddSeconds(currentTime);

        // The server time in seconds is added to the epoch converted to local time, so the time
        // compared is local. Start and end strings are parsed with a "yyyy.MM.dd" short date
        // pattern.
        DateTimeFormatInfo format = new DateTimeFormatInfo();
        //创建时间的格式
        format.ShortDatePattern = "yyyy.MM.dd";
        DateTime StartTime = Convert.ToDateTime(startTime, format);
        //结束日期当天也包含在内，所以需要将结束时间加1天
        DateTime EndTime = Convert.ToDateTime(endTime, format).AddDays(1);

        // Both spans are measured from the current time. The result is true only when the time is
        // strictly after midnight of the start day and strictly before midnight after the end day.
        // A time exactly at the start is therefore outside the range.
        TimeSpan startTimeSpan = currentTimeToUTCTime.Subtract(StartTime);
        TimeSpan endTimeSpan = currentTimeToUTCTime.Subtract(EndTime);
        //开始时间和结束时间相差的秒数
        if (startTimeSpan.TotalSeconds > 0 && endTimeSpan.TotalSeconds < 0)
        {
            return true;
        }
        return false;
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
