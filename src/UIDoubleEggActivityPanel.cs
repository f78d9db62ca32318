/*
 * Builds a holiday activity window with a tab strip and three content panels (sign-in, cumulative
 * match and gift store), each driven by a handler component added at creation. OnCreate loads the
 * root module, then InitTabParent adds each panel and its tab in a fixed order, so index i in
 * activityPanels and activityCommons always names the same pair. Data arrives later through
 * CreateActivityPanels, RefreshPanels and RefreshActGifts, which pass it to the handlers and hide
 * the tabs of activities without data. ShowPanel then opens the UI and selects the first tab still
 * visible.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LGui;
using System.Linq;


public class UIDoubleEggActivityPanel : BaseUI
{
    /// <summary>
    /// 更改中介者的命名 需注意中介者的定义 (建议将所有用到的常量整理至common中相应的类中)
    /// </summary>
    public const string UIDoubleEggActivityMediatorName = "UIDoubleEggActivityMediatorName";
    public const string Name = "UIDoubleEggActivityPanel";

    LGuiRootMgr activityMgr;
    LGuiBase btnClose;
    LGuiBase commonParent;
    LGuiBase Activity_Group;

    /// <summary>
    /// Invoked on every OnShow, including a re-show after the window was hidden, after the base
    /// show logic has run; when it is null nothing is called.
    /// </summary>
    public Action OnShowCall;

    /// <summary>
    /// Holds one tab module per panel, in the same order as activityPanels; SelectCommon and
    /// ShowFirstActiveTab index both lists with the same i.
    /// </summary>
    private List<LGuiRootMgr> activityCommons = new List<LGuiRootMgr>();
    private List<LGuiText> activityTabTexts = new List<LGuiText>();
    private List<UIDoubleEggActHandler> activityHandlers = new List<UIDoubleEggActHandler>();
    private List<int> activityIds = new List<int>();
    private List<LGuiBase> activityPanels = new List<LGuiBase>();

    UIDoubleEggSignInHandler m_signInHandler;
    UIAddUpMatchHandler m_addUpHandler;
    UIDoubleEggGiftsHandler m_giftHandler;
    /// <summary>
    /// 创建UI时执行 (优先级最高)
    /// </summary>
    /// <param name="createUIMsg"></param>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Created first because every later lookup in OnCreate, and in the handlers set up by
        // InitTabParent, reads its controls from activityMgr.
        activityMgr = LGuiGlobal.Mgr.CreateModule(Root, "Shengdan", 0, SortingLayerName);
        Activity_Group = activityMgr.Get("di_Shengdan").SetTweenType(TweenType.PopUp);
        btnClose = activityMgr.Get("btn_close");

        //加载地板特效
        LoadFx("Avatar/Effects/Fx_Christmas", Activity_Group.transform, true, 801, default(Vector3));
        // VContent is the parent that new tab modules are created under, so it must be set before
        // InitTabParent calls CreateActTab.
        commonParent = activityMgr.Get("VContent");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        InitTabParent();
    }


    /// <summary>
    /// 创建TAB页签
    /// </summary>
    private void InitTabParent()
    {
        // The order below fixes the tab indices: the sign-in panel is 0, the cumulative-match
        // panel is 1 and the gift panel is 2. CreateActivityPanels addresses tabs 0 and 1 directly
        // by these positions.
        var timeTask = activityMgr.Get("Tiantian");
        activityPanels.Add(timeTask);
        // Left blank here; CreateActivityPanels later writes the activity name onto tabs 0 and 1,
        // while the gift tab keeps the fixed label given below.
        CreateActTab(timeTask,"");
        m_signInHandler = timeTask.gameObject.AddComponent<UIDoubleEggSignInHandler>();
        m_signInHandler.InitPanel(activityMgr);

        var addMatch = activityMgr.Get("Lingjiang");
        activityPanels.Add(addMatch);
        CreateActTab(addMatch,"");
        m_addUpHandler = addMatch.gameObject.AddComponent<UIAddUpMatchHandler>();
        m_addUpHandler.InitPanel(activityMgr);

        var giftPanel = activityMgr.Get("Libao");
        activityPanels.Add(giftPanel);
        CreateActTab(giftPanel, "超值礼包");
        m_giftHandler = giftPanel.gameObject.AddComponent<UIDoubleEggGiftsHandler>();
        // The gift handler is set up through InitComponent and receives its data only through
        // RefreshActGifts.
        m_giftHandler.InitComponent(activityMgr);
    }

    /// <summary>
    /// 显示UI (在创建UI后，存在状态变化如UI被隐藏再显示)
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        OnShowCall?.Invoke();
    }

    /// <summary>
    /// 创建页签
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="tagText"></param>
    public void CreateActTab(LGuiBase panel,string tagText = "")
    {
        if(panel!=null)
        {
            var tab = LGuiGlobal.Mgr.CreateModule(commonParent, "SD_btn_Common", 0, SortingLayerName);
            // The index is the tab count before this tab is added, so tabs are numbered 0, 1, 2 in
            // creation order and match the positions in activityPanels.
            CommonTagArg tagArg = new CommonTagArg(activityCommons.Count);
            var btnPitchOn = tab.Get("btn_PitchOn");

            btnPitchOn.AddOnClick(OnBtnCommon, tagArg, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            // Every tab starts in the unselected look; the selected look is applied later by
            // SelectCommon or ShowFirstActiveTab.
            btnPitchOn.gameObject.SetActive(false);//添加新页签的时候设为打开状态可这边一开始设为关闭(和原来结构不一样)
            var station_PitchOn = tab.Get("Tx_PitchOn") as LGuiText;
            station_PitchOn.Text = tagText;

            var btnCommon = tab.Get("btn_Common");
            // Both buttons carry the same argument object, so a click on either one selects this
            // tab.
            btnCommon.AddOnClick(OnBtnCommon, tagArg, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

            var station_1 = tab.Get("Tx_1") as LGuiText;
            station_1.Text = tagText;

            activityCommons.Add(tab);
        }
    }

    private void OnBtnCommon(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        CommonTagArg tagArg = (CommonTagArg)Arguments;
        SelectCommon(tagArg.index);
    }

    /// <summary>
    /// Shows the selected-state button and the panel for index, and shows the normal button and
    /// hides the panel for every other tab. An index outside the range leaves all tabs unselected
    /// and all panels hidden.
    /// </summary>
    private void SelectCommon(int index)
    {
        var commons = activityCommons;
        var panels = activityPanels;
        for (int i = 0; i < commons.Count; i++)
        {
            if (i == index)
            {
                commons[i].Get("btn_PitchOn").gameObject.SetActive(true);
                commons[i].Get("btn_Common").gameObject.SetActive(false);

                panels[i].gameObject.SetActive(true);
            }
            else
            {
                commons[i].Get("btn_PitchOn").gameObject.SetActive(false);
                commons[i].Get("btn_Common").gameObject.SetActive(true);

                panels[i].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Picks the first tab whose own GameObject is active, falling back to 0 when none is.
    /// CreateActivityPanels deactivates tabs that have no data, so with tab 0 hidden and tab 1
    /// active, tab 1 and its panel are selected. The second loop applies the same toggling as
    /// SelectCommon.
    /// </summary>
    private void ShowFirstActiveTab()
    {
        var commons = activityCommons;
        var panels = activityPanels;
        var index = 0;
        for (int i = 0; i < commons.Count; i++)
        {
            if(commons[i].gameObject.activeSelf)
            {
                index = i;
                break;
            }
        }
        for (int i = 0; i < commons.Count; i++)
        {
            if (i == index)
            {
                commons[i].Get("btn_PitchOn").gameObject.SetActive(true);
                commons[i].Get("btn_Common").gameObject.SetActive(false);

                panels[i].gameObject.SetActive(true);
            }
            else
            {
                commons[i].Get("btn_PitchOn").gameObject.SetActive(false);
                commons[i].Get("btn_Common").gameObject.SetActive(true);

                panels[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// For each incoming detail, replaces every subtask in either handler whose detail has the same
    /// kindId, then refreshes a handler only if at least one of its subtasks was replaced. Details
    /// that match neither handler are ignored, and a handler without activityData is skipped.
    /// </summary>
    public void RefreshPanels(List<TaskCompleteDetail> taskCompleteDetails)
    {
        bool addMachRefresh = false;
        bool signInRefresh = false;
        for (int i = 0; i < taskCompleteDetails.Count; i++)
        {
            var taskCompleteDetail = taskCompleteDetails[i];
            if(m_addUpHandler!=null&& m_addUpHandler.activityData!=null)
            {
                for (int j = 0; j < m_addUpHandler.activityData.subTask.Count; j++)
                {
                    if(m_addUpHandler.activityData.subTask[j].taskCompleteDetail.kindId == taskCompleteDetail.kindId)
                    {
                        m_addUpHandler.activityData.subTask[j].taskCompleteDetail = taskCompleteDetail;
                        addMachRefresh = true;
                    }
                }
            }
            if (m_signInHandler != null && m_signInHandler.activityData!=null)
            {
                for (int j = 0; j < m_signInHandler.activityData.subTask.Count; j++)
                {
                    if (m_signInHandler.activityData.subTask[j].taskCompleteDetail.kindId == taskCompleteDetail.kindId)
                    {
                        m_signInHandler.activityData.subTask[j].taskCompleteDetail = taskCompleteDetail;
                        signInRefresh = true;
                    }
                }
            }
        }
        if (m_signInHandler != null && m_signInHandler.activityData != null)
        {
            if(signInRefresh)
            {
                m_signInHandler.RefreshPanel(m_signInHandler.activityData);
            }
        }
        if (m_addUpHandler != null && m_addUpHandler.activityData != null)
        {
            if (addMachRefresh)
            {
                m_addUpHandler.RefreshPanel(m_addUpHandler.activityData);
            }
        }
    }
    /// <summary>
    /// Picks activities by activityType: type 4 feeds the cumulative-match handler and tab 1, type
    /// 3 feeds the sign-in handler and tab 0. If a type appears more than once, the last one wins;
    /// other types are ignored.
    /// </summary>
    public void CreateActivityPanels(List<ActivityData> datas)
    {
        ActivityData addMatchData = null;
        ActivityData signInData = null;
        for (int i = 0; i < datas.Count; i++)
        {
            if(datas[i].activityType == 4)
            {
                addMatchData = datas[i];
            }
            else if (datas[i].activityType == 3)
            {
                signInData = datas[i];
            }
        }
        if(m_signInHandler!=null)
        {
            if(signInData!=null)
            {
                m_signInHandler.RefreshPanel(signInData);
                if(signInData!=null&&activityCommons !=null && activityCommons.Count > 0)
                {
                    // The tab is re-activated here because ShowFirstActiveTab only treats active
                    // tabs as selectable.
                    activityCommons[0].gameObject.SetActive(true);
                    var s = activityCommons[0];
                    UpdateTabText(s, signInData.activityName);
                }
            }
            else
            {
                // Without sign-in data both the handler's panel and its tab are hidden, so
                // ShowFirstActiveTab passes over it.
                m_signInHandler.gameObject.SetActive(false);
                activityCommons[0].gameObject.SetActive(false);
            }
        }
        if (m_addUpHandler != null)
        {
            if (addMatchData != null)
            {
                m_addUpHandler.RefreshPanel(addMatchData);
                if (addMatchData != null && activityCommons != null && activityCommons.Count > 1)
                {
                    activityCommons[1].gameObject.SetActive(true);
                    var s1 = activityCommons[1];
                    UpdateTabText(s1, addMatchData.activityName);
                }
            }
            else
            {
                m_addUpHandler.gameObject.SetActive(false);
                activityCommons[1].gameObject.SetActive(false);
            }
        }
    }
    public void RefreshActGifts(List<StoreGiftData> datas)
    {
        if(m_giftHandler!=null)
        {
            m_giftHandler.RefreshData(datas);
        }
    }
    /// <summary>
    /// Writes the same text to the selected-state and normal-state labels, so the tab reads the
    /// same in either state.
    /// </summary>
    public void UpdateTabText(LGuiRootMgr mgr, string text)
    {
        if (mgr != null)
        {
            var textActive = mgr.Get("Tx_PitchOn") as LGuiText;
            var textNormal = mgr.Get("Tx_1") as LGuiText;
            textActive.Text = text;
            textNormal.Text = text;
        }
    }

    public override int TypeZ()
    {
        return 9000;
    }
    /// <summary>
    /// Plays the pop-up tween set on the group in OnCreate, then activates EventStop before calling
    /// StopEvent.
    /// </summary>
    public override void Show()
    {
        base.Show();
        Activity_Group.PlayTween();
        EventStop.gameObject.SetActive(true);
        StopEvent();
    }
    public void ShowPanel()
    {
        UIManager.ShowUI(Name);
        // Runs after ShowUI, so the selection follows the tab visibility left by the latest
        // CreateActivityPanels call.
        ShowFirstActiveTab();
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        UIManager.HideUI(Name);
        // After hiding, the popup manager is told by the same Name that this panel closed.
        MonoSingleton<PopupManager>.Instance.ClosePanelCall(Name);
    }

    #region 加载特效
    /// <summary>
    /// Loads the asset outside the pool. In the callback it instantiates a copy under parent with
    /// zero rotation, unit scale and the given local position, then sets its sort order from layer
    /// and this panel's sorting layer. A null asset only logs an error and nothing is created.
    /// </summary>
    private void LoadFx(string FxName, Transform parent, bool isPreLoad = false, int layer = 801, Vector3 localPosi = new Vector3())
    {
        FXManager.LoadFXNotFromPool(FxName, (name, obj) =>
        {
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }
            GameObject pfb = GameObject.Instantiate(obj as GameObject);
            pfb.transform.SetParent(parent);
            pfb.transform.localEulerAngles = new Vector3(0, 0, 0);
            pfb.transform.localPosition = localPosi;
            pfb.transform.localScale = new Vector3(1, 1, 1);
            Singleton<UIManager>.instance.SetFxOrder(pfb, layer, SortingLayerName);
        });
    }
    #endregion


    /// <summary>
    /// 首次创建数据赋值
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {

    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    protected override void InitPanel()
    {

    }

    /// <summary>
    /// 注册控件变量
    /// </summary>
    protected override void RegisterComponent()
    {

    }
    /// <summary>
    /// 注册中介者
    /// </summary>
    protected override void RegisterMediator()
    {
        // Registered under the name constant declared at the top of the class.
        AddMediator(new UIDoubleEggActivityMediator(UIDoubleEggActivityMediatorName, this));
    }
}
