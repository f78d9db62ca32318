/*
 * Sends a notice5 channel_list request for the logged-in user; the notification body is not read.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class speedUpNotice5CliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        var mBody = notification.Body;
        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        GameDataProxy gameDataProxy =Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        JsonData jd = JsonData.New();


        jd["cmd"] = "notice5";
        jd["apiVersion"] = 5;
        jd["clientId"] = GameConnectDef.clientId;

        JsonData sd = JsonData.New();
        jd["params"] = sd;
        sd["userId"] = accountData.userId;
        sd["gameId"] = 9999;
        sd["intClientId"] = GameConnectDef.intClientId;
        sd["msgVer"] = 2;
        sd["action"] = "channel_list";
        // marqueeId is added only when GameDataProxy is registered, carrying the vMarqueeId stored
        // in GameData; without the proxy the request is sent without that key.
        if (gameDataProxy != null)
        {
            sd["marqueeId"] = gameDataProxy.GetData.vMarqueeId;
        }

        new JsonRequest(jd).Send();
    }
}
