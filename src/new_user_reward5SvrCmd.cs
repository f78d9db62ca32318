/*
 * Handles a new-user reward server response by branching on result.action. A receive action
 * updates the chip balance. A receive_finish_teach action may send a wear request for the first
 * avatar before sending ReceiveReward. A query_finish_teach action builds a reward list of coins
 * and avatar items and opens the prize panel, whose confirm button sends receive_finish_teach.
 * Errors on a query end in ReceiveReward without showing the panel.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;
using System.Collections.Generic;

public class new_user_reward5SvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        JsonResponse jsonResponse = (JsonResponse)notification.Body;

        JsonData JsonValue = jsonResponse.data["result"];

        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxy("RoleProxy") as RoleProxy;

        // A response-level error on a query hides the loader and sends ReceiveReward with a
        // message before any result fields are used.
        if (JsonValue["action"] != null && JsonValue["action"].ToString() == "query_finish_teach")
        {
            if (jsonResponse.data["error"] != null)
            {
                SendNotification("HideTipsLoading");
                SendNotification("ReceiveReward", "已经领取过新手引导奖励");
                return;
            }
        }

        if (JsonValue["action"] != null)
        {
            if (JsonValue["action"].ToString() == "receive" && JsonValue["chip"] != null)
            {
                // Only the chip amount is passed; the other two arguments are given as -1.
                roleProxy.UpdateMoney(JsonValue["chip"].ToLong(), -1, -1);
            }
            else if (JsonValue["action"].ToString() == "receive_finish_teach")
            {
                // Only the first element of the first avatar entry is used as the item id to wear.
                if (JsonValue["avatar"] != null && JsonValue["avatar"].Count > 0)
                {
                    BagRequestData artwork = new BagRequestData();
                    artwork.action = "wear";
                    artwork.itemId = JsonValue["avatar"][0][0].ToInt32();
                    roleProxy.WearTypeProperty = RoleProxy.WearType.main;

                    SendNotification("item5List", artwork);
                }

                // Sent whether or not an avatar was found.
                SendNotification("ReceiveReward");
            }
            else if (JsonValue["action"].ToString() == "query_finish_teach")
            {
                SendNotification("ResetReceiveTimerFlag");
                SendNotification("HideTipsLoading");

                // A result-level error also ends in ReceiveReward, but with no message and no
                // panel.
                if (JsonValue["error"] != null)
                {
                    SendNotification("ReceiveReward");
                    return;
                }

                ShowRewardData showRewardData = new ShowRewardData();
                showRewardData.rewardList = new List<RewardDetail>();

                // Entries keep the response's order; one item adds a coin entry for user:chip and
                // at most one avatar entry, since the key loop stops at its first match.
                for (int i = 0; i < JsonValue["items"].Count; i++)
                {
                    JsonData item = JsonValue["items"][i];

                    if (item["itemId"].ToString() == "user:chip")
                    {
                        showRewardData.rewardList.Add(new RewardDetail()
                        {
                            isLguiImage = true,
                            picUrl = "Commond_jinbi_1",
                            count = item["count"].ToInt32(),
                            unit = "金币",
                        });
                    }

                    foreach (string key in GameConstDataMgr.avatarConfig.Keys)
                    {
                        if (item["itemId"].ToString() == key)
                        {
                            BagDetail bagDetail = new BagDetail();
                            bagDetail.itemKindId = int.Parse(key.Split(':')[1]);
                            bagDetail.itemNum = item["count"].ToInt32();
                            bagDetail.time = item["count"].ToInt32();

                            showRewardData.rewardList.Add(new RewardDetail()
                            {
                                isLguiImage = true,                                
                                picUrl = GameConstDataMgr.avatarConfig[key].rewardPicUrl,
                                count = item["count"].ToInt32(),
                                preDes = GameConstDataMgr.avatarConfig[key].itemName + "时装",
                                unit = "天",
                            });
                            break;
                        }
                    }
                }

                // Confirming sends receive_finish_teach and reports 20017; 20016 is reported once
                // the panel opens. Adding "" turns each number into a string.
                ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData()
                {
                    isShowUIHand = true,
                    prizeTipsType = PrizeTipsType.NormalBtnNeedClick,
                    showRewardData = showRewardData,
                    yesCallBack = () =>
                    {
                        SendNotification("receive_finish_teach");
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(20017 + "");
                    },
                }, UIManager.UIOpenAction.DestorySameLayer, false);

                MonoSingleton<TalnotiaSDK>.Instance.BIReport(20016 + "");
            }
        }
    }
}
