/*
 * 应答创建成功协议。
 * */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
using UnityEngine;

public class CreateTableOkSvrCmd : SimpleCommand
{
    /// <summary>
    /// execute the CreateTableOkSvrCmd.
    /// </summary>
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // The body is expected to be a JsonResponse whose result object carries gameId, roomId,
        // tableId, ftId and playMode.
        JsonData jd = (notification.Body as JsonResponse).data["result"];
        int gameId = jd["gameId"].ToInt32();
        long roomId = jd["roomId"].ToLong();
        long tableId = jd["tableId"].ToLong();
        string ftId = jd["ftId"].ToString();   //创建牌桌后获得的带密码牌桌号
        string playMode = jd["playMode"].ToString();

        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            Debug.LogError("roomProxy is null");
            return;
        }
        // A fresh FriendRoomData replaces any earlier one, so round counts and vote flags from a
        // previous table are not carried over. Only the five fields read above are filled.
        FriendRoomData curFriendRoomData = new FriendRoomData();
        curFriendRoomData.gameId = gameId;
        curFriendRoomData.roomId = roomId;
        curFriendRoomData.tableId = tableId;
        curFriendRoomData.playMode = playMode;
        curFriendRoomData.ftId = ftId;
        roomProxy.GetData.friendRoomData = curFriendRoomData;


        // The same selection object is passed as both first arguments, with roomId as the selected
        // room and playMode as the mode name, to enter the table just created.
        EnterTableManager.SelectRoomData selectRoomData = new EnterTableManager.SelectRoomData();
        selectRoomData.selectRoomId = roomId;
        selectRoomData.modeName = playMode;
        MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectRoomData, selectRoomData, null);
    }
}
