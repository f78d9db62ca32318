/*
 * Parses a sevendays_checkin response into a new SevenDaysData, copying each day's reward entry
 * along with its items. It sends the result as the body of RefreshNewDailyCheck, the same
 * notification that the daily login handler sends with DailyLoginData. Responses that carry an
 * error field are ignored.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System.Collections.Generic;

public class sevendays_checkinSvrCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse resp = (JsonResponse)notification.Body;
        // Read before the error check, but only used once the error field is known to be null.
        JsonData data = resp.data["result"];
        //注意后端可能会返回null 
        if (resp.data["error"] != null)
        {
            return;
        }
        SevenDaysData sevenDaysData = new SevenDaysData();
        sevenDaysData.todayCheckIn = data["todayCheckIn"].ToBool();
        sevenDaysData.checkInDays = data["checkInDays"].ToInt32();
        // checkInOk may be absent, in which case SevenDaysData keeps 0.
        if (data["checkInOk"] != null)
            sevenDaysData.checkInOk = data["checkInOk"].ToInt32();
        sevenDaysData.daysRewards = new List<DaysRewardsData>();
        for (int i = 0; i < data["daysRewards"].Count; i++)
        {
            JsonData rewardData = data["daysRewards"][i];
            DaysRewardsData daysRewardsData = new DaysRewardsData();
            daysRewardsData.days = rewardData["days"].ToInt32();
            daysRewardsData.desc = rewardData["desc"].ToString();
            daysRewardsData.state = rewardData["state"].ToInt32();
            daysRewardsData.items = new List<ItemData>();
            // Items are copied in the order the server sends them, as are the days in the outer
            // loop.
            for (int j = 0; j < rewardData["items"].Count; j++)
            {
                JsonData itemData = rewardData["items"][j];
                ItemData item = new ItemData();
                item.count = itemData["count"].ToInt32();
                item.itemId = itemData["itemId"].ToString();
                item.pic = itemData["pic"].ToString();
                daysRewardsData.items.Add(item);
            }
            sevenDaysData.daysRewards.Add(daysRewardsData);
        }
        sevenDaysData.action = data["action"].ToString();//receive,query
        SendNotification("RefreshNewDailyCheck", sevenDaysData);
    }
}
