/*
 * Shows a milestone-reward activity: the activity's name, date range and description, a progress
 * slider with three gift nodes, and the rewards of the current sub-task along the bottom.
 * InitComponent looks up the widgets and records where each gift node sits along the slider as a
 * fraction. RefreshPanelAboutDynamic maps the last sub-task's progress onto those fractions and
 * sets each gift's image and tween from its status. It then asks GetNowTaskIndex which sub-task's
 * rewards and claim button to show. The code expects the base class to have filled activityData
 * and kindIdDatas so that subTask[i] pairs with kindIdDatas[i].
 */
using LGui;
using System.Collections.Generic;
using UnityEngine;

public class UIActivityEncourageHandler : UIActivityHandler
{
    private LGuiText nameEncourage;
    private LGuiText time;

    private List<LGuiText> text = new List<LGuiText>();

    //奖励
    private LGuiSlider slider;
    private LGuiText progress;

    //图标
    private List<LGuiImage> giftImage = new List<LGuiImage>();
    private List<LGuiText> giftText = new List<LGuiText>();
    /// <summary>
    /// Fraction of the slider width, measured from its left edge, at which each gift node sits. It
    /// is filled in InitComponent in the same order as giftImage.
    /// </summary>
    private List<float> nodePersent = new List<float>();

    //按钮
    private LGuiBase btnGet;
    private LGuiImageNum text_1;
    private LGuiBase btnGetGray;
    private LGuiImageNum text_2;

    private LGuiBase iconParent;

    /// <summary>
    /// Anchored position of the first bottom reward icon. Each further icon is shifted right by
    /// iconWidth, plus a fixed 10.
    /// </summary>
    private Vector2 iconInitPoint = new Vector2(-280f + 4f, 0f);
    private int iconWidth = 80;

    protected override void InitComponent(LGuiRootMgr mgr)
    {
        base.InitComponent(mgr);

        // gameObject.name is passed to RedPointManager.SetNodeUI on every dynamic refresh, so the
        // suffix tells several instances of this module apart.
        gameObject.name = "M_Activity_Encourage" + nameSufix;
        nameEncourage = mgr.Get("name_Encourage") as LGuiText;
        time = mgr.Get("Time") as LGuiText;
        text.Add(mgr.Get("Text_1") as LGuiText);

        slider = mgr.Get("Slider") as LGuiSlider;
        progress = mgr.Get("Progress") as LGuiText;
        giftImage.Add(mgr.Get("gift1") as LGuiImage);
        giftImage.Add(mgr.Get("gift2") as LGuiImage);
        giftImage.Add(mgr.Get("gift3") as LGuiImage);
        giftText.Add(mgr.Get("gift1_text") as LGuiText);
        giftText.Add(mgr.Get("gift2_text") as LGuiText);
        giftText.Add(mgr.Get("gift3_text_1") as LGuiText);

        iconParent = mgr.Get("icon_put_here");

        btnGet = mgr.Get("btn_get");
        text_1 = mgr.Get("text_1") as LGuiImageNum;
        btnGetGray = mgr.Get("btn_get_gray");
        text_2 = mgr.Get("text_2") as LGuiImageNum;

        float sliderWidth = slider.CachedRectTransform.sizeDelta.x;
        for (int i = 0; i < giftImage.Count; i++)
        {
            // The code takes the slider's left edge as -width/2 in the gift's anchored
            // coordinates. For example, width 560 and a gift at x 0 give (0 + 280) / 560 = 0.5.
            float left = -(sliderWidth / 2);
            float persent = (giftImage[i].CachedRectTransform.anchoredPosition.x - left) / sliderWidth;
            nodePersent.Add(persent);
        }
    }

