/*
 * Builds an olduser_task request (API version 5, client id) whose params object carries the
 * account's user id, fixed game and message-version fields and the action string from the
 * notification body, then sends it.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

public class OldUserCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        string action = (string)notification.Body;
        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        AccountData accountData = accountProxy.GetData;
        JsonData data = new JsonData();
        data["cmd"] = "olduser_task";
        data["apiVersion"] = 5;
        data["clientId"] = GameConnectDef.clientId;
        var msgData = new JsonData();
        data["params"] = msgData;
        msgData["userId"] = accountData.userId;
        msgData["gameId"] = 9999;
        msgData["intClientId"] = GameConnectDef.intClientId;
        msgData["msgVer"] = 2;
        msgData["action"] = action;
        var jsonReq = new JsonRequest(data);
        jsonReq.Send();
    }
}
