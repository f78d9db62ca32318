/*
 * 发送加机器人请求。
 * */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class AddRobotCliCmd : SimpleCommand
{
    /// <summary>
    /// execute the AddRobotCliCmd.
    /// </summary>
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // Only userId is taken from the account data; it goes into the params block below.
        AccountData account = (Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy).GetData;

        //发给table的消息
        JsonData addRobotJd = JsonData.New();
        // The request is a table_call envelope: cmd, apiVersion and clientId at the top level,
        // with the action details nested under params.
        addRobotJd["cmd"] = "table_call";
        addRobotJd["apiVersion"] = 5;
        addRobotJd["clientId"] = GameConnectDef.clientId;
        JsonData jdParam = JsonData.New();
        addRobotJd["params"] = jdParam;
        jdParam["action"] = "add_robot";
        jdParam["userId"] = account.userId;
        jdParam["gameId"] = 9999;
        jdParam["intClientId"] = GameConnectDef.intClientId;
        jdParam["msgVer"] = 2;

        //设置牌桌信息
        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            Debug.LogError("roomProxy is null");
            return;
        }
        // Play mode, room and table come from the friend room stored when a table was created or
        // joined. Without it a warning is logged and the request is still sent, just without those
        // fields and the seat.
        if (roomProxy.GetData.friendRoomData != null)
        {
            jdParam["playMode"] = roomProxy.GetData.friendRoomData.playMode;
            jdParam["roomId"] = roomProxy.GetData.friendRoomData.roomId;
            jdParam["tableId"] = roomProxy.GetData.friendRoomData.tableId;
            jdParam["seatId"] = 0;
        }
        else
        {
            Debug.LogWarning("roomProxy.GetData.friendRoomData  is  null");
        }

        //发送
        JsonRequest friendRoomJsonRequest = new JsonRequest(addRobotJd);
        friendRoomJsonRequest.Send();
    }
}
