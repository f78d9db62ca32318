/*
 * Drives the sign-in panel: a progress slider with up to three chest markers, a claim button and a
 * grid of daily reward cells. InitComponent caches the controls and each chest's position as a
 * fraction of the slider width. RefreshPanelAboutDynamic then picks the current subtask, places it
 * on the slider between the chests, sets chest images and animations, binds the claim button and
 * rebuilds the daily cells. The inherited activityData.subTask and kindIdDatas must have matching
 * counts and are read index by index; otherwise the panel is reset instead of drawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LGui;

public class UIDoubleEggSignInHandler : UIDoubleEggActHandler
{
    LGuiSlider slider;
    LGuiBase btnGet;
    LGuiText text_1;
    LGuiBase btnGetGray;
    LGuiText text_2;

    /// <summary>
    /// giftImage, giftText and nodePersent share indices: entry i describes the i-th chest marker.
    /// </summary>
    List<LGuiImage> giftImage = new List<LGuiImage>();
    List<LGuiText> giftText = new List<LGuiText>();
    List<float> nodePersent = new List<float>();
    private Vector2 iconInitPoint = new Vector2(-214f, 94f);
    private float iconWidth = 130f;
    private float iconHeight = -142f;
    protected override void InitComponent(LGuiRootMgr mgr)
    {
        base.InitComponent(mgr);
        btnGet = mgr.Get("btn_get");
        text_1 = mgr.Get("Tx_get") as LGuiText;
        btnGetGray = mgr.Get("btn_get_gray");
        text_2 = mgr.Get("Tx_get3_1") as LGuiText;
        slider = mgr.Get("signInSlider") as LGuiSlider;
        giftImage.Add(mgr.Get("baoxiang1") as LGuiImage);
        giftImage.Add(mgr.Get("baoxiang2") as LGuiImage);
        giftImage.Add(mgr.Get("baoxiang3") as LGuiImage);
        giftText.Add(mgr.Get("Tx1") as LGuiText);
        giftText.Add(mgr.Get("Tx2") as LGuiText);
        giftText.Add(mgr.Get("Tx3") as LGuiText);
        // Each chest's fraction is its x position measured from the slider's left end (-width/2),
        // divided by the width; for example, width 600 and x -100 give (-100 + 300) / 600 ≈ 0.33.
        var width = slider.CachedRectTransform.sizeDelta.x;
        for (int i = 0; i < giftImage.Count; i++)
        {
            float pos = (-width * 0.5f);//起终点位置
            nodePersent.Add((giftImage[i].CachedRectTransform.anchoredPosition.x- pos)/width);
        }

    }

    /// <summary>
    /// Takes the last subtask with status 0 or 1; if there is none, the last with status 2; if
    /// there is still none, -1. It also sets the claim buttons: status 1 shows the active button,
    /// while status 0 and 2 show the gray button with different texts.
    /// </summary>
    private int GetNowTaskIndex()
    {
        int idx = -1;
        int status = -1;
        for (int i = 0; i < activityData.subTask.Count; i++)
        {
            if (activityData.subTask[i].taskCompleteDetail.status == 0 || activityData.subTask[i].taskCompleteDetail.status == 1)
            {
                idx = i;
                status = activityData.subTask[i].taskCompleteDetail.status;
            }
        }
        if (idx == -1)
        {
            //应该在领取nowIndex的奖品
            for (int i = 0; i < activityData.subTask.Count; i++)
            {
                if (activityData.subTask[i].taskCompleteDetail.status == 2)
                {
                    idx = i;
                    status = activityData.subTask[i].taskCompleteDetail.status;
                }
            }
        }


        if (status == 1)
        {
            btnGet.gameObject.SetActive(true);
            btnGetGray.gameObject.SetActive(false);
        }
        else if (status == 0)
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            text_2.Text = "领取奖励";
        }
        else if (status == 2)
        {
            btnGet.gameObject.SetActive(false);
            btnGetGray.gameObject.SetActive(true);
            text_2.Text = "已领取";
        }

        // When the chosen subtask has status 0, the previous index is returned, so the slider and
        // the cells stop at the last day reached. For example, statuses 2,2,0,0 pick index 3 and
        // return 2; an index of 0 stays 0.
        if (status == 0)
        {
            if (idx > 0)
            {
                idx--;//查看上一个的状态，如果上一个为已领取状态，则直接显示上一个的已领取状态下的信息，如果等于现有的下标，则显示当前领取状态的信息
            }
        }

        return idx;
    }

    public override void RefreshPanelAboutStatic()
    {
    }

    public override void RefreshPanelAboutDynamic()
    {
        // A count mismatch also resets the panel, since the code below indexes subTask and
        // kindIdDatas with the same i.
        if (activityData == null || activityData.subTask.Count == 0 || activityData.subTask.Count != kindIdDatas.Count)
        {
            ResetContent();
            return;
        }
        var nowIndex = GetNowTaskIndex();
        // recordIndex is the 1-based number of days reached; with nowIndex -1 it is 0.
        var recordIndex = nowIndex + 1;
        var totalCount = kindIdDatas.Count;
        List<int> nodeIndex = new List<int>();
        // Chest nodes are the days after the first whose reward list has more than one entry;
        // nodeIndex holds their positions.
        for (int i = 0; i < kindIdDatas.Count; i++)
        {
            if(i!=0)
            {
                if (kindIdDatas[i].rewardContent.Count > 1)
                {
                    nodeIndex.Add(i);
                }
            }
        }
        var percent = 0f;
        // Before the first chest, progress scales linearly from 0 up to that chest's fraction.
        // Between chests i and i+1 it is interpolated between their fractions, and past the last
        // chest considered it is 1. Example: nodeIndex 2,4,6 with fractions 0.2,0.5,0.9 and
        // nowIndex 3 give recordIndex 4, which falls in [3,5), so the value is 0.2 + 1/2 × 0.3 =
        // 0.35. With no nodes the value stays 0.
        for (int i = 0; i < nodeIndex.Count; i++)
        {
            if (i < nodePersent.Count)
            {
                if (recordIndex < nodeIndex[0]+1)
                {
                    percent = (recordIndex) / (float)(nodeIndex[0]+1) * nodePersent[0];
                    break;
                }
                else
                {
                    if (i < nodeIndex.Count - 1)//中间区间
                    {
                        var startIdx = nodeIndex[i]+1;
                        var endIdx = nodeIndex[i + 1]+1;
                        if (recordIndex < startIdx || recordIndex >= endIdx )
                        {
                            continue;
                        }
                        else
                        {
                            percent = nodePersent[i] + (recordIndex - startIdx) / (float)(endIdx - startIdx) * (nodePersent[i+1] - nodePersent[i]);
                            break;
                        }
                    }
                    else//最后的显示
                    {
                        percent = 1f;
                    }
                }
            }
        }
        slider.ExValue = percent;
        for (int i = 0; i < nodeIndex.Count; i++)
        {
            if (i < giftImage.Count)
            {
                // Each chest shows the second reward's picture. Status 2 resets its animation;
                // status 1 adds a looping scale tween if it has none and plays it; any other
                // status resets it.
                if(kindIdDatas[nodeIndex[i]].rewardContent.Count > 1)
                {
                    giftImage[i].ImageName = kindIdDatas[nodeIndex[i]].rewardContent[1].picUrl;
                    if(activityData.subTask[nodeIndex[i]].taskCompleteDetail.status == 2)
                    {
                        giftImage[i].ResetTween();
                    }
                    else if (activityData.subTask[nodeIndex[i]].taskCompleteDetail.status == 1)
                    {
                        if(!giftImage[i].HasTween())
                        {
                            giftImage[i].SetTweenType(TweenType.ScaleLoop);
                        }
                        giftImage[i].PlayTween();
                    }
                    else
                    {
                        giftImage[i].ResetTween();
                    }
                }
            }
            if (i < giftText.Count)
            {
                // The label shows the chest's 1-based day number.
                giftText[i].Text = (nodeIndex[i] + 1).ToString();
            }
        }
        var rewardData = new TaskGetRewardData();
        // If GetNowTaskIndex returned -1, there is no subtask to bind the claim button to.
        if (nowIndex >= 0)
        {
            rewardData.taskId = activityData.subTask[nowIndex].taskCompleteDetail.taskId;
            rewardData.kindId = activityData.subTask[nowIndex].taskCompleteDetail.kindId;
            rewardData.action = "getreward";
            btnGet.AddOnClick(OnBtnGetReward, rewardData, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        }

        // With nowIndex -1 the grid is still built, with every cell in the not-yet-reached look.
        RefreshTaskSignInItems(nowIndex);

    }
    /// <summary>
    /// 刷新敲蛋任务(每日领取方式)
    /// </summary>
    /// <param name="curIndex"></param>
    private void RefreshTaskSignInItems(int curIndex)
    {
        // Cells are rebuilt each refresh, five per row, starting at (-214, 94), 130 apart across
        // and 142 down per row. Day i = 7 therefore sits at column 2, row 1: (46, -48).
        var itemParent = rootMgr.Get("gift_parent");
        itemParent.DestroyChildren();
        for (int i = 0; i < kindIdDatas.Count; i++)
        {
            var libao = LGuiGlobal.Mgr.CreateModule(itemParent, "M_Shengdan_Libao", 0, null);
            var col = i % 5;
            var row = i / 5;
            libao.transform.GetComponent<RectTransform>().anchoredPosition = iconInitPoint + new Vector2(col * iconWidth, row * iconHeight);
            var libao_n = libao.Get("Libao_n");
            var libao_c = libao.Get("Libao_c");
            var zuanshi_1 = libao.Get("Zuanshi_1") as LGuiImage;
            var tx_day_1 = libao.Get("Tx_day_1") as LGuiText;
            var tx_neirong_1 = libao.Get("Tx_neirong_1") as LGuiText;
            var zuanshi_2 = libao.Get("Zuanshi_2") as LGuiImage;
            var tx_day_2 = libao.Get("Tx_day_2") as LGuiText;
            var tx_neirong_2 = libao.Get("Tx_neirong_2") as LGuiText;
            // Both cell looks show the first reward entry; a day with an empty reward list keeps
            // the template texts.
            if (kindIdDatas[i].rewardContent.Count > 0)
            {
                zuanshi_1.ImageName = kindIdDatas[i].rewardContent[0].picUrl;
                zuanshi_2.ImageName = kindIdDatas[i].rewardContent[0].picUrl;
                tx_day_1.Text = kindIdDatas[i].rewardContent[0].desc;
                tx_day_2.Text = kindIdDatas[i].rewardContent[0].desc;
                tx_neirong_1.Text = "" + kindIdDatas[i].rewardContent[0].count;
                tx_neirong_2.Text = "" + kindIdDatas[i].rewardContent[0].count;
            }
            if (i < activityData.subTask.Count && activityData.subTask[i].taskCompleteDetail.kindId == kindIdDatas[i].kindId)
            {
                var status = activityData.subTask[i].taskCompleteDetail.status; //1：已达成任务，2：已领取任务
            }
            // Days up to and including curIndex use the Libao_c look, and later days use Libao_n.
            libao_n.gameObject.SetActive(curIndex < i);
            libao_c.gameObject.SetActive(curIndex >= i);
        }
    }

    /// <summary>
    /// Forwards the TaskGetRewardData bound in RefreshPanelAboutDynamic as the "happyBag"
    /// notification.
    /// </summary>
    private void OnBtnGetReward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        var data = Arguments as TaskGetRewardData;

        ApplicationFacade.Instance.SendNotification("happyBag", data);
    }

    private void OnDestroy()
    {
        giftImage.Clear();
        giftText.Clear();
        nodePersent.Clear();
    }

    /// <summary>
    /// Used when data is missing or misaligned: it empties the slider and shows only the gray
    /// button.
    /// </summary>
    private void ResetContent()
    {
        slider.ExValue = 0;
        btnGet.gameObject.SetActive(false);
        btnGetGray.gameObject.SetActive(true);
    }
}
