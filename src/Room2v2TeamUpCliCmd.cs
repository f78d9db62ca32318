/*
 * Broadcasts a 2v2 team-up message as a notice5 channel_chat request on channel 4, with an extInfo
 * block naming the room type, mode, game id and the current group id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using UnityEngine;
using Msg.ClientMessage;

/// <summary>
/// 发送广播
/// </summary>
public class Room2v2TeamUpCliCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // A body of another type makes rd null, and reading rd.content throws. Here rd is the
        // request data, while r2v2 is the room data.
        Room2v2ReqTeamUpData rd = notification.Body as Room2v2ReqTeamUpData;

        AccountData accountData = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;
        RoomData r2v2 = (Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy).GetData;
        RoleData roleDate = (Facade.RetrieveProxy("RoleProxy") as RoleProxy).GetData;
        GameDataProxy gamePorxy=(Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy);

        JsonData jd = JsonData.New();
        jd["cmd"] = "notice5";
        jd["apiVersion"] = NetApiVersion.Ver5;
        JsonData jdp = JsonData.New();
        jd["params"] = jdp;
        jdp["userId"] = accountData.userId;
        jdp["gameId"] = GameRoomType.TwoVsTwoHallGameId;
        jdp["intClientId"] = GameConnectDef.intClientId;
        jdp["msgVer"] = 2;
        jdp["action"] = NoticeAction.channel_chat;
        jdp["channel"] = 4;
        jdp["content"] = rd.content;

        // marqueeId is left out of the request entirely when no GameDataProxy is registered.
        if (gamePorxy!= null)
        {
            jdp["marqueeId"] = gamePorxy.GetData.vMarqueeId;
        }
        //新增加extInfo 字段
        JsonData extInfo = JsonData.New();
        // extInfo carries fixed mode and game id values, separate from the 2v2 hall id used as
        // gameId in params.
        extInfo["roomType"] = GameRoomType.TwoVsTwoRoom;
        extInfo["gameMode"] = "xueliu";
        extInfo["gameId"] = 201;
        extInfo["groupId"] = r2v2.room2v2GroupData.groupID;
        jdp["extInfo"] = extInfo;

        JsonRequest jr = new JsonRequest(jd);
        jr.Send();
    }
}
