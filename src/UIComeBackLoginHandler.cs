/*
 * Login-reward tab content. InitHandler builds one day card per reward in the ComeBackDailyData,
 * using a larger layout for the seventh entry, plus a reward cell per item and a day label, and
 * stores each card in qianDaoDic by its days value. RefreshHandler compares each day with
 * receiveCounts and isTodayReward to mark claimed days and highlight the one claimable day, and
 * gives only that card a claim click. Clicking it invokes OnGetTodayRewardCall and reports the day
 * to the analytics SDK.
 */
using LGui;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIComeBackLoginHandler : UIHandlerBase
{
    /// <summary>
    /// The built objects for one day: the card root and its reward cells.
    /// </summary>
    private class QianDaoData
    {
        public LGuiRootMgr lGuiRootMgr;
        public List<LGuiRootMgr> rewardList;
    }

    /// <summary>
    /// Keyed by the config's days value, not by list position; a duplicate days value makes Add
    /// throw.
    /// </summary>
    private Dictionary<int, QianDaoData> qianDaoDic = new Dictionary<int, QianDaoData>();
    private LGuiRootMgr rootMgr;
    public Action OnGetTodayRewardCall;

    public override void InitHandler(LGuiRootMgr lGuiRootMgr, BaseUI baseUI, object arg)
    {
        // The base receives baseUI as its arg, while arg itself is read below as the daily data.
        base.InitHandler(lGuiRootMgr, baseUI, baseUI);
        rootMgr = lGuiRootMgr;
        qianDaoDic.Clear();
        var comeBackDailyData = arg as ComeBackDailyData;
        for (int i = 0; i < comeBackDailyData.comeBackDailyRewards.Count; i++)
        {
            ComeBackDailyRewardsConfigData itemData = comeBackDailyData.comeBackDailyRewards[i];
            LGuiRootMgr qiandao;
            Vector2 iconSize = new Vector2(120f, 120f);
            // Index 6, the seventh entry, uses the M_qiandaoday7 prefab with 150x150 cells; every
            // other entry uses M_qiandao with 120x120 cells.
            if (i == 6)
            {
                iconSize = new Vector2(150f, 150f);
                qiandao = LGuiGlobal.Mgr.CreateModule(rootMgr.Get("leijiqiandaoUIContent"), "M_qiandaoday7", sortingLayerName: rootMgr.mSortingLayerName);
            }
            else
            {
                qiandao = LGuiGlobal.Mgr.CreateModule(rootMgr.Get("leijiqiandaoUIContent"), "M_qiandao", sortingLayerName: rootMgr.mSortingLayerName);
            }
            var rewardList = new List<LGuiRootMgr>();

            for (int j = 0; j < itemData.comeBackDailyRewardsItems.Count; j++)
            {
                // Each cell shows the item's pic, and its label is the count followed directly by
                // the unit string.
                var realItem = itemData.comeBackDailyRewardsItems[j];
                var reward = LGuiGlobal.Mgr.CreateModule(qiandao.Get("RewardList"), "M_huigui_reward", sortingLayerName: rootMgr.mSortingLayerName);
                reward.GetComponent<RectTransform>().sizeDelta = iconSize;
                (reward.Get("icon") as LGuiImage).ImageName = realItem.pic;
                (reward.Get("text_icon1") as LGuiText).Text = realItem.count +realItem.unit;
                // Only the smaller cards move the count label's x to 7, keeping its prefab y.
                if (i != 6)
                {
                    reward.Get("text_icon1").GetComponent<RectTransform>().anchoredPosition = new Vector2(7f, reward.Get("text_icon1").GetComponent<RectTransform>().anchoredPosition.y);
                }
                rewardList.Add(reward);
            }
            (qiandao.Get("text_day") as LGuiText).Text = "第" + itemData.days + "天";

            qianDaoDic.Add(itemData.days, new QianDaoData()
            {
                lGuiRootMgr = qiandao,
                rewardList = rewardList
            });
        }
    }

    public override void RefreshHandler(object data)
    {
        var refreshData = data as ComeBackDailyData;
        foreach (var itemData in refreshData.comeBackDailyRewards)
        {
            if (qianDaoDic.TryGetValue(itemData.days, out var value))
            {
                // Each refresh first registers a click with no handler and only the click sound;
                // only the claimable card below then gets OnBtnGetRewardClick.
                value.lGuiRootMgr.Get("di_qiandao").AddOnClick(null, null, soundName: SoundName.clickInterface);
                // Example with receiveCounts 2: days 1 and 2 show yilingqu, day 3 is the
                // candidate, and days 4 onward stay plain. Day 3 is highlighted and clickable only
                // when isTodayReward is true; otherwise it looks like a future day.
                if (itemData.days <= refreshData.receiveCounts)
                {
                    value.lGuiRootMgr.Get("select_qiandao").gameObject.SetActive(false);
                    value.lGuiRootMgr.Get("yilingqu").gameObject.SetActive(true);
                }
                else if (itemData.days == refreshData.receiveCounts + 1)
                {
                    if (refreshData.isTodayReward)
                    {
                        value.lGuiRootMgr.Get("select_qiandao").gameObject.SetActive(true);
                        value.lGuiRootMgr.Get("select_qiandao").SetTweenType(TweenType.ScaleLoop).PlayTween();
                        value.lGuiRootMgr.Get("yilingqu").gameObject.SetActive(false);
                        value.lGuiRootMgr.Get("di_qiandao").AddOnClick(OnBtnGetRewardClick
                               , itemData.days
                               , BtnAnimType.Scale
                               , ClickType.Open
                               , SoundName.clickInterface);
                    }
                    else
                    {
                        value.lGuiRootMgr.Get("select_qiandao").gameObject.SetActive(false);
                        value.lGuiRootMgr.Get("yilingqu").gameObject.SetActive(false);
                    }
                }
                else
                {
                    value.lGuiRootMgr.Get("select_qiandao").gameObject.SetActive(false);
                    value.lGuiRootMgr.Get("yilingqu").gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnBtnGetRewardClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The day argument goes only to the BI report; OnGetTodayRewardCall carries no arguments.
        OnGetTodayRewardCall?.Invoke();
        var day = (int)Arguments;
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDK.TalnotiaSDKBI.UI_CBDayLogin.ToString(),new List<string>(){day + ""});
    }
}
