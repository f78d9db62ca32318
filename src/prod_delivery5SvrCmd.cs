/*
 * Handles a delivery response after a purchase. It turns the delivered asset pairs into a reward
 * list and marks newly seen bag items. It then refreshes store and bag data through follow-up
 * notifications and ends by passing the product id and rewards to ChargeCmd.ChargeSuccess. When
 * either error field is present, nothing after the error checks runs.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

public class prod_delivery5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse resp = notification.Body as JsonResponse;
        RoleProxy roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;

        JsonData respBodyData = resp.data["result"];

        JsonData assetItems = respBodyData["assetItems"];
        ShowRewardData showRewardData = new ShowRewardData();
        showRewardData.rewardList = new List<RewardDetail>();

        // An error inside the result returns before any notification is sent, so the store and bag
        // are not refreshed.
        if (respBodyData["error"] != null)
        {
            Debug.LogError(respBodyData["error"]["info"].ToString());
            return;
        }

        if (resp.data["error"] != null)
        {
            Debug.LogError(resp.data["error"]["info"].ToString());
            return;
        }
        // Each asset item is an [id, count] pair, for example ["item:1005", 3].
        for (var i = 0; i < assetItems.Count; i++)
        {
            var itemId = assetItems[i][0].ToString();
            if (itemId.StartsWith("item:"))
            {
                // Only ids of the form "item:<int>" are tracked as new. "item:1005" gives kind
                // 1005, which is added to newItemListConfig only if no bag entry has that kind and
                // the list does not hold it already.
                int itemKindId = -1;
                if (int.TryParse(itemId.Split(':')[1], out itemKindId))
                {
                    var exit = false;
                    if (roleProxy.GetData.bagData != null && roleProxy.GetData.bagData.details != null)
                    {
                        for (var j = 0; j < roleProxy.GetData.bagData.details.Count; j++)
                        {
                            if (roleProxy.GetData.bagData.details[j].itemKindId == itemKindId)
                            {
                                exit = true;
                            }
                        }
                    }                    
                    if (!GameConstDataMgr.newItemListConfig.Contains(itemKindId) && !exit)
                    {                       
                        GameConstDataMgr.newItemListConfig.Add(itemKindId);
                    }
                }
            }

            // One id can produce both an item reward and an avatar reward if it appears in both
            // configs. Item counts are read as long.
            if (GameConstDataMgr.itemConfig.ContainsKey(itemId))
            {                
                var t1 = new RewardDetail()
                {
                    isLguiImage = true,
                    picUrl = GameConstDataMgr.itemConfig[itemId].picUrl,
                    count = assetItems[i][1].ToLong(),
                    unit = GameConstDataMgr.itemConfig[itemId].unit
                };
                showRewardData.rewardList.Add(t1);
            } 

            // Avatar matching scans the keys and stops at the first equal one. int.Parse throws if
            // that key lacks a colon or an integer after it.
            foreach (var s in GameConstDataMgr.avatarConfig.Keys)
            {
                if (itemId == s)
                {
                    BagDetail avatarData = new BagDetail();
                    avatarData.itemKindId = int.Parse(s.Split(':')[1]);
                    avatarData.itemNum = assetItems[i][1].ToInt32();
                    avatarData.time = assetItems[i][1].ToInt32();
                    var t2 = new RewardDetail()
                    {
                        isLguiImage = true,
                        picUrl = GameConstDataMgr.avatarConfig[s].rewardPicUrl,
                        count = assetItems[i][1].ToInt32(),
                        preDes = GameConstDataMgr.avatarConfig[s].itemName + "时装",
                        unit = "天"
                    };
                    showRewardData.rewardList.Add(t2);
                    break;
                }
            }
        }

        // Asks for fresh store history and tab data, and later a full bag list with itemId -1,
        // before the rewards go to ChargeSuccess.
        SendNotification("store5CliCmd", new Store5CliData() { action = "history" });
        SendNotification("store5CliCmd", new Store5CliData() { action = "ui" });

        SendNotification("CliComeBackDailyLogin", "productInfo");

        SendNotification("HideStoreBuyUI");

        SendNotification("HideTipsLoading");
        
        BagRequestData reqData = new BagRequestData();
        reqData.action = "list";
        reqData.itemId = -1;
        SendNotification("item5List", reqData);

        ChargeCmd.ChargeSuccess(respBodyData["prodId"].ToString(), showRewardData);
    }
}
