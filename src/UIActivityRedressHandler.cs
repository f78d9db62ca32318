/*
 * Drives a redress activity panel that shows only the last sub-task of the activity: the name,
 * date range, description, reward icons, a progress bar and a claim button whose look follows the
 * task status. InitComponent caches the widgets and registers the claim button as a red point
 * node. RefreshPanelAboutStatic builds the texts and icons, and RefreshPanelAboutDynamic sets
 * progress and button state. Both refreshes index activityData.subTask and kindIdDatas in
 * parallel, so they bail out unless the two lists are non-empty and the same length.
 */
using System.Collections.Generic;
using UnityEngine;
using LGui;
using DG.Tweening;

public class UIActivityRedressHandler : UIActivityHandler
{
    #region INIT

    private LGuiText nameRedress;
    private LGuiText time;
    private LGuiText progress;
    private LGuiText progressText;
    /// <summary>
    /// Holds a single entry, added in InitComponent and read as text[0] by the static refresh.
    /// </summary>
    private List<LGuiText> text = new List<LGuiText>();
    private LGuiBase iconParent;
    private LGuiSlider slider;
    private LGuiBase btnGet;
    private LGuiBase btnGetGray;
    private LGuiText btnGrayText;

    protected override void InitComponent(LGuiRootMgr mgr)
    {
        base.InitComponent(mgr);

        // The full name is also the red point node key used below, so it must be set before that
        // registration.
        this.gameObject.name = "M_Activity_Redress" + nameSufix;
        nameRedress = mgr.Get("name_Redress") as LGuiText;
        time = mgr.Get("Time") as LGuiText;
        text.Add(mgr.Get("Text_1") as LGuiText);
        iconParent = mgr.Get("HContent");
        slider = mgr.Get("Slider") as LGuiSlider;
        progress = mgr.Get("Progress") as LGuiText;
        progressText = mgr.Get("Progress_text") as LGuiText;
        btnGet = mgr.Get("btn_get");
        btnGetGray = mgr.Get("btn_get_gray");
        btnGrayText = mgr.Get("text_2") as LGuiText;
        // Ties btnGet to the activity red point system under this object's name.
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointActivitySystem", this.gameObject.name, btnGet, RedPointType.redPoint, null);

    }

    /// <summary>
    /// 刷新界面(静态文本)
    /// </summary>
    protected override void RefreshPanelAboutStatic()
    {
        // A count mismatch would put kindIdDatas[curTask] out of step with the sub-task, so the
        // panel is reset to an empty progress bar and a gray button instead.
        if (activityData.subTask.Count == 0 || activityData.subTask.Count != kindIdDatas.Count)
        {
            Debug.LogError("UIActivityRedressHandler tasks is error");
            ResetContent();
            return;
        }
        nameRedress.Text = activityData.activityName;
        // Keeps the part of each time before the first space and turns hyphens into dots, so
        // "Y-M-D h:m" becomes "Y.M.D", joined as "start-end".
        time.Text = activityData.startTime.Split(' ')[0].Replace('-', '.') + "-" + activityData.endTime.Split(' ')[0].Replace('-', '.');
        text[0].Text = activityData.desc;

        // Clears icons from an earlier refresh so a repeat call does not add duplicates.
        iconParent.DestroyChildren();
        // Only the last sub-task and its matching kind entry are shown.
        int curTask = activityData.subTask.Count - 1;
        var reward = kindIdDatas[curTask].rewardContent;
        for (int i = 0; i < reward.Count; i++)
        {
            LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(this.iconParent, "Achieve_Icon", 0);
            (mgr.Get("Gift_image") as LGuiImage).ImageName = reward[i].picUrl;
            (mgr.Get("Achieve_num") as LGuiText).Text = "x" + reward[i].count;
        }
    }

    /// <summary>
    /// 刷新界面(动态文本)
    /// </summary>
    /// <param name="switchTab">活动的tab标识</param>
    protected override void RefreshPanelAboutDynamic(int switchTab)
    {
        if (activityData.subTask.Count == 0 || activityData.subTask.Count != kindIdDatas.Count)
        {
            Debug.LogError("UIActivityRedressHandler  has error");
            return;
        }

        int curTask = activityData.subTask.Count - 1;

        int progressCount = activityData.subTask[curTask].taskCompleteDetail.progress;
        int progressMax = kindIdDatas[curTask].progressMax;

        // Progress is a fraction, e.g. 3 of 5 gives 0.6 on the slider and "(3/5)" in the text.
        slider.ExValue = progressCount * 1.0f / progressMax;
        progress.Text = "(" + progressCount + "/" + progressMax + ")";

        // Status 0 and 2 both show the gray button and differ only in its label. Status 1 shows
        // the live button bound to the current sub-task. Any other value leaves the buttons as
        // they were.
        if (activityData.subTask[curTask].taskCompleteDetail.status == 0)
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            btnGrayText.Text = "领取奖励";
        }
        else if (activityData.subTask[curTask].taskCompleteDetail.status == 1)
        {
            btnGet.gameObject.SetActive(true);
            btnGetGray.gameObject.SetActive(false);
            btnGet.AddOnClick(OnBtnShowReward, activityData.subTask[curTask],
                BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }
        else if (activityData.subTask[curTask].taskCompleteDetail.status == 2)
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            btnGrayText.Text = "已领取";
        }
    }

    /// <summary>
    /// 点击领取(弹出领取失败or成功奖品界面)
    /// </summary>
    /// <param name="ReceiveObj"></param>
    /// <param name="Arguments"></param>
    /// <param name="backArg"></param>
    private void OnBtnGetReward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        TaskGetRewardData data = Arguments as TaskGetRewardData;
        ApplicationFacade.Instance.SendNotification("happyBag", data);
    }

    private void OnDestroy()
    {
        text.Clear();
    }

    /// <summary>
    /// Fallback state used when the task data fails the count check.
    /// </summary>
    private void ResetContent()
    {
        slider.ExValue = 0;
        btnGet.gameObject.SetActive(false);
        btnGetGray.gameObject.SetActive(true);
    }
    #endregion INIT
}
