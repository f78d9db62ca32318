/*
 * Builds the New Year activity popup: a strip of tab buttons, one per activity type, and a content
 * panel for each tab, each panel driven by a handler component added at runtime. OnCreate lays the
 * tabs out in a fixed order, so a tab's position, the index given to its handler and the argument
 * bound to its button all match. CreateActivity must run after OnCreate, because it feeds server
 * activity data to the handlers created there and picks the tab to open. Task updates come in
 * through RefreshTaskState. SwitchTab applies whichever tab is chosen, toggling button states and
 * panel visibility together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using LGui;

public class UINewYearActivityPanel : BaseUI
{
    public const string UINewYearActivityMediatorName = "UINewYearActivityMediatorName";

    public const string Name = "UINewYearActivityPanel";

    /// <summary>
    /// Root module of the popup; every named child looked up in this file and in the handlers is
    /// fetched from it.
    /// </summary>
    LGuiRootMgr activityMgr;

    LGuiBase box;

    LGuiBase btnClose;

    /// <summary>
    /// Parent that CreateItems fills with the tab button modules.
    /// </summary>
    LGuiBase VContent;

    public Action OnCloseCall;
    public Action OnShowCall;
    /// <summary>
    /// tabMgrs and panels are parallel lists: entry i of each belongs to the same tab, and
    /// SwitchTab relies on that.
    /// </summary>
    public List<LGuiRootMgr> tabMgrs = new List<LGuiRootMgr>();
    public List<LGuiBase> panels = new List<LGuiBase>();
    string activityTimeStr = "活动时间：2020年1月22日到2020年2月3日"; 
    UINewYearQiandaoHandler qiandaoHandler;
    UINewYearDailyTaskHandler dailyTaskHandler;
    public UINewYearInviteHandler inviteHandler;
    UINewYearGiftHandler giftHandler;
    public UINewYear2V2Handler happy2v2Handler;

    /// <summary>
    /// While true, CreateActivity opens a tab with pending work instead of staying on the first
    /// one.
    /// </summary>
    bool isNeedGuide = true;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        activityMgr = LGuiGlobal.Mgr.CreateModule(Root, "Yuanxiao", 0, SortingLayerName);
        box = activityMgr.Get("di_Yuanxiao").SetTweenType(TweenType.PopUp);
        btnClose = activityMgr.Get("btn_close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        VContent = activityMgr.Get("VContent_2");
        (activityMgr.Get("Tx_shijian") as LGuiText).Text = activityTimeStr;
        // This order fixes tab indices 0 to 4, and the tab indices assigned in CreateActivity (0,
        // 1, 2 and 4) assume it.
        List<ActType> typeList = new List<ActType>();
        typeList.Add(ActType.Qiandao);
        typeList.Add(ActType.DailyTask);
        typeList.Add(ActType.Invite);
        typeList.Add(ActType.GiftBag);
        typeList.Add(ActType.Happy2v2);
        CreateItems(typeList);
        // Shows the first tab until CreateActivity picks one from the data.
        SwitchTab(0);
    }

    public override void BeforeDispose()
    {
        // Clears the guiding hand that the daily task handler may have pointed at a button, so the
        // hand does not outlive the panel.
        MonoSingleton<UIHandManager>.Instance.HandReset();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        base.BeforeDispose();
    }
        public override void OnHide()
    {
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        base.OnHide();
    }

    public override void OnShow()
    {
        base.OnShow();
        OnShowCall?.Invoke();
        // Puts the daily task list back at its origin, undoing the offset that
        // UINewYearDailyTaskHandler.InitActiity adds to this same object to scroll to the guided
        // task.
        activityMgr.Get("VContent_1").GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

    }

    void CreateItems(List<ActType> typeList)
    {
        for (int i = 0; i < typeList.Count; i++)
        {
            ActType type = typeList[i];
            // Each tab module is renamed with its index, so the red point node registered for it
            // gets a distinct name.
            var tabMgr = LGuiGlobal.Mgr.CreateModule(VContent, "XN_btn_Common", 0, SortingLayerName);
            tabMgr.name = "XN_btn_Common_" + i;
            LGuiBase panel = null;
            switch (type)
            {
                case ActType.Qiandao:
                    {
                        SetTabText(tabMgr, "活动签到");
                        LGuiBase Qiandao = activityMgr.Get("Qiandao");
                        qiandaoHandler = Qiandao.gameObject.AddComponent<UINewYearQiandaoHandler> ();
                       
                        qiandaoHandler.InitPanel(activityMgr.Get("gift_parent"), SortingLayerName, i);
                        panel = Qiandao;
                        break;
                    }
                case ActType.DailyTask:
                    {
                        SetTabText(tabMgr, "每日任务");
                        LGuiBase Renwu = activityMgr.Get("Renwu");
                        dailyTaskHandler = Renwu.gameObject.AddComponent<UINewYearDailyTaskHandler>();
                        dailyTaskHandler.InitPanel(activityMgr, activityMgr.Get("VContent_1") , SortingLayerName, i);
                        panel = Renwu;
                        break;
                    }
                case ActType.Invite:
                    {
                        SetTabText(tabMgr, "邀请有礼");
                        LGuiBase Yaoqingyouli = activityMgr.Get("Yaoqingyouli");
                        inviteHandler= Yaoqingyouli.gameObject.AddComponent<UINewYearInviteHandler>();
                        inviteHandler.InitPanel(activityMgr, i);
                        panel = Yaoqingyouli;
                        break;
                    }
                case ActType.GiftBag:
                    {
                        SetTabText(tabMgr, "超值礼包");
                        LGuiBase Libao = activityMgr.Get("Libao");
                        giftHandler = Libao.gameObject.AddComponent<UINewYearGiftHandler>();
                        giftHandler.InitPanel(activityMgr, i);
                        panel = Libao;
                        break;
                    }
                case ActType.Happy2v2:
                {
                    SetTabText(tabMgr, "快乐2v2");
                    LGuiBase Xueliu2v2 = activityMgr.Get("Xueliu2v2");
                    happy2v2Handler=  Xueliu2v2.gameObject.AddComponent<UINewYear2V2Handler>();
                    happy2v2Handler.InitPanel(activityMgr, i);
                    panel = Xueliu2v2;
                    break;
                }
            }
            // tabMgrs.Count is read before this tab is added, so it equals i and becomes the index
            // that OnTabSwitch passes to SwitchTab.
            tabMgr.Get("btn_PitchOn").AddOnClick(OnTabSwitch, tabMgrs.Count, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            // The gift bag tab gets no red point node; the other four join the
            // RedPointYuanXiaoSystem tree.
            if (type != ActType.GiftBag)
            {
                Singleton<RedPointManager>.instance.SetNodeUI("RedPointYuanXiaoSystem", tabMgr.gameObject.name, tabMgr.Get("Content"), RedPointType.kelingIcon);
            }
            tabMgrs.Add(tabMgr);
            panels.Add(panel);
        }
    }

    void SetTabText(LGuiRootMgr tabMgr, string tabNameStr)
    {
        var tabName = tabMgr.Get("Tx_1") as LGuiText;
        var tabSeleceName = tabMgr.Get("Tx_PitchOn") as LGuiText;
        tabName.Text = tabNameStr;
        tabSeleceName.Text = tabNameStr;
    }

    public void Refresh()
    {

    }

    /// <summary>
    /// Forwards changed task details to the four task-based handlers; the gift handler does not
    /// receive them.
    /// </summary>
    public void RefreshTaskState(List<TaskCompleteDetail> changeDetails)
    {
         qiandaoHandler.RefreshTaskState(changeDetails);
        dailyTaskHandler.RefreshTaskState(changeDetails);
        inviteHandler.RefreshTaskState(changeDetails);
        happy2v2Handler.RefreshTaskState(changeDetails);
    }




    /// <summary>
    /// Maps activity types 5 to 8 to the sign-in, daily task, invite and 2v2 tabs, picks the tab to
    /// open and initialises each handler with its data. There is one TabData per type, so if a type
    /// appears twice the later entry's data wins, while the same object is listed twice. A type
    /// that is absent leaves that handler's data null.
    /// </summary>
    public void CreateActivity(List<ActivityData> activityData)
    {
        TabData tabData1 = new TabData();
        TabData tabData2 = new TabData();
        TabData tabData3 = new TabData();
        TabData tabData4 = new TabData();
        List<TabData> allTabData = new List<TabData>();
        List<TabData> dailyITabData = new List<TabData>();
        for (int i = 0; i < activityData.Count; i++)
        {
            if (activityData[i].activityType == 5)
            {
                tabData1.activityData = activityData[i];
                tabData1.tabIndex = 0;
                allTabData.Add(tabData1);
            }
            if (activityData[i].activityType == 6)
            {
                tabData2.activityData = activityData[i];
                tabData2.tabIndex = 1;
                allTabData.Add(tabData2);
                // Types 6, 7 and 8 also go into dailyITabData, the list scanned in the second
                // guide pass; type 5 appears only in the first list.
                dailyITabData.Add(tabData2);
            }
            if (activityData[i].activityType == 7)
            {
                tabData3.activityData = activityData[i];
                tabData3.tabIndex = 2;
                allTabData.Add(tabData3);
                dailyITabData.Add(tabData3);
            }
            if (activityData[i].activityType == 8)
            {
                tabData4.activityData = activityData[i];
                // Index 4 is the Happy2v2 tab; index 3 is the gift tab, which has no activity type
                // here.
                tabData4.tabIndex = 4;
                allTabData.Add(tabData4);
                dailyITabData.Add(tabData4);
            }
        }
        int tabIndex = 0;
        // Runs two passes. The first finds any tab with a subtask in status 1, the status whose
        // button sends a getreward request. If none is found, the second finds a type 6 to 8 tab
        // with a subtask in status 0. Example: if all type 5 tasks are in status 2 and type 7 has
        // a status 1 task, tabIndex becomes 2. Both lists follow the order of activityData, so the
        // earliest match wins.
        if (isNeedGuide)
        {
            bool recommend = false;
            for (int i = 0; i < allTabData.Count; i++)
            {
                if (recommend)
                {
                    break;
                }
                for (int j = 0; j < allTabData[i].activityData.subTask.Count; j++)
                {
                    if (allTabData[i].activityData.subTask[j].taskCompleteDetail.status == 1)
                    {
                        tabIndex = allTabData[i].tabIndex;
                        recommend = true;
                        break;
                    }
                }
            }
            if (!recommend)
            {
                for (int i = 0; i < dailyITabData.Count; i++)
                {
                    if (recommend)
                    {
                        break;
                    }
                    for (int j = 0; j < dailyITabData[i].activityData.subTask.Count; j++)
                    {
                        if (dailyITabData[i].activityData.subTask[j].taskCompleteDetail.status == 0)
                        {
                            tabIndex = dailyITabData[i].tabIndex;
                            recommend = true;
                            break;
                        }
                    }
                }
            }
        }


        // Replaces the default time text only when sign-in data arrived, keeping the part of each
        // time string before its first space, so "A B" shows as "A".
        if (allTabData.Contains(tabData1))
        {
            (activityMgr.Get("Tx_shijian") as LGuiText).Text = "活动时间: " + tabData1.activityData.startTime.Split(' ')[0] + " 到 " + tabData1.activityData.endTime.Split(' ')[0];
        }
        // Every handler also gets the chosen tab index; the daily task handler compares it with
        // its own to decide whether to show the guiding hand.
        qiandaoHandler.InitActiity(tabData1.activityData,tabIndex);
        dailyTaskHandler.InitActiity(tabData2.activityData, tabIndex);
        inviteHandler.InitActiity(tabData3.activityData, tabIndex);
        happy2v2Handler.InitActiity(tabData4.activityData, tabIndex);
        SwitchTab(tabIndex);
    }

    class TabData
    {
        public int tabIndex;

        public ActivityData activityData;

    }


    /// <summary>
    /// Shows btn_Common on the selected tab and btn_PitchOn on the others, and makes only the
    /// selected panel visible.
    /// </summary>
    void SwitchTab(int index)
    {
        if (index < 0 || index > tabMgrs.Count)
        {
            Debug.LogError("SwitchTab index is wrong");
            return;
        }
        for (int i = 0; i < tabMgrs.Count; i++)
        {
            tabMgrs[i].Get("btn_Common").gameObject.SetActive(index == i);
            tabMgrs[i].Get("btn_PitchOn").gameObject.SetActive(!(index == i));
            panels[i].gameObject.SetActive(index == i);
        }
    }

    public override void Show()
    {
        base.Show();
        // Plays the PopUp tween set on the box in OnCreate.
        box.PlayTween();
        EventStop.gameObject.SetActive(true);
        StopEvent();
    }

    void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Closing is left to whoever set OnCloseCall; the panel does not hide itself here.
        OnCloseCall?.Invoke();
    }
    void OnTabSwitch(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The argument is the int bound when the tab button was created in CreateItems.
        int index = (int)Arguments;
        SwitchTab(index);
    }

    public override int TypeZ()
    {
        return 9000;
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
        // Registers the mediator under this panel's constant name and passes it the panel itself.
        AddMediator(new UINewYearActivityMediator(UINewYearActivityMediatorName, this));
    }
}
