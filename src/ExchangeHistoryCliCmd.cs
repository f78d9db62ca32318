/*
 * Builds an exchange5 request whose nested params object asks for the history action for the
 * current account's userId, adding the client id and message version, then sends it through
 * JsonRequest. The notification body is not read.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

public class ExchangeHistoryCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        AccountData account_data = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
        JsonData json_rq = JsonData.New();
        json_rq["cmd"] = "exchange5";
        json_rq["apiVersion"] = 5;

        JsonData json = JsonData.New();
        json_rq["params"] = json;
        json["action"] = "history";
        json["userId"] = account_data.userId;
        json["gameId"] = 9999;
        json["intClientId"] = GameConnectDef.intClientId;
        json["msgVer"] = 2;

        JsonRequest request = new JsonRequest(json_rq);
        request.Send();
    }
}
