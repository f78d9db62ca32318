/*
 * Sends a happybag5 request whose action comes from the TaskGetRewardData body, together with the
 * logged-in user id and fixed client fields.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class happyBagCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        AccountData data = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;

        TaskGetRewardData reward = notification.Body as TaskGetRewardData;
        JsonData jd = new JsonData()
        {
            ["cmd"] = "happybag5",
            ["apiVersion"] = 5,
        };

        JsonData sd = new JsonData();
        jd["params"] = sd;
        sd["userId"] = data.userId;
        sd["gameId"] = 9999;
        sd["intClientId"] = GameConnectDef.intClientId;
        sd["msgVer"] = 2;
        sd["action"] = reward.action;
        // Task fields are sent only with getreward, holdon, share_dahu and readaddsreward; any
        // other action is sent alone. kindId goes out under the key itemId.
        if (reward.action == "getreward" || reward.action == "holdon" || reward.action == "share_dahu" || reward.action == "readaddsreward")
        {
            sd["taskId"] = reward.taskId;
            sd["itemId"] = reward.kindId;
            sd["double"] = reward.isDouble;
        }
   

        new JsonRequest(jd).Send();
    }
}
