/*
 * Handles the lottery server reply and keeps LotteryProxy in step with it. A "query" copies the
 * display and golden flags and the checked-in day count. A "receive" looks up the won slot in the
 * super or normal table, chosen by the stored flag, and builds a reward list. It adds the check-in
 * gift when the reply carries a chip field, then sends ShowLuckReward. RefreshLuck follows every
 * action except a receive with slot -1, which returns early.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using DG.Tweening;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class lotterySvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
	    JsonResponse jsonResponse = (JsonResponse)notification.Body;
	    JsonData result = jsonResponse.data["result"];
		LotteryProxy lotteryProxy = Facade.RetrieveProxy("LotteryProxy") as LotteryProxy;
        if (result["action"].ToString() == "query")
        {
            // Each flag is overwritten only when the reply carries it; otherwise the previous
            // value stays.
            if(result["displayLottery"] != null)
                lotteryProxy.GetData.isDiaplayLottery = result["displayLottery"].ToBool();
            if(result["isGolden"] != null)
                lotteryProxy.GetData.isSuperLottery = result["isGolden"].ToBool();
            // This count is later the key into DailyCheckInGiftDic when a receive reply arrives.
            lotteryProxy.GetData.lotteryDaysRewardData.daysCheckIn = result["daysCheckedIn"].ToInt32();
        }
        else if (result["action"].ToString() == "receive")
        {
            JsonData lotteryCheckIn = result["lottery_checkin"];
            int slotId = lotteryCheckIn["slotId"].ToInt32();
            // Slot -1 returns before RefreshLuck, so no refresh is sent for it.
            if (slotId == -1)
                return;
            ShowRewardData showRewardData = new ShowRewardData();
            showRewardData.slotId = slotId;
            LotteryDetail lotteryDetail;
            // The table is picked by isSuperLottery, as left by the last query or by a previous
            // win of the super-lottery item. A slot missing from the chosen dictionary throws
            // KeyNotFoundException.
            if(lotteryProxy.GetData.isSuperLottery)     // 超级抽奖
                lotteryDetail = lotteryProxy.GetData.SuperLotteryDic[showRewardData.slotId];
            else
                lotteryDetail = lotteryProxy.GetData.NormalLotteryDic[showRewardData.slotId];
            showRewardData.rewardList = new List<RewardDetail>();
            RewardDetail rewardData = new RewardDetail();
            rewardData.isLguiImage = true;
            rewardData.picUrl = lotteryDetail.item.pic;
            rewardData.itemId = lotteryDetail.item.itemId;
            /* 超级抽奖 */
            if(lotteryDetail.item.itemId == "user:lottery")
            {
                lotteryProxy.GetData.isSuperLottery = true;
            }
            rewardData.count = lotteryDetail.item.count;
            rewardData.unit = lotteryDetail.item.unit;
            showRewardData.rewardList.Add(rewardData);

            // 幸运抽奖 额外礼包
            if (lotteryCheckIn["checkInGift"]["chip"] != null)
            {
                if (lotteryProxy.GetData.DailyCheckInGiftDic.ContainsKey(lotteryProxy.GetData.lotteryDaysRewardData.daysCheckIn))
                {
                    RewardList da = lotteryProxy.GetData.DailyCheckInGiftDic[lotteryProxy.GetData.lotteryDaysRewardData.daysCheckIn];
                    RewardDetail rData = new RewardDetail();
                    rData.isLguiImage = true;
                    rData.picUrl = da.pic;
                    rData.count = da.items.chip;
                    rData.unit = da.items.unit;
                    showRewardData.rewardList.Add(rData);
                    TalnotiaSDK.Instance.BIReport(20073.ToString(), new List<string>() { lotteryProxy.GetData.lotteryDaysRewardData.daysCheckIn.ToString() });
                }
                else
                {
                    // When the day has no gift entry, only this log records it, and the main
                    // reward is still shown.
                    Debug.Log(" lotteryProxy.GetData.DailyCheckInGiftDic do not contain " + lotteryProxy.GetData.lotteryDaysRewardData.daysCheckIn);
                }
            }
            SendNotification("ShowLuckReward", showRewardData);
        }

        SendNotification("RefreshLuck");
    }
}
