/*
 * Turns the action string carried by the notification into a daily_login request for the current
 * account's user, with fixed apiVersion, gameId, msgVer and double values, and sends it as JSON.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class dailyloginCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // The body must be a string; any other type makes this cast throw.
        string action = (string)notification.Body;
        AccountData data = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
        JsonData send = new JsonData();
        send["cmd"] = "daily_login";
        send["apiVersion"] = 5;
        send["clientId"] = GameConnectDef.clientId;
        JsonData parms = new JsonData();
        send["params"] = parms;
        parms["userId"] = data.userId;
        parms["gameId"] = 9999;
        parms["intClientId"] = GameConnectDef.intClientId;
        parms["msgVer"] = 2;
        parms["action"] = action;
        parms["double"] = 0;
        new JsonRequest(send).Send();
    }
}
