/*
 * Sends a message5 request with action receive, asking for the attachment of the mail whose id is
 * the notification body.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class receive_mail_awardCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The body must be a boxed int holding the mail's readID, otherwise the cast throws.
        int mailId = (int)notification.Body;

        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        AccountData accountData = accountProxy.GetData;

        RoomProxy _roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        RoomData _roomData = _roomProxy.GetData;

        // cmd and apiVersion come from the object initializer. params is attached next and then
        // filled with the same fields the delete request uses, apart from action.
        JsonData sendData = new JsonData()
        {
            ["cmd"]= "message5",
            ["apiVersion"] = 5,
        };

        JsonData paramsData = new JsonData();
        sendData["params"] = paramsData;
        paramsData["userId"] = accountData.userId;
        paramsData["gameId"] = GameRoomType.HallGameId;
        paramsData["intClientId"] = GameConnectDef.intClientId;
        paramsData["msgVer"] = 2;
        paramsData["action"] = "receive";
        paramsData["typeid"] = 2;
        paramsData["msgid"] = mailId;

        JsonRequest jsonRequest = new JsonRequest(sendData);
        Logger.LogError("receive_mail_awardCliCmd",new string[] { }) ;
        jsonRequest.Send();
    }
}
