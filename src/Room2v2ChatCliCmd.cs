/*
 * Sends a chat message to the current 2v2 group as a hall_room request, copying content type and
 * content from the ChatData carried in the notification.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using Msg.ClientMessage;

public class Room2v2ChatCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The direct cast throws if the body is not a ChatData. No room id is sent, only the group
        // id stored on RoomData.
        UIRoom2v2ChatMediator.ChatData cd = (UIRoom2v2ChatMediator.ChatData)(notification.Body);

        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        RoomData rd= (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy).GetData;
        
        JsonData jd = JsonData.New();
        jd["cmd"] = "hall_room";
        jd["apiVersion"] = NetApiVersion.Ver5;      
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        jdp["userId"] = accountData.userId;
        jdp["gameId"] = GameRoomType.TwoVsTwoHallGameId;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        jdp["action"] = FriendRoomAction.chat;
        jdp["roomType"] = GameRoomType.TwoVsTwoRoom;
        jdp["groupId"] = rd.room2v2GroupData.groupID;
        jdp["contentType"] = cd.contentType;
        jdp["content"] = cd.content;

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
