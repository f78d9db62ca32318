/*
 * Sends a message5 request with action delete for one mail, identified by the id in the
 * notification body, for the current user.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class delete_mailCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The body must be a boxed int holding the mail's readID. A null body or another type
        // makes this cast throw.
        int mailId = (int)notification.Body;

        AccountProxy accountProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
        AccountData accountData = accountProxy.GetData;

        RoomProxy _roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        RoomData _roomData = _roomProxy.GetData;

        JsonData sendData = JsonData.New();
        sendData["cmd"] = "message5";
        sendData["apiVersion"] = 5;

        JsonData paramsData = JsonData.New();
        sendData["params"] = paramsData;
        paramsData["userId"] = accountData.userId;
        paramsData["gameId"] = GameRoomType.HallGameId;
        paramsData["intClientId"] = GameConnectDef.intClientId;
        paramsData["msgVer"] = 2;
        paramsData["action"] = "delete";
        // typeid 2 matches the value the list and receive requests send.
        paramsData["typeid"] = 2;
        paramsData["msgid"] = mailId;

        JsonRequest jsonRequest = new JsonRequest(sendData);
        jsonRequest.Send();
    }
}
