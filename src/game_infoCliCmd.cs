/*
 * Sends a user5 game_info request for another user's info. The notification body becomes
 * reqUserId, while userId is the logged-in account's.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class game_infoCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // The cast fails unless the body is a boxed int.
        int reqUserId = (int)notification.Body;
        AccountData data = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        JsonData jd = JsonData.New();
        jd["cmd"] = "user5";
        jd["apiVersion"] = 5;
        jd["clientId"] = GameConnectDef.clientId;

        JsonData sd = JsonData.New();
        jd["params"] = sd;
        sd["userId"] = data.userId;
        sd["gameId"] = 9999;
        sd["intClientId"] = GameConnectDef.intClientId;
        sd["msgVer"] = 2;

        sd["action"] = "game_info";
        sd["reqUserId"] = reqUserId;

        new JsonRequest(jd).Send();
    }
}
