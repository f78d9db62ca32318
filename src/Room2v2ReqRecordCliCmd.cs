/*
 * Asks the game service to create a table record for a target user. It sends a game command whose
 * gameId and playMode come from the current room's game type, not the 2v2 hall id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using Msg.ClientMessage;

public class Room2v2ReqRecordCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The body must be a boxed int; a boxed long throws InvalidCastException on unboxing.
        int targetUserID = (int)(notification.Body);

        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        RoomData rd= (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy).GetData;
        
        JsonData jd = JsonData.New();
        jd["cmd"] = "game";
        jd["apiVersion"] = NetApiVersion.Ver5;
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        jdp["userId"] = accountData.userId;
        jdp["gameId"] = rd.gameTypeData.gameId;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        jdp["playMode"] = rd.gameTypeData.modeName;
        jdp["action"] = "create_table_record";
        jdp["roomType"] = GameRoomType.TwoVsTwoRoom;            
        jdp["targetUserId"] = targetUserID;       

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
