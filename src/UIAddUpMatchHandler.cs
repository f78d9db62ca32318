/*
 * Drives a cumulative-match reward panel. InitComponent caches the slider, three milestone markers
 * in normal and highlighted form, their number labels and the claim buttons. It also turns each
 * milestone node's x position into a fraction of the slider width. RefreshPanelAboutDynamic then
 * maps the last sub-task's progress onto those fractions piece by piece, toggles each milestone's
 * highlight, picks the current task through GetNowTaskIndex, binds the claim button to a reward
 * request and rebuilds the reward icons. InitComponent must run before any refresh, and subTask
 * and kindIdDatas are paired by position.
 */
using System.Collections.Generic;
using LGui;
using UnityEngine;
using UnityEngine.UI;


public class UIAddUpMatchHandler : UIDoubleEggActHandler
{
    LGuiSlider slider;
    LGuiText desc;
    LGuiBase btnGet;
    LGuiText text_1;
    LGuiBase btnGetGray;
    LGuiText text_2;
    LGuiBase iconParent;
    LGuiText limitTimeText;
    List<LGuiText> giftText = new List<LGuiText>();
    List<LGuiBase> giftHeight = new List<LGuiBase>();
    List<LGuiBase> giftNormal = new List<LGuiBase>();
    /// <summary>
    /// Fraction of the slider width (0 to 1) at which each milestone node sits, filled once in
    /// InitComponent in node order.
    /// </summary>
    List<float> nodePersent = new List<float>();

