/*
 * Builds the daily sign-in gift panel and keeps it in step with the activity's task statuses.
 * InitPanel creates one M_Yuanxiao_Libao cell under each child of itemParent, fills it from the
 * qiandaoItems config entry at the same index, and then shows every cell in the HAD_GOT state.
 * InitActiity and RefreshTaskState turn the subtask statuses into a list, and RefreshState uses it
 * to toggle each cell's images and click handlers. Claim clicks pass the subtask index to
 * OnBtnGet, which sends "getreward". The length of giftItemPos (seven) sets the required number of
 * statuses. specialMgr, built by InitSpecialGiftItem, shows the last status.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 每日签到
/// </summary>
public class UINewYearQiandaoHandler : MonoBehaviour
{
    /// <summary>
    /// Mgr
    /// </summary>
    List<LGui.LGuiRootMgr> mgrs = new List<LGui.LGuiRootMgr>();
    /// <summary>
    /// Stays null until InitSpecialGiftItem runs; RefreshState skips it while it is null.
    /// </summary>
    LGui.LGuiRootMgr specialMgr = null;
    LGui.LGuiBase itemParent = null;
    string SortingLayerName;
    ActivityData qiandaoActData = null;
    /// <summary>
    /// Seven anchored positions. The array's length is also the required count of subtasks and
    /// statuses, and only the last entry is used to place the special gift.
    /// </summary>
    Vector2[] giftItemPos = new Vector2[]
    {
        new Vector2(-140.5f, 47.2f),
        new Vector2(20.9f, 47.2f),
        new Vector2(183, 47.2f),
        new Vector2(345.5f, 47.2f),
        new Vector2(-139.5f, -134f),
        new Vector2(21.5f, -134f),
        new Vector2(184.5f, -134f)
    };

    /// <summary>
    /// Width and height, 80 by 80, applied to every gift icon.
    /// </summary>
    Vector2 scale = new Vector2(80f, 80f);

    public int tabIndex;

    public void InitPanel(LGui.LGuiBase aItemParent, string aSortingLayerName, int tabIndex)
    {
        this.tabIndex = tabIndex;
        itemParent = aItemParent;
        SortingLayerName = aSortingLayerName;
        var items = GameConstDataMgr.newYearActConfg.qiandaoItems;
        // One cell per child, matched to items[i] by position, so the config needs at least
        // childCount entries. mgrs keeps child order, which RefreshState pairs with status i.
        int childCount = itemParent.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var item = itemParent.transform.GetChild(i);
            LGui.LGuiRootMgr aMgr = LGui.LGuiGlobal.Mgr.CreateModule(item.gameObject, "M_Yuanxiao_Libao", 0, SortingLayerName);
            aMgr.gameObject.name = "M_Yuanxiao_Libao_" + i;
            aMgr.transform.localPosition = Vector3.zero;
            ((LGui.LGuiText)aMgr.Get("Tx_day1")).Text = items[i].dayDes;
            ((LGui.LGuiText)aMgr.Get("Tx_day2")).Text = items[i].dayDes;
            ((LGui.LGuiText)aMgr.Get("Tx_day3")).Text = items[i].dayDes;
            // Each cell's Libao_c node joins the RedPointYuanXiaoSystem tree under the cell's
            // generated name, with RedPointType.NULL.
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointYuanXiaoSystem", aMgr.gameObject.name, aMgr.Get("Libao_c"), RedPointType.NULL);
            ((LGui.LGuiImage)aMgr.Get("Zuanshi1")).ImageName = items[i].items[0].picUrl;
            ((LGui.LGuiImage)aMgr.Get("Zuanshi2")).ImageName = items[i].items[0].picUrl;
            ((LGui.LGuiImage)aMgr.Get("Zuanshi3")).ImageName = items[i].items[0].picUrl;

            ((LGui.LGuiText)aMgr.Get("Tx_neirong1")).Text = items[i].items[0].giftDes;
            ((LGui.LGuiText)aMgr.Get("Tx_neirong2")).Text = items[i].items[0].giftDes;
            ((LGui.LGuiText)aMgr.Get("Tx_neirong3")).Text = items[i].items[0].giftDes;
            mgrs.Add(aMgr);
            aMgr.Get("Zuanshi1").GetComponent<RectTransform>().sizeDelta = scale;
            aMgr.Get("Zuanshi2").GetComponent<RectTransform>().sizeDelta = scale;
            aMgr.Get("Zuanshi3").GetComponent<RectTransform>().sizeDelta = scale;
        }

        // Seven HAD_GOT placeholders pass the count check in RefreshState, so every cell starts
        // with Libao_n shown and no claim handler.
        List<int> ll = new List<int>();
        ll.Add((int)GiftState.HAD_GOT);
        ll.Add((int)GiftState.HAD_GOT);
        ll.Add((int)GiftState.HAD_GOT);
        ll.Add((int)GiftState.HAD_GOT);
        ll.Add((int)GiftState.HAD_GOT);
        ll.Add((int)GiftState.HAD_GOT);
        ll.Add((int)GiftState.HAD_GOT);
        RefreshState(ll);
    }

    void InitSpecialGiftItem()
    {
        var items = GameConstDataMgr.newYearActConfg.qiandaoItems;
        // 7 - 1 = 6, the last day; its config entry supplies two gifts, items[0] and items[1].
        int itemIndex = giftItemPos.Length - 1;
        LGui.LGuiRootMgr LGuiRootMgr = LGui.LGuiGlobal.Mgr.CreateModule(itemParent, "M_Xinnian_Libao7day", 0, SortingLayerName);
        // Placed by anchored position inside itemParent instead of under a child slot like the
        // regular cells.
        LGuiRootMgr.GetComponent<RectTransform>().anchoredPosition = giftItemPos[itemIndex];
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_day1")).Text = items[itemIndex].dayDes;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_day2")).Text = items[itemIndex].dayDes;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_day3")).Text = items[itemIndex].dayDes;
        ((LGui.LGuiImage)LGuiRootMgr.Get("Zuanshi1")).ImageName = items[itemIndex].items[0].picUrl;
        ((LGui.LGuiImage)LGuiRootMgr.Get("Zuanshi1_2")).ImageName = items[itemIndex].items[1].picUrl;
        ((LGui.LGuiImage)LGuiRootMgr.Get("Zuanshi2")).ImageName = items[itemIndex].items[0].picUrl;
        ((LGui.LGuiImage)LGuiRootMgr.Get("Zuanshi2_2")).ImageName = items[itemIndex].items[1].picUrl;
        ((LGui.LGuiImage)LGuiRootMgr.Get("Zuanshi3")).ImageName = items[itemIndex].items[0].picUrl;
        ((LGui.LGuiImage)LGuiRootMgr.Get("Zuanshi3_2")).ImageName = items[itemIndex].items[1].picUrl;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_neirong1")).Text = items[itemIndex].items[0].giftDes;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_neirong1_2")).Text = items[itemIndex].items[1].giftDes;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_neirong2")).Text = items[itemIndex].items[0].giftDes;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_neirong2_2")).Text = items[itemIndex].items[1].giftDes;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_neirong3")).Text = items[itemIndex].items[0].giftDes;
        ((LGui.LGuiText)LGuiRootMgr.Get("Tx_neirong3_2")).Text = items[itemIndex].items[1].giftDes;
        LGuiRootMgr.Get("Zuanshi1").GetComponent<RectTransform>().sizeDelta = scale;
        LGuiRootMgr.Get("Zuanshi1_2").GetComponent<RectTransform>().sizeDelta = scale;
        LGuiRootMgr.Get("Zuanshi2").GetComponent<RectTransform>().sizeDelta = scale;
        LGuiRootMgr.Get("Zuanshi2_2").GetComponent<RectTransform>().sizeDelta = scale;
        LGuiRootMgr.Get("Zuanshi3").GetComponent<RectTransform>().sizeDelta = scale;
        LGuiRootMgr.Get("Zuanshi3_2").GetComponent<RectTransform>().sizeDelta = scale;
        specialMgr = LGuiRootMgr;
    }

    public void InitActiity(ActivityData actData, int tabIndex)
    {
        qiandaoActData = actData;
        // Requires exactly giftItemPos.Length subtasks; any other count only logs an error,
        // although qiandaoActData is still stored.
        if (qiandaoActData != null && qiandaoActData.subTask.Count == giftItemPos.Length)
        {
            var list = new List<int>();
            for (int i = 0; i < qiandaoActData.subTask.Count; i++)
            {
                list.Add(qiandaoActData.subTask[i].taskCompleteDetail.status);
            }
            RefreshState(list, tabIndex);
        }
        else
        {
            Debug.LogError("qiandao ActivityData is error");
        }
    }

    /// <summary>
    /// Merges changed details by kindId, then forwards tabIndex so a matching tab can still show
    /// the guide hand.
    /// </summary>
    public void RefreshTaskState(List<TaskCompleteDetail> changeDetails, int tabIndex = -1)
    {
        if (qiandaoActData != null)
        {
            for (int i = 0; i < qiandaoActData.subTask.Count; i++)
            {
                for (int j = 0; j < changeDetails.Count; j++)
                {
                    if (qiandaoActData.subTask[i].taskCompleteDetail.kindId == changeDetails[j].kindId)
                    {
                        qiandaoActData.subTask[i].taskCompleteDetail = changeDetails[j];
                    }
                }
            }
            var list = new List<int>();
            for (int i = 0; i < qiandaoActData.subTask.Count; i++)
            {
                list.Add(qiandaoActData.subTask[i].taskCompleteDetail.status);
            }
            RefreshState(list, tabIndex);
        }
        else
        {
            Debug.LogError("qiandaoActData is null");
        }
    }

    void RefreshState(List<int> state, int tab = -1)
    {
        // A wrong count returns before any cell changes.
        if (state.Count != giftItemPos.Length)
        {
            Debug.LogError("state.Count != giftItemPos.Length");
            return;
        }
        for (int i = 0; i < mgrs.Count; i++)
        {
            var mgr = mgrs[i];
            mgr.Get("Libao_yiling").gameObject.SetActive(false);
            // HAS_RECIVED shows the claimed mark, HAD_GOT and MISSED show Libao_n, and
            // HAD_GOT_BUT_CAN_GET shows the claimable Libao_c.
            mgr.Get("Libao_yiling").gameObject.SetActive(state[i] == (int)GiftState.HAS_RECIVED);
            mgr.Get("Libao_n").gameObject.SetActive(state[i] == (int)GiftState.HAD_GOT || state[i] == (int)GiftState.MISSED);
            mgr.Get("Libao_c").gameObject.SetActive(state[i] == (int)GiftState.HAD_GOT_BUT_CAN_GET);

            // HAD_GOT cells get only a scale animation with no handler; claimable cells get
            // OnBtnGet with their index i, plus the guide hand when the tab matches.
            if (state[i] == (int)GiftState.HAD_GOT)
            {
                mgr.Get("Libaodi1").AddOnClick(null, null, BtnAnimType.Scale);
            }
            else if (state[i] == (int)GiftState.HAD_GOT_BUT_CAN_GET)
            {
                if (this.tabIndex == tab)
                {
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(mgr.Get("Libaodi2"), SortingLayerName, UIHandManager.HandPriority.Center, 804);
                }
                mgr.Get("Libaodi2").AddOnClick(OnBtnGet, i, BtnAnimType.Scale);
            }
        }

        if (specialMgr != null)
        {
            // The special gift follows the last status, and its Libaodi2 is wired to OnBtnGet
            // whatever that status is.
            int itemIndex = state.Count - 1;
            specialMgr.Get("Libao_n").gameObject.SetActive(state[itemIndex] == (int)GiftState.HAD_GOT || state[itemIndex] == (int)GiftState.MISSED);
            specialMgr.Get("Libao_c").gameObject.SetActive(state[itemIndex] == (int)GiftState.HAD_GOT_BUT_CAN_GET);
            specialMgr.Get("Libao_yiling").gameObject.SetActive(false);
            specialMgr.Get("Libao_yiling").gameObject.SetActive(state[itemIndex] == (int)GiftState.HAS_RECIVED);
            specialMgr.Get("Libaodi1").AddOnClick(null, null, BtnAnimType.Scale);
            specialMgr.Get("Libaodi2").AddOnClick(OnBtnGet, itemIndex, BtnAnimType.Scale);
        }
    }

    void OnBtnGet(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The click argument is the boxed subtask index; indexes outside the subtask list, or a
        // missing activity, send nothing.
        int index = (int)Arguments;
        if (qiandaoActData != null && index >= 0 && index < qiandaoActData.subTask.Count)
        {
            TaskGetRewardData taskGetRewardData = new TaskGetRewardData();
            taskGetRewardData.taskId = qiandaoActData.subTask[index].taskCompleteDetail.taskId;
            taskGetRewardData.kindId = qiandaoActData.subTask[index].taskCompleteDetail.kindId;
            taskGetRewardData.action = "getreward";
            taskGetRewardData.isDouble = 0;
            ApplicationFacade.Instance.SendNotification("happyBag", taskGetRewardData);
        }
    }
}
