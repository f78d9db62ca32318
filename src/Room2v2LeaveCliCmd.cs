/*
 * Sends a hall_room leave request for the group id currently stored on RoomData; the notification
 * body is not read.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using Msg.ClientMessage;

public class Room2v2LeaveCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // Both proxies must be registered; if either is missing, the `as` cast yields null and the
        // GetData access throws.
        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        RoomData rd = (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy).GetData;

        JsonData jd = JsonData.New();
        jd["cmd"] = "hall_room";
        jd["apiVersion"] = NetApiVersion.Ver5;
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        jdp["userId"] = accountData.userId;
        jdp["gameId"] = GameRoomType.TwoVsTwoHallGameId;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        jdp["action"] = FriendRoomAction.leave;
        jdp["roomType"] = GameRoomType.TwoVsTwoRoom;
        jdp["groupId"] = rd.room2v2GroupData.groupID;

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
