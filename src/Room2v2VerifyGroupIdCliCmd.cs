/*
 * Sends a hall_room info request for a group id given as the string body, using a fixed gameId of
 * 9999 instead of the 2v2 hall id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using Msg.ClientMessage;

/// <summary>
/// 发送验证联众ID命令
/// </summary>
public class Room2v2VerifyGroupIdCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        // The id comes from the body, not from RoomData, so a group id can be checked before it is
        // stored.
        string groupId = (string)notification.Body;

        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        RoomData rd = (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy).GetData;
        
        JsonData jd = JsonData.New();
        jd["cmd"] = "hall_room";
        jd["apiVersion"] = NetApiVersion.Ver5;
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        jdp["userId"] = accountData.userId;
        jdp["gameId"] = 9999;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        jdp["action"] = "info";
        jdp["roomType"] = GameRoomType.TwoVsTwoRoom;
        jdp["groupId"] = groupId;

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