    /// <summary>
    /// Chooses the sub-task whose rewards and claim button are shown, and toggles the buttons as it
    /// goes. The first TaskDone sub-task wins, activating btnGet and tweening the hand pointer to
    /// it. Otherwise the first TaskNotDone one is chosen and the gray button reads "claim reward".
    /// Otherwise the last sub-task is chosen and the gray button reads "already claimed".
    /// </summary>
    private int GetNowTaskIndex()
    {
        int nowIndex = -1;
        int firstUnDoIndex = -1;
        int doingIndex = -1;

        for (int i = 0; i < activityData.subTask.Count; i++)
        {
            if (firstUnDoIndex == -1 && activityData.subTask[i].taskCompleteDetail.status == (int)TaskStatus.TaskNotDone)
            {
                firstUnDoIndex = i;
            }
            if (doingIndex == -1 && activityData.subTask[i].taskCompleteDetail.status == (int)TaskStatus.TaskDone)
            {
                doingIndex = i;
            }
        }

        if (doingIndex != -1)
        {
            btnGet.gameObject.SetActive(true);
            btnGetGray.gameObject.SetActive(false);
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btnGet, "UI",
                UIHandManager.HandPriority.Center, 804, Vector3.zero);
            nowIndex = doingIndex;
        }
        else if (firstUnDoIndex != -1)
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            text_2.Text = "领取奖励";
            nowIndex = firstUnDoIndex;
        }
        else
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            text_2.Text = "已领取";
            // When every sub-task is received, the last one is used, so the bottom row shows its
            // rewards next to the gray button.
            nowIndex = activityData.subTask.Count - 1;
        }

        return nowIndex;
    }

    protected override void RefreshPanelAboutStatic()
    {
        nameEncourage.Text = activityData.activityName;
        // Each date keeps only the text before its first space, with dashes turned into dots. So a
        // "yyyy-MM-dd HH:mm" start and end render as "yyyy.MM.dd-yyyy.MM.dd".
        time.Text = activityData.startTime.Split(' ')[0].Replace('-', '.') + "-" + activityData.endTime.Split(' ')[0].Replace('-', '.');
        text[0].Text = activityData.desc;
    }

    protected override void RefreshPanelAboutDynamic(int switchTab)
    {
        // Sub-tasks and kind entries are paired by index throughout. An empty list or a count
        // mismatch therefore logs both counts and falls back to ResetContent instead of drawing.
        if (activityData.subTask.Count == 0 ||
          activityData.subTask.Count != kindIdDatas.Count)
        {
          Debug.LogError(activityData.subTask.Count);
          Debug.LogError(kindIdDatas.Count);
          Debug.LogError("UIActivityEncourageHandler has error");
          ResetContent();
          return;
        }
        //红点
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointActivitySystem",
          gameObject.name, btnGet, RedPointType.redPoint);

        Singleton<RedPointManager>.instance.SetNodeUI("RedPointActivitySystem",
          gameObject.name, rootMgr.Get("gift1"), RedPointType.NULL);
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointActivitySystem",
          gameObject.name, rootMgr.Get("gift2"), RedPointType.NULL);
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointActivitySystem",
          gameObject.name, rootMgr.Get("gift3"), RedPointType.NULL);

        // Current points come from the last sub-task and the goal from the last kind entry, so
        // those last entries carry the overall total.
        int nowPointNum = activityData.subTask[activityData.subTask.Count - 1].taskCompleteDetail.progress;
        int maxPointNum = kindIdDatas[kindIdDatas.Count - 1].progressMax;

        //奖励进度条
        float rate = 0;
        for (int i = 0; i < nodePersent.Count; i++)
        {
            if (nowPointNum < kindIdDatas[0].progressMax)
            {
                rate = (float)nowPointNum / (float)kindIdDatas[0].progressMax * nodePersent[0];
                break;
            }
            else
            {
                if (i < nodePersent.Count - 1)
                {
                    if (nowPointNum >= kindIdDatas[i].progressMax && nowPointNum < kindIdDatas[i + 1].progressMax)
                    {
                        rate = nodePersent[i] + ((float)(nowPointNum - kindIdDatas[i].progressMax) / (float)(kindIdDatas[i + 1].progressMax - kindIdDatas[i].progressMax)) * (nodePersent[i + 1] - nodePersent[i]);
                        break;
                    }
                }
                else
                {
                    rate = 1;
                }
            }
        }
        slider.ExValue = rate;
        progress.Text = "(" + nowPointNum + "/" + maxPointNum + ")";
        // Gift visuals follow each sub-task's status. A received gift gets one image and its tween
        // reset. The others get the other image: TaskDone gifts play a looping tremor tween, which
        // is created only if missing, and TaskNotDone gifts have their tween reset.
        for (int i = 0; i < activityData.subTask.Count; i++)
        {
            if (activityData.subTask[i].taskCompleteDetail.status == (int)TaskStatus.TaskReceived)
            {
                if (i < giftImage.Count)
                {
                    giftImage[i].ImageName = "Commond_jinbi_7";
                    giftImage[i].ResetTween();
                }
            }
            else
            {
                if (i < giftImage.Count)
                {
                    giftImage[i].ImageName = "Commond_jinbi_guanbi";
                }

                if (activityData.subTask[i].taskCompleteDetail.status == (int)TaskStatus.TaskDone)
                {
                    if (!giftImage[i].HasTween())
                    {
                        giftImage[i].SetTweenType(TweenType.Tremor_Loop);
                    }
                    giftImage[i].PlayTween();
                }
                else
                {
                    giftImage[i].ResetTween();
                }
            }
            // Each gift label shows the progress threshold of the matching kind entry.
            giftText[i].Text = kindIdDatas[i].progressMax.ToString();
        }

        //底部奖励
        iconParent.DestroyChildren();
        int nowIndex = GetNowTaskIndex();
        // The click binds the chosen sub-task. OnBtnShowReward later casts it back and forwards
        // its completion detail.
        btnGet.AddOnClick(OnBtnShowReward, activityData.subTask[nowIndex], BtnAnimType.ColorBlack);

        List<RewardDetail> rewardDetails = kindIdDatas[nowIndex].rewardContent;
        for (int i = 0; i < rewardDetails.Count; i++)
        {
            LGuiRootMgr icon = LGuiGlobal.Mgr.CreateModule(iconParent, "Achieve_Icon");
            // Icons sit in a row at iconInitPoint.x + i * 80 + 10. For example, the second icon
            // lands at -276 + 90 = -186.
            icon.transform.GetComponent<RectTransform>().anchoredPosition = iconInitPoint + new Vector2(i * iconWidth + 10, 0);

            LGuiImage image = icon.Get("Gift_image") as LGuiImage;
            image.ImageName = rewardDetails[i].picUrl;

            LGuiText number = icon.Get("Achieve_num") as LGuiText;
            number.Text = "x" + rewardDetails[i].count;
        }
    }

    private void OnDestroy()
    {
        text.Clear();
        giftImage.Clear();
        giftText.Clear();
        nodePersent.Clear();
    }

    /// <summary>
    /// Fallback view for inconsistent data: an empty slider with only the gray button visible.
    /// </summary>
    private void ResetContent()
    {
        slider.ExValue = 0;
        btnGet.gameObject.SetActive(false);
        btnGetGray.gameObject.SetActive(true);
    }
}