    /// <summary>
    /// Anchored position of the first reward icon; each further icon is shifted right by iconWidth.
    /// </summary>
    Vector2 iconInitPoint = new Vector2(-217, -186);
    int iconWidth = 80;
    protected override void InitComponent(LGuiRootMgr mgr)
    {
        base.InitComponent(mgr);
        limitTimeText = mgr.Get("Tx_time_1") as LGuiText;
        limitTimeText.Text = GameLocalResConfig.doubleEggTime;
        slider = mgr.Get("addUpSlider") as LGuiSlider;
        desc = mgr.Get("Tx_lingjiang") as LGuiText;
        giftNormal.Add(mgr.Get("dian_n_1") as LGuiImage);
        giftNormal.Add(mgr.Get("dian_n_2") as LGuiImage);
        giftNormal.Add(mgr.Get("dian_n_3") as LGuiImage);
        giftHeight.Add(mgr.Get("dian_c_1") as LGuiImage);
        giftHeight.Add(mgr.Get("dian_c_2") as LGuiImage);
        giftHeight.Add(mgr.Get("dian_c_3") as LGuiImage);
        giftText.Add(mgr.Get("Tx_shuzi_1") as LGuiText);
        giftText.Add(mgr.Get("Tx_shuzi_2") as LGuiText);
        giftText.Add(mgr.Get("Tx_shuzi_3") as LGuiText);
        iconParent = mgr.Get("award_parent");
        btnGet = mgr.Get("btn_Playing");
        text_1 = mgr.Get("Tx_Playing") as LGuiText;
        btnGetGray = mgr.Get("btn_gray");
        text_2 = mgr.Get("Tx_Playing2") as LGuiText;
        List<LGuiBase> nodes = new List<LGuiBase>();
        nodes.Add(mgr.Get("dian1"));
        nodes.Add(mgr.Get("dian2"));
        nodes.Add(mgr.Get("dian3"));
        float sliderWidth = slider.CachedRectTransform.sizeDelta.x;
        for (int i = 0; i < nodes.Count; i++)
        {
            // The code takes the slider's left edge as minus half its width, so a width of 400 and
            // a node x of 0 give (0 + 200) / 400 = 0.5.
            float a = -sliderWidth * 0.5f;
            nodePersent.Add((nodes[i].CachedRectTransform.anchoredPosition.x - a) / sliderWidth);
        }
    }
    /// <summary>
    /// Chooses which sub-task the claim button targets, and sets the button state as a side effect.
    /// The first task with status 1 wins and shows the active button; failing that, the first with
    /// status 0 shows the grey button; otherwise the last task is used with the grey button and its
    /// claimed text. For example, statuses [2,1,0] give 1, [2,2,0] give 2, and [2,2,2] give 2.
    /// </summary>
    private int GetNowTaskIndex()
    {
        int info = -1;
        int valFirst = -1;
        int valSecond = -1;
        for (int i = 0; i < activityData.subTask.Count; i++)
        {
            if (valFirst == -1 && activityData.subTask[i].taskCompleteDetail.status == 0)
            {
                valFirst = i;
            }
            if (valSecond == -1 && activityData.subTask[i].taskCompleteDetail.status == 1)
            {
                valSecond = i;
            }
        }
        if (valSecond != -1) //可领取
        {
            btnGet.gameObject.SetActive(true);
            btnGetGray.gameObject.SetActive(false);
            info = valSecond;
        }
        else if (valFirst != -1) //不可领取
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            text_2.Text = "领取奖励";
            info = valFirst;
        }
        else//全部领取
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            text_2.Text = "已领取";
            // With an empty subTask this would be -1, but RefreshPanelAboutDynamic returns before
            // calling here in that case.
            info = activityData.subTask.Count - 1;
        }
        return info;
    }
    /// <summary>
	/// 刷新页面上静态信息
	/// </summary>
	public override void RefreshPanelAboutStatic()
    {

    }
    /// <summary>
    /// 刷新页面上动态信息
    /// </summary>
    public override void RefreshPanelAboutDynamic()
    {
        // The progress mapping and the index lookups pair subTask with kindIdDatas by position, so
        // both must be non-empty and equal in length. Otherwise the panel is reset to an empty
        // slider and the grey button.
        if (activityData.subTask.Count == 0 || activityData.subTask.Count != kindIdDatas.Count)
        {
            Debug.LogError("UIActivityEncourageHandler has error");
            ResetContent();
            return;
        }
        //sliderSlotRefresh
        int progress = activityData.subTask[activityData.subTask.Count - 1].taskCompleteDetail.progress;
        int progressNeed = kindIdDatas[kindIdDatas.Count - 1].progressMax;
        float ret = 0;
        // Piecewise-linear mapping: below the first threshold, progress scales into [0,
        // nodePersent[0]]; between thresholds i and i+1, it interpolates between their node
        // fractions; at or past the last threshold, the value is 1. For example, thresholds 3, 6,
        // 10, nodes at 0.2, 0.5, 0.9 and progress 8 give (8-6)/(10-6) = 0.5, so 0.5 + 0.5 * 0.4 =
        // 0.7.
        for (int i = 0; i < nodePersent.Count; i++)
        {
            if (progress < kindIdDatas[0].progressMax)
            {
                // For example, progress 1 with threshold 3 and the first node at 0.2 gives 1/3 *
                // 0.2 ≈ 0.067.
                ret = (float)progress / (float)(kindIdDatas[0].progressMax) * (nodePersent[0]);
                break;
            }
            else
            {
                if (i < nodePersent.Count - 1)
                {
                    if (progress >= kindIdDatas[i].progressMax && progress < kindIdDatas[i + 1].progressMax)
                    {
                        ret = nodePersent[i] + ((float)(progress - kindIdDatas[i].progressMax) / (float)(kindIdDatas[i + 1].progressMax - kindIdDatas[i].progressMax)) * (nodePersent[i + 1] - nodePersent[i]);
                        break;
                    }
                }
                else
                {
                    // Reached only on the last node, after no earlier interval matched, meaning
                    // progress is at or past the final threshold.
                    ret = 1;
                }

            }
        }
        slider.ExValue = ret;

        // The last kind's progressMax is shown as the total count needed for all rewards.
        desc.Text = string.Format("每日累计对局{0}次领所有奖励", progressNeed.ToString());

        for (int j = 0; j < activityData.subTask.Count; j++)
        {
            // The bounds check limits highlight toggling to the cached markers; a milestone is
            // highlighted once progress reaches its threshold.
            if (j < giftHeight.Count && j < giftNormal.Count)
            {
                if (progress >= kindIdDatas[j].progressMax)
                {
                    giftHeight[j].gameObject.SetActive(true);
                    giftNormal[j].gameObject.SetActive(false);
                }
                else
                {
                    giftHeight[j].gameObject.SetActive(false);
                    giftNormal[j].gameObject.SetActive(true);
                }
            }

            giftText[j].Text = kindIdDatas[j].progressMax.ToString();

        }
        // Old reward icons are removed first, so repeated refreshes do not stack them.
        iconParent.DestroyChildren();
        // Must run before the request is built, because it also decides which claim button is
        // visible.
        int index = GetNowTaskIndex();
        TaskGetRewardData reward = new TaskGetRewardData();
        reward.taskId = activityData.subTask[index].taskCompleteDetail.taskId;
        reward.kindId = activityData.subTask[index].taskCompleteDetail.kindId;
        reward.action = "getreward";
        // The request object becomes the click argument that OnBtnGetReward receives.
        btnGet.AddOnClick(OnBtnGetReward, reward, BtnAnimType.ColorBlack, ClickType.Open);

        var rewardDetailList = kindIdDatas[index].rewardContent;
        for (int i = 0; i < rewardDetailList.Count; i++)
        {
            LGuiRootMgr _mgr = LGuiGlobal.Mgr.CreateModule(iconParent, "Achieve_Icon", 0);
            // Icons sit in a single row at iconInitPoint plus (i * 80 + 10, 0); for example, the
            // second icon lands at (-127, -186).
            _mgr.transform.GetComponent<RectTransform>().anchoredPosition = iconInitPoint + new Vector2(i * iconWidth + 10, 0);
            (_mgr.Get("Gift_image") as LGuiImage).ImageName = rewardDetailList[i].picUrl;
            (_mgr.Get("Achieve_num") as LGuiText).Text = "x" + rewardDetailList[i].count;
        }
    }

    /// <summary>
    /// Forwards the click argument, a TaskGetRewardData with action getreward, as the body of the
    /// happyBag notification.
    /// </summary>
    private void OnBtnGetReward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        TaskGetRewardData getData = Arguments as TaskGetRewardData;
        ApplicationFacade.Instance.SendNotification("happyBag", getData);
    }
    private void OnDestroy()
    {
        giftHeight.Clear();
        giftNormal.Clear();
        giftText.Clear();
        nodePersent.Clear();
    }

    /// <summary>
    /// Fallback state for invalid data: slider at 0, and only the grey button shown.
    /// </summary>
    private void ResetContent()
    {
        slider.ExValue = 0f;
        btnGet.gameObject.SetActive(false);
        btnGetGray.gameObject.SetActive(true);
    }

}
