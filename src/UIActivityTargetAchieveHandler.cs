/*
 * Runs one row of a target activity: a task title, reward icons, a progress bar and a button.
 * InitHandler reads an ActivityTargetAchieveData, extends the object name, caches the widgets and
 * builds the title and icons once. RefreshHandler is then called with an
 * ActivityTargetAchieveRefreshData to set the red point, progress, button state and an optional
 * guide hand. A claim click is passed out through OnBtnGetRewardClickCall. A go-to click sends a
 * room-select notification and destroys the activity panel.
 */
using DG.Tweening;
using System;
using UnityEngine;
using LGui;

public class UIActivityTargetAchieveHandler : UIHandlerBase
{
    #region INIT

    //任务底框
    private LGuiBase achieveDi;
    //任务标题
    private LGuiText title;
    //奖励图标父节点
    private LGuiBase iconParent;
    //进度条
    private LGuiSlider slider;
    //进度条进度
    private LGuiText progress;
    //领取按钮
    private LGuiBase btnGet;
    //文本(图片数字)
    private LGuiImageNum btnGetText;
    //不可领取按钮
    private LGuiBase btnGetGray;
    //文本(图片数字)
    private LGuiImageNum btnGetGrayText;

    //任务标识
    private KindIdData kindIdData;

    public int index;

    /// <summary>
    /// Tab this row belongs to, compared with the refresh's tab before the guide hand is shown.
    /// </summary>
    public int tabIndex;

    /// <summary>
    /// Parent suffix plus "_" and the row index, e.g. "A" and 2 give "A_2", so each row's object
    /// name, and so its red point key, is distinct.
    /// </summary>
    public string nameSufix;

    /// <summary>
    /// Passed unchanged to the claim callback together with the task detail.
    /// </summary>
    private bool isCloseWhenReceive;

