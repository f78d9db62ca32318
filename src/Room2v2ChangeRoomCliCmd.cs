/*
 * Sends a hall_room change_room request for the 2v2 room type. The target room id comes from the
 * notification body, and the user and group ids come from the account and room proxies.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using Msg.ClientMessage;

public class Room2v2ChangeRoomCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The body must be a boxed long; a boxed int or any other type throws InvalidCastException
        // on unboxing.
        long roomID = (long)(notification.Body);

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
        jdp["action"] = FriendRoomAction.change_room;
        jdp["roomId"] = roomID;
        jdp["roomType"] = GameRoomType.TwoVsTwoRoom;
        jdp["groupId"] = rd.room2v2GroupData.groupID;

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
