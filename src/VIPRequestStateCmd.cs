/*
 * Sends the monthcard request with action panel to fetch VIP state. VIPReceiveServerMsgCmd has a
 * matching panel branch that rewrites VIPData.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class VIPRequestStateCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;

        JsonData jsonData = JsonData.New();
        JsonData paramsData = new JsonData();
        paramsData["userId"] = accountData.userId;
        paramsData["gameId"] = 9999;
        paramsData["intClientId"] = GameConnectDef.intClientId;
        paramsData["msgVer"] = 2;
        // This action value is the only field that differs from the award request.
        paramsData["action"] = "panel";
        jsonData["cmd"] = "monthcard";
        jsonData["apiVersion"] = 5;
        jsonData["params"] = paramsData;

        JsonRequest request = new JsonRequest(jsonData);
        request.Send();
    }
}
