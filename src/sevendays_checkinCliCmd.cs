/*
 * Sends a sevendays_checkin request for the current account's user, carrying the notification's
 * action string alongside fixed apiVersion, gameId, msgVer and double values.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class sevendays_checkinCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string action = (string)notification.Body;
        JsonData send = JsonData.New();
        AccountData data = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
        send["cmd"] = "sevendays_checkin";
        send["apiVersion"] = 5;
        send["clientId"] = GameConnectDef.clientId;
        JsonData parms = JsonData.New();
        send["params"] = parms;
        parms["userId"] = data.userId;
        parms["gameId"] = 9999;
        parms["intClientId"] = GameConnectDef.intClientId;
        parms["msgVer"] = 2;
        // Taken unchecked from the notification body, which must be a string or the cast above
        // throws.
        parms["action"] = action;//状态
        parms["double"] = 0;
        new JsonRequest(send).Send();
    }
}
