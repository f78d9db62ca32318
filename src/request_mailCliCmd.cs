/*
 * Asks the server for the current user's system mails with a message5 request carrying action list
 * and typeid 2, sent without a mail id.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class request_mailCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        AccountData accountData = accountProxy.GetData;

        JsonData sendData = JsonData.New();
        sendData["cmd"] = "message5";
        sendData["apiVersion"] = 5;

        JsonData paramsData = JsonData.New();
        sendData["params"] = paramsData;
        paramsData["userId"] = accountData.userId;
        paramsData["gameId"] = GameRoomType.HallGameId;
        paramsData["intClientId"] = GameConnectDef.intClientId;
        paramsData["msgVer"] = 2;
        paramsData["action"] = "list";
        // The reply carries action list, which messageSvrCmd turns into MailInfoData and passes on
        // in RefreshSytemMails.
        paramsData["typeid"] = 2;


        JsonRequest jsonRequest = new JsonRequest(sendData);
        jsonRequest.Send();
    }
}
