/*
 * Defines the seven-day check-in records that sevendays_checkinSvrCmd fills, and handles the daily
 * login response. dailyloginSvrCmd ignores error responses and copies the accumulated and
 * last-received day counts into the daily login data. It marks each configured reward as claimable
 * or not, and raises the game data's can-receive flag if any reward is claimable. It then sends
 * RefreshNewDailyCheck; when the action is receive, it also plays a sound, opens the prize panel
 * with the rewarded items and sends HideNewDailyCheck.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;
using System.Collections.Generic;

public class SevenDaysData
{
    public bool todayCheckIn;
    public int checkInDays;//累积签到天数
    public int checkInOk;//新增
    public List<DaysRewardsData> daysRewards;
    public string action;
}

public class DaysRewardsData
{
    public int days;
    public string desc;
    public int state;
    public List<ItemData> items;//物品
}

public class ItemData
{
    public int count;
    public string itemId;
    public string pic;
    public string unit;
}

public class dailyloginSvrCmd : SimpleCommand
{
    private GameDataProxy gameDataProxy;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // Without GameDataProxy the handler cannot go on, so the current scene name is logged and
        // an exception stops it here.
        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            UnityEngine.Debug.LogError(SceneMgr.Instance.CurrentSceneName);
            throw new Exception(GameDataProxy.NAME + "is null");
        }
        JsonResponse resp = (JsonResponse)notification.Body;
        JsonData data = resp.data["result"];
        //注意后端可能会返回null 
        if (resp.data["error"] != null)
        {
            return;
        }
        DailyLoginData dailyLoginData = ApplicationFacade.Instance.RetrieveProxyAndRegister<DailyLoginProxy>().GetData;
        dailyLoginData.accumulateDays = data["accumulateDays"].ToInt32();
        dailyLoginData.lastReceiveDays = data["lastReceiveDays"].ToInt32();

        dailyLoginData.dailyLoginRewards = GameConstDataMgr.dailyLoginRewardList;
        // The flag is cleared first so that it ends up true only when the loop below finds at
        // least one claimable reward.
        gameDataProxy.UpdateDailyCanReceive(false);
        //更新数据
        for (int i = 0; i < dailyLoginData.dailyLoginRewards.Count; i++)
        {
            DailyLoginRewardsData loginReward = dailyLoginData.dailyLoginRewards[i];
            // A reward is claimable when its day is past the last received day and within the
            // accumulated days; for example, lastReceiveDays 2 and accumulateDays 4 mark days 3
            // and 4.
            if (loginReward.days > dailyLoginData.lastReceiveDays && loginReward.days <= dailyLoginData.accumulateDays)
            {
                loginReward.status = true;
                gameDataProxy.UpdateDailyCanReceive(true);
            }
            else
            {
                loginReward.status = false;
            }
        }
        dailyLoginData.action = data["action"].ToString();//receive,query
        SendNotification("RefreshNewDailyCheck", dailyLoginData);
        if (data["action"].ToString() == "receive")
        {
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.commonRewardInterface, SoundType.Fx);
            var d = new ShowRewardData();
            d.rewardList = new List<RewardDetail>();
            for (int i = 0; i < dailyLoginData.dailyLoginRewards.Count; i++)
            {
                DailyLoginRewardsData loginReward = dailyLoginData.dailyLoginRewards[i];
                int days = loginReward.days;
                // This range also includes the day equal to lastReceiveDays: with the same 2 and
                // 4, items from days 2, 3 and 4 all go into the panel.
                if (days >= dailyLoginData.lastReceiveDays && days <= dailyLoginData.accumulateDays)
                {
                    for (int k = 0; k < loginReward.items.Count; k++)
                    {
                        var item = loginReward.items[k];
                        d.rewardList.Add(new RewardDetail()
                        {
                            isLguiImage = true,
                            picUrl = item.pic,
                            count = item.count,
                            unit = item.unit
                        });
                    }
                }
            }
            ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", new PrizeTipsData()
            {
                prizeTipsType = PrizeTipsType.NormalBtnNeedClick,
                showRewardData = d,
                HeadImg = "Commond_UI1_57"
            }, UIManager.UIOpenAction.DestorySameLayer, false);


            SendNotification("HideNewDailyCheck");
        }
    }
}
