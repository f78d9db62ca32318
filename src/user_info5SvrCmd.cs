/*
 * Handles the personal-info response. On the login scene it only copies sex, chip, diamond and
 * purl from result.udata into RoleProxy. Elsewhere, pending offline deliveries in
 * result.offline_notice trigger a store, history and daily-login refresh. Then ChargeSuccess is
 * called once per delivery, each with a reward list built by ReadShowRewardData.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;
/// <summary>
/// 个人中心信息返回
/// </summary>
public class user_info5SvrCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		JsonResponse resp = notification.Body as JsonResponse;

        JsonData respOfflineData = resp.data["result"]["offline_notice"];

        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();

        // The login branch returns before offline notices are looked at, so no deliveries are
        // announced while on the login scene.
        if (SceneMgr.Instance.CurrentSceneName == SceneName.Login)
        {
            JsonData udata = resp.data["result"]["udata"];

            roleProxy.GetData.sex = udata["sex"].ToInt32();
            roleProxy.GetData.chip =udata["chip"].ToLong();
            roleProxy.GetData.diamond = udata["diamond"].ToLong();
            roleProxy.GetData.purl = udata["purl"].ToString();

            return;
        }
        if(respOfflineData.Count > 0)
        {
			SendNotification("store5CliCmd", new Store5CliData() { action = "ui" });
            SendNotification("store5CliCmd", new Store5CliData() { action = "history" });

			SendNotification("CliComeBackDailyLogin", "productInfo");
            SendNotification("HideTipsLoading");

            // Each notice gets its own reward list, so rewards from two products are never merged.
            for(int i = 0; i < respOfflineData.Count; i++)
            {
                string productId = respOfflineData[i]["productId"].ToString();

                JsonData assetItems = respOfflineData[i]["assetItems"];
                ShowRewardData showRewardData = new ShowRewardData();
                showRewardData.rewardList = new System.Collections.Generic.List<RewardDetail>();

                ReadShowRewardData(showRewardData, assetItems);
                ChargeCmd.ChargeSuccess(productId, showRewardData);
            }
        }
        else
        {
            // With no pending deliveries, only the loading tip is hidden.
            SendNotification("HideTipsLoading");
        }
        
	}

    /// <summary>
    /// Appends to the caller's list rather than replacing it, reading [id, count] pairs. An id in
    /// itemConfig adds an entry with a long count. An id equal to an avatarConfig key adds an entry
    /// with an int count and a day unit, and one id can add both. Unlike prod_delivery5SvrCmd, this
    /// does no new-item marking.
    /// </summary>
    public void ReadShowRewardData(ShowRewardData showRewardData, JsonData assetItems)
    {
        for (int i = 0; i < assetItems.Count; i++)
        {
            var itemId = assetItems[i][0].ToString();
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
    }
}
