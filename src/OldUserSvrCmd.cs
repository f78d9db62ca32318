/*
 * Turns a come-back server reply into UI notifications. A productInfo action yields buy flags for
 * each product, sent as RefreshCBGiftBagRP. Any other reply is read as daily login state, turned
 * into ComeBackDailyData with local date strings, and sent as RefreshComeBackLoginUI. When that
 * reply is a successful receive, the command also plays a sound and opens a prize panel listing
 * the reward items of the day just claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class OldUserSvrCmd : SimpleCommand
{
    private GameDataProxy gameDataProxy;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new System.Exception(GameDataProxy.NAME + "is null");
        }

        JsonResponse response = (JsonResponse)notification.Body;

        LitJson.JsonData result = response.data["result"];
        // A non-null error entry ends handling silently, so no notification reaches the UI.
        if (response.data["error"] != null)
            return;
        if (result["action"].ToString() == "productInfo")
        {
            if (result["info"] != null)
            {
                var datas = new List<UIComeBackGiftBagHandler.ComeBackGiftBagRefreshData>();
                foreach (var prodId in result["info"].Inst_Object.Keys)
                {
                    // A value of 0 under a product id means the product can still be bought, and
                    // any other number means it cannot. Example: info {"p1":0,"p2":1} gives p1
                    // canBuy true and p2 canBuy false.
                    datas.Add(new UIComeBackGiftBagHandler.ComeBackGiftBagRefreshData
                    {
                        prodId = prodId,
                        canBuy = result["info"][prodId].ToInt32() == 0
                    });
                }
                SendNotification("RefreshCBGiftBagRP",datas);
            }
            // A productInfo reply without info also returns here, so it never falls through into
            // the daily login parsing below.
            return;
        }
        var receiveCounts = result["receiveCounts"].ToInt32();
        // Uses the same inverted convention as products: 0 from the server becomes isTodayReward
        // true. The login handler treats true as today's reward still being claimable.
        var isTodayReward = result["isTodayReward"].ToInt32() == 0;
        ComeBackDailyData comeBackDailyData = new ComeBackDailyData();
        comeBackDailyData.isTodayReward = isTodayReward;
        comeBackDailyData.receiveCounts = receiveCounts;

        var startTS = result["startTS"].ToInt32();
        var endTS = result["endTS"].ToInt32();

        // The Unix epoch is shifted to local time first, so adding the server's second counts
        // yields local dates; e.g. startTS 86400 lands one day after the local epoch.
        // ToShortDateString formats with the current culture, and UIComeBack later parses these
        // strings back with DateTime.TryParse.
        System.DateTime dateTimeStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        System.DateTime dateTimeEnd = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));

        System.DateTime startTime = dateTimeStart.AddSeconds(startTS);
        System.DateTime endTime = dateTimeEnd.AddSeconds(endTS);

        comeBackDailyData.startTime = startTime.ToShortDateString();
        comeBackDailyData.endTime = endTime.ToShortDateString();
        comeBackDailyData.comeBackDailyRewards = new List<ComeBackDailyRewardsConfigData>();

        // Only the length of the server's olduserReward array is used. Rewards come from local
        // config by index, and entries beyond the configured count are dropped, so 9 server
        // entries with 7 configured days give 7 rewards.
        for (int i = 0; i < result["olduserReward"].Count; i++)
        {
            if (i < GameConstDataMgr.ComeBackData.comeBackDailyRewards.Count)
            {
                comeBackDailyData.comeBackDailyRewards.Add(GameConstDataMgr.ComeBackData.comeBackDailyRewards[i]);
            }
        }
        // Sent for every non-product reply, including a receive, so the login tab is refreshed
        // before the prize panel opens.
        SendNotification("RefreshComeBackLoginUI", comeBackDailyData);
        // isSuccess is optional; only an explicit 1 on a receive action counts as a completed
        // claim.
        if (result["action"].ToString() =="receive" && result["isSuccess"]!= null && result["isSuccess"].ToInt32() == 1)
        {
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.commonRewardInterface, SoundType.Fx, false, true, false);
            ShowRewardData data = new ShowRewardData();
            data.rewardList = new List<RewardDetail>();

            // receiveCounts is taken as the count after the claim, so the just-claimed day is
            // config index receiveCounts - 1. This requires receiveCounts to be between 1 and the
            // configured day count.
            for (int i = 0; i < GameConstDataMgr.ComeBackData.comeBackDailyRewards[receiveCounts - 1].comeBackDailyRewardsItems.Count; i++)
            {
                ItemData real = GameConstDataMgr.ComeBackData.comeBackDailyRewards[receiveCounts - 1].comeBackDailyRewardsItems[i];

                data.rewardList.Add(new RewardDetail
                {
                    isLguiImage = true,
                    picUrl = real.pic,
                    count = real.count,
                    unit = real.unit
                });
            }
            ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData() 
            { 
                prizeTipsType = PrizeTipsType.Reward,
                showRewardData = data,
                HeadImg = "Commond_UI1_57" 
            }, UIManager.UIOpenAction.DestorySameLayer, false);
        }


    }
}
