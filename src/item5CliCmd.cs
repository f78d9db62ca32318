/*
 * Sends an item5 bag request with the action named in the BagRequestData body, such as list or
 * wear.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class item5CliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        BagRequestData data = notification.Body as BagRequestData;
        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        JsonData jd = JsonData.New();

        jd["cmd"] = "item5";
        jd["apiVersion"] = 5;
        jd["clientId"] = GameConnectDef.clientId;

        JsonData sd = JsonData.New();
        jd["params"] = sd;
        sd["userId"] = accountData.userId;
        sd["gameId"] = 9999;
        sd["intClientId"] = GameConnectDef.intClientId;
        sd["msgVer"] = 2;
        sd["action"] = data.action;

        // An itemId of -1 means no item: for example, action list with itemId -1 sends no itemId
        // key at all.
        if (data.itemId != -1)
        {
            sd["itemId"] = data.itemId;
        }

        new JsonRequest(jd).Send();
    }
}
