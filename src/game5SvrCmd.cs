/*
 * Handles the server reply to the game5 item request. For an error reply, code -1 is logged, codes
 * -2 and -3 become a "ChargeCommand" end-game gift charge, and any other code does nothing. For a
 * success reply, it reads deltaChip, itemId and useMaxCoin and maps the item id to a type. It then
 * tells the double panel to close with that type and shows the settlement panel.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 游戏5 服务器返回命令，使用道具
/// </summary>
public class game5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        if (roleProxy == null)
        {
            throw new Exception(" roleProxy is null");
        }

        JsonResponse resp = notification.Body as JsonResponse;
        JsonData result = resp.data["result"];
        JsonData error = resp.data["error"];

        // When error is present, result is never read.
        if (error != null)
        {
            int buffType = 0;
            string errorInfo = error["info"].ToString();

            if (error["code"] != null)
            {
                switch (error["code"].ToInt32())
                {
                    case -1:
                        Debug.LogWarning("条件不足");
                        break;
                    case -2:            // 金币太多，播广告
                        // buffType is fixed in each case before the ternary, so code -2 always
                        // sends AdWin and code -3 always sends AdLose.
                        buffType = 1;
                        SendNotification("ChargeCommand", buffType == 1 ? StoreCommonGiftUI.ShowReason.AdWin : StoreCommonGiftUI.ShowReason.AdLose, "EndGameGiftCharge");
                        break;
                    case -3:           // 金币太少，需要付费
                        buffType = 0;
                        SendNotification("ChargeCommand", buffType == 1 ? StoreCommonGiftUI.ShowReason.AdWin : StoreCommonGiftUI.ShowReason.AdLose, "EndGameGiftCharge");
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            long deltaChip = result["deltaChip"].ToLong();
            string itemId = result["itemId"].ToString();
            bool useMaxCoin = result["useMaxCoin"].ToBool();
            //获取当前游戏5道具 游戏胜负不同的情况下
            int type = -1;
            // "item:4513" gives type 1 and "item:4515" gives type 0. Any other id leaves -1, which
            // is still sent to DestroyDoublePanel.
            if (itemId.Equals("item:4513"))
            {
                type = 1;
            }
            else if (itemId.Equals("item:4515"))
            {
                type = 0;
            }

            var rewardList = new ShowRewardData
            {
                rewardList = new List<RewardDetail>()
            };
            rewardList.rewardList.Add(new RewardDetail { isLguiImage = true, picUrl = "Commond_jinbi_2", count = deltaChip, unit = "金币" });
            // The double panel is closed before the settlement panel is requested.
            SendNotification("DestroyDoublePanel", type);//弹出翻牌界面即显示结算界面

            SendNotification("ShowJieSuanPanel");
        }
    }
}
