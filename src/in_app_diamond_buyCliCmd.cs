/*
 * Sends a store5 request with the action in_app_diamond_buy for one unit of a product. The product
 * id comes from the notification body, which must be a string, and the user id comes from
 * AccountProxy.
 */
using PureMVC.Patterns.Command;
using LitJson;
using UnityEngine;
using PureMVC.Interfaces;

public class in_app_diamond_buyCliCmd : SimpleCommand
{
    //购买砖石
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;

        string id = (string)notification.Body;
        AccountData accountData = accountProxy.GetData;

        JsonData jd = JsonData.New();
        jd["cmd"] = "store5";
        jd["apiVersion"] = 5;
        JsonData data = JsonData.New();
        jd["params"] = data;

        data["userId"] = accountData.userId;
        // gameId is sent as a number here, while store5CliCmd sends it as the string "9999".
        data["gameId"] = 9999;
        data["intClientId"] = GameConnectDef.intClientId;
        data["msgVer"] = 2;
        data["action"] = "in_app_diamond_buy";
        data["realGameId"] = 9999;
        data["prodCount"] = 1;
        data["prodId"] = id;
        new JsonRequest(jd).Send();
    }
}
