/*
 * Sends a client get_data request for the current account. It reads the user id from the
 * AccountProxy, builds the command JSON with a fixed API version, game id and message version, and
 * sends it. A missing AccountProxy throws a NullReferenceException.
 */
using PureMVC.Interfaces;
using UnityEngine;
using LitJson;

public class getSaveDataCliCmd : PureMVC.Patterns.Command.SimpleCommand
{

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        AccountData accountData = (Facade.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
        JsonData jsonData = JsonData.New();
        jsonData["cmd"] = (JsonData)"client";
        jsonData["apiVersion"] = (JsonData)5;
        JsonData paramsData = JsonData.New();
        jsonData["params"] = paramsData;
        paramsData["userId"] = (JsonData)accountData.userId;
        paramsData["gameId"] = (JsonData)9999;
        paramsData["intClientId"] = (JsonData)GameConnectDef.intClientId;
        paramsData["msgVer"] = (JsonData)2;
        paramsData["action"] = (JsonData)"get_data";
        new JsonRequest(jsonData).Send();
    }
}
