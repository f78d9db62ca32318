/*
 * Sends a ready or cancel-ready request for the current 2v2 group, with the ready state and
 * captaincy taken from a Room2v2RequestReadyData body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using Msg.ClientMessage;

/// <summary>
/// 房主发送请求 准备/取消准备
/// </summary>
public class Room2v2ReadyCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // A body of another type makes rrd null, and the first access to rrd throws.
        Room2v2RequestReadyData rrd = notification.Body as Room2v2RequestReadyData;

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
        jdp["action"] = FriendRoomAction.ready;

        // Only the captain sends the real room id. Any other member sends 0; for example, a
        // non-captain whose data holds roomID 12345 still sends roomId 0.
        if (rrd.isCaptain)
        {
            jdp["roomId"] = rrd.roomID;
        }
        else
        {
            jdp["roomId"] = 0;
        }
        
        jdp["roomType"] = GameRoomType.TwoVsTwoRoom;
        jdp["groupId"] = rd.room2v2GroupData.groupID;
        jdp["ready"] = rrd.readyState;

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
