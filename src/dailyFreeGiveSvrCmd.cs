/*
 * Handles the daily free-give server response. When a dailyFreeGive block is present, it copies
 * the block's five counters into a DailyFreeGive object, sets the GameDataProxy flag from
 * canRecieveFreeGive and broadcasts RefreshDaily. It then needs RoleProxy; if that is missing, it
 * logs the current scene name and stops. A successful receive sends ReceiveDailyGiveSuccess, opens
 * the prize panel with the deltaChip amount and, when finalChip is present, stores that total in
 * RoleProxy and refreshes the money text.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

public class dailyFreeGiveSvrCmd : PureMVC.Patterns.Command.SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        var result = ((JsonResponse)notification.Body).data["result"];
        if (result["dailyFreeGive"] != null)
        {
            DailyFreeGive dailyFreeGive = new DailyFreeGive();
            dailyFreeGive.dailyFreeGiveCountConf = result["dailyFreeGive"]["dailyFreeGiveCountConf"].ToInt32();
            dailyFreeGive.dailyFreeGiveAmountConf = result["dailyFreeGive"]["dailyFreeGiveAmountConf"].ToInt32();
            dailyFreeGive.dailyFreeGiveLimitConf = result["dailyFreeGive"]["dailyFreeGiveLimitConf"].ToInt32();
            dailyFreeGive.freeGiveCountLeft = result["dailyFreeGive"]["freeGiveCountLeft"].ToInt32();
            dailyFreeGive.canRecieveFreeGive = result["dailyFreeGive"]["canRecieveFreeGive"].ToInt32();
            // Only the value 1 counts as receivable; any other number sets the flag to false.
            ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>().UpdateFreeGive(dailyFreeGive.canRecieveFreeGive == 1);
            SendNotification("RefreshDaily", dailyFreeGive);
        }

        Facade.RetrieveProxy(GameTableProxy.NAME);
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            Debug.LogError("roleProxy is null ");
            return;
        }

        // The action string must match "recieve" exactly, case included, and ok must be 1;
        // otherwise the method ends without touching money or opening the panel.
        if (result["action"] != null && result["action"].ToString().Equals("recieve") && result["ok"].ToInt32() == 1)
        {
            SendNotification("ReceiveDailyGiveSuccess");
            if(result["ok"].ToInt32() == 1)
            {
                ShowRewardData showRewardData = new ShowRewardData();
                showRewardData.rewardList = new List<RewardDetail>();
                // The reward list holds a single gold entry whose count is deltaChip.
                showRewardData.rewardList.Add(new RewardDetail(){ isLguiImage = true, picUrl = "Commond_jinbi_2", count = result["deltaChip"].ToInt32(), unit = "金币" });
                ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData { prizeTipsType = PrizeTipsType.Fixed, showRewardData = showRewardData, HeadImg = "Commond_UI1_57" }, UIManager.UIOpenAction.DestorySameLayer, false);
            }
            else
            {
                Debug.LogError("领取救济金失败");
                return;
            }

            //更新金额显示
            if (result["finalChip"] != null)
			{
				// finalChip is the new total rather than a delta, so UpdateMoney receives it
				// directly, and the same single value goes into the refresh list.
				List<long> moneyList = new List<long>();
				roleProxy.UpdateMoney(result["finalChip"].ToLong());
				moneyList.Add(result["finalChip"].ToLong());
				ApplicationFacade.Instance.SendNotification("RefreshTextMoney", new TxMoneyData { moneys = moneyList });
            }
        }
    }
}