    public string achiveIconName;
    public string redpointSystemName;
    /// <summary>
    /// Set by the owning panel and invoked with the clicked task detail and isCloseWhenReceive.
    /// </summary>
    public Action<TaskCompleteDetail, bool> OnBtnGetRewardClickCall;

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        base.InitHandler(lGuiRootMgr, baseUI, arg);
        ActivityTargetAchieveData data = arg as ActivityTargetAchieveData;
        isCloseWhenReceive = data._isCloseWhenReceive;
        tabIndex = data.tabIndex;
        nameSufix = data.nameSufix + "_" + data.index;
        achiveIconName = data.Achieve_Icon;
        redpointSystemName = data.redPointSystemName;
        // Must happen before RefreshHandler, which registers the red point under gameObject.name.
        gameObject.name += nameSufix;
        InitComponent(lGuiRootMgr);
        // kindIdData must be assigned before RefreshPanelAboutStatic, which reads its desc and
        // rewardContent.
        kindIdData = data.kindId;
        RefreshPanelAboutStatic();
    }

    private void InitComponent(LGuiRootMgr aAchieveMgr)
    {
        LGuiRootMgr mgr = aAchieveMgr;
        achieveDi = mgr.Get("Achieve_di");
        achieveDi.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        title = mgr.Get("Achieve_Title_text") as LGuiText;
        iconParent = mgr.Get("icon_put_here");
        slider = mgr.Get("Slider") as LGuiSlider;
        progress = mgr.Get("Progress") as LGuiText;
        btnGet = mgr.Get("btn_get");
        btnGetText = mgr.Get("text_1") as LGuiImageNum;
        btnGetGray = mgr.Get("btn_get_gray");
        btnGetGrayText = mgr.Get("text_2") as LGuiImageNum;
    }


    /// <summary>
    /// 刷新界面(静态文本)
    /// </summary>
    private void RefreshPanelAboutStatic()
    {
        // Runs once from InitHandler; icons are never cleared, so a second call would add a
        // duplicate set.
        title.Text = kindIdData.desc;
        var reward = kindIdData.rewardContent;
        for (int i = 0; i < reward.Count; i++)
        {
            LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(this.iconParent, this.achiveIconName, 0);
            (mgr.Get("Gift_image") as LGuiImage).ImageName = reward[i].picUrl;
            (mgr.Get("Achieve_num") as LGuiText).Text = "x" + reward[i].count;
        }
    }

    /// <summary>
    /// 刷新界面(动态文本)
    /// </summary>
    /// <param name="data">任务进度与活动的tab标识</param>
    public override void RefreshHandler(object data)
    {
        ActivityTargetAchieveRefreshData refreshData = data as ActivityTargetAchieveRefreshData;
        TaskCompleteDetail taskCompleteDetail = refreshData.task;
        bool isShowHand = refreshData.isShowHand;
        int switchTab = refreshData.tabIndex;
        // Re-registers the button as a red point node on every refresh, under the name built in
        // InitHandler.
        Singleton<RedPointManager>.instance.SetNodeUI(redpointSystemName, gameObject.name, btnGet, RedPointType.redPoint, null);
        // E.g. progress 2 with progressMax 4 gives a slider value of 0.5 and the text "2/4".
        slider.ExValue = taskCompleteDetail.progress * 1.0f / kindIdData.progressMax;
        progress.Text = taskCompleteDetail.progress + "/" + kindIdData.progressMax;
        // Set only for status 0 or 1, and used as the target of the guide hand.
        LGuiBase guideBase = null;
        if (taskCompleteDetail.status == 0)
        {
            btnGet.gameObject.SetActive(true);
            btnGetGray.gameObject.SetActive(false);
            btnGetText.Text = "去完成";
            // For unfinished tasks the button passes the task description, which OnBtnGoToPlay
            // uses to pick a room type.
            btnGet.AddOnClick(OnBtnGoToPlay, kindIdData.desc,
               BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            guideBase = btnGet;
        }
        else if (taskCompleteDetail.status == 1)
        {
            btnGet.gameObject.SetActive(true);
            btnGetGray.gameObject.SetActive(false);
            btnGetText.Text = "领取奖励";
            guideBase = btnGet;
            // The clicked task detail travels as the click argument and comes back in
            // OnBtnShowReward.
            btnGet.AddOnClick(OnBtnShowReward, taskCompleteDetail,
               BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
        else if (taskCompleteDetail.status == 2)
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            btnGetGrayText.Text = "已领取";
        }

        // The hand appears only when the parent marked this row and the refreshed tab is this
        // row's tab.
        if (isShowHand && tabIndex == switchTab)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(guideBase, "UI", UIHandManager.HandPriority.Center, 804, default(Vector3), null);
        }
    }

    /// <summary>
    /// 点击领取奖励
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnBtnShowReward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Casts the click argument back to the task detail bound in RefreshHandler.
        OnBtnGetRewardClickCall?.Invoke(Arguments as TaskCompleteDetail, isCloseWhenReceive);
    }

    /// <summary>
    /// 点击去游戏，跳转到对应房间，关闭任务界面
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnBtnGoToPlay(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        string desc = Arguments as string;
        // Picks a room by the description's prefix. A description with no known prefix gets the
        // same room as the first branch.
        if (desc.StartsWith("血流"))
        {
            ApplicationFacade.Instance.SendNotification("GoToSelectRoom", "xueliu");
        }
        else if (desc.StartsWith("血战"))
        {
            ApplicationFacade.Instance.SendNotification("GoToSelectRoom", "xuezhan");
        }
        else if (desc.StartsWith("大众"))
        {
            ApplicationFacade.Instance.SendNotification("GoToSelectRoom", "dazhong");
        }
        else
        {
            ApplicationFacade.Instance.SendNotification("GoToSelectRoom", "xueliu");
        }
        // The activity panel is destroyed after the room request is sent.
        UIManager.DestroyUI("UIActivityPanel", true);
    }

    /// <summary>
    /// Setup payload read by InitHandler.
    /// </summary>
    public class ActivityTargetAchieveData
    {
        public LGuiRootMgr aAchieveMgr;
        public KindIdData kindId;
        public string Achieve_Icon;
        public string redPointSystemName;
        public string nameSufix;
        public int index;
        public int tabIndex;
        public bool _isCloseWhenReceive;
    }
    /// <summary>
    /// Per-refresh payload read by RefreshHandler.
    /// </summary>
    public class ActivityTargetAchieveRefreshData
    {
        public TaskCompleteDetail task;
        public bool isShowHand;
        public int tabIndex;
    }
    #endregion INIT
}
