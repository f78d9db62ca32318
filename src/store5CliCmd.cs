/*
 * Builds a store5 request from a Store5CliData body: the action is always sent, and the product
 * fields are added only for coin purchases. The user id comes from AccountProxy, and the request
 * is sent as JSON.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;
using LitJson;

public class Store5CliData
{
    public string action;
    public string prodId;
    public int prodCount;
}

public class store5CliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        var bodyData = (Store5CliData)notification.Body;

        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;

        AccountData accountData = accountProxy.GetData;

        JsonData jd = JsonData.New();
        jd["cmd"] = "store5";
        jd["apiVersion"] = 5;
        JsonData data = new JsonData();
        jd["params"] = data;

        data["userId"] = accountData.userId;
        data["gameId"] = "9999";
        data["intClientId"] = GameConnectDef.intClientId;
        data["msgVer"] = 2;
        data["action"] = bodyData.action;

        // For any action other than "coinbuy", prodId and prodCount are left out even when they
        // are set in the body.
        if (bodyData.action == "coinbuy")
        {
            data["prodId"] = bodyData.prodId;
            data["prodCount"] = bodyData.prodCount;
        }
        new JsonRequest(jd).Send();
    }
}
