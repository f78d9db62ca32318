/*
 * Sends a hall_room enter request for the group id given as the notification's string body, not
 * the group already stored on RoomData.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using Msg.ClientMessage;

/// <summary>
/// 发送进入房间联众
/// </summary>
public class Room2v2EnterCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // A non-string body throws InvalidCastException here, while a null body passes the cast
        // and is sent as the group id.
        string enterGroupID = (string)(notification.Body);

        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        RoomData rd = (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy).GetData;
        string groupId = (string)notification.Body;

        JsonData jd = JsonData.New();
        jd["cmd"] = "hall_room";
        jd["apiVersion"] = NetApiVersion.Ver5;
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        jdp["userId"] = accountData.userId;
        jdp["gameId"] = GameRoomType.TwoVsTwoHallGameId;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        jdp["action"] = FriendRoomAction.enter;
        jdp["roomType"] = GameRoomType.TwoVsTwoRoom;
        jdp["groupId"] = enterGroupID;

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
