/*
 * Handles the monthly sign-in response. From the result object it builds MascotSignData for the
 * mascot panel and updates GameDataProxy flags. It opens a prize popup for rewardShow, and another
 * for Reward when monthreward or isFirst is set. Each section checks its own fields, so one
 * response can trigger several of them.
 */
using UnityEngine;

using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

using System.Collections.Generic;
using LitJson;

public class monthlysignSvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        JsonResponse resp = (JsonResponse)notification.Body;
        JsonData jd = resp.data["result"];
        // monthreward and isFirst default to false when absent.
        bool reward = false;
        if (jd["monthreward"] != null)
        {
            reward = jd["monthreward"].ToBool();
        }

        bool isFirst = false;
        if (jd["isFirst"] != null)
        {
            isFirst = jd["isFirst"].ToBool();
        }

        // Sign state is sent only when the result has an action field. AlreadySigned,
        // signedDayCount and accumulatedReward are then read without presence checks.
        if (jd["action"] != null)
        {
            MascotSignData mascotSignData = new MascotSignData();
            mascotSignData.AlreadySigned = jd["AlreadySigned"].ToBool();
            mascotSignData.signedDayCount = jd["signedDayCount"].ToInt32();
            // firstGift is read from the isFisrt field, separately from isFirst above.
            mascotSignData.firstGift = jd["isFisrt"] != null ? jd["isFisrt"].ToBool() : false;
            mascotSignData.accumulatedReward = jd["accumulatedReward"].ToInt32();
            // getaccumulatedReward stays 0 when the field is missing.
            if (jd["getaccumulatedReward"] != null)
            {
                int gettedAccumulatedReward = jd["getaccumulatedReward"].ToInt32();
                mascotSignData.getaccumulatedReward = gettedAccumulatedReward;
            }
            var gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
            gameDataProxy.UpdateFirstMascotGift(mascotSignData.firstGift);
            // The receive flag passed on is the inverse of AlreadySigned.
            gameDataProxy.UpdateZaiBaoReceive(!mascotSignData.AlreadySigned);
            SendNotification("RefreshMascotDaily", mascotSignData);
        }

        if (jd["rewardShow"] != null)
        {
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.commonRewardInterface);
            ShowRewardData data = GetShowRewardData(jd["rewardShow"]);
            ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData()
            {
                prizeTipsType = PrizeTipsType.NormalBtnNeedClick,
                showRewardData = data,
                HeadImg = "Commond_UI1_57",
                yesCallBack = () =>
                {
                    // Confirming this popup sends the reward action first and then ChangeHat.
                    ApplicationFacade.Instance.SendNotification("MascotDailyChekin", "reward");
                    SendNotification("ChangeHat");

                }
            }, UIManager.UIOpenAction.DestorySameLayer);
        }

        if (jd["Reward"] != null && (reward || isFirst))
        {
            // Sign state is queried again before the prize is shown. The header image switches
            // when isFirst is set.
            ApplicationFacade.Instance.SendNotification("MascotDailyChekin", "query");
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.commonRewardInterface);
            ShowRewardData data = GetShowRewardData(jd["Reward"]);
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(BIReportType.Mascot_EriSunDay_Finish.ToString());
            string HeadImg = "Commond_UI1_57";
            if (isFirst)
            {
                HeadImg = "Commond_Text_zbjml";
            }
            ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData()
            {
                prizeTipsType = PrizeTipsType.NormalBtnNeedClick,
                showRewardData = data,
                HeadImg = HeadImg
            }, UIManager.UIOpenAction.DestorySameLayer);
        }
    }

    /// <summary>
    /// Builds the popup's reward list. Chip and diamond items get their icons, any other itemId
    /// gets an empty picUrl, and count is read as an int.
    /// </summary>
    private ShowRewardData GetShowRewardData(JsonData rewards)
    {
        ShowRewardData showData = new ShowRewardData();
        showData.rewardList = new List<RewardDetail>();
        for (int i = 0; i < rewards.Count; i++)
        {
            JsonData JDModifiedItem = rewards[i];
            string picUrl = "";
            if (JDModifiedItem["itemId"].Equals("user:chip"))
            {
                picUrl = "Commond_jinbi_3";
            }
            else if (JDModifiedItem["itemId"].Equals("user:diamond"))
            {
                picUrl = "Commond_zuanshi_2";
            }
            showData.rewardList.Add(new RewardDetail
            {
                isLguiImage = true,
                picUrl = picUrl,
                count = JDModifiedItem["count"].ToInt32(),
            });
        }
        return showData;
    }
}
