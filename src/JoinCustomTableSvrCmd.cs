/*
 * Handles the reply to joining a friend table. On a non-zero error code it clears the room's
 * FriendRoomData and stops; code -1 also shows a 2-second "room full" tip. On success it writes
 * gameId, roomId, tableId and playMode into the existing FriendRoomData and asks EnterTableManager
 * to enter that room.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

public class JoinCustomTableSvrCmd : SimpleCommand
{

    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        base.Execute(notification);
        JsonResponse response = (JsonResponse)notification.Body;
        JsonData result = response.data["result"];
        JsonData error = response.data["error"];
        // The result fields are parsed before the error check, so they must be present even in a
        // failed reply.
        int gameId = result["gameId"].ToInt32();
        long roomId = result["roomId"].ToLong();
        long tableId = result["tableId"].ToLong();
        string playModel = result["playMode"].ToString();

        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

        if (roomProxy == null)
        {
            UnityEngine.Debug.LogError("roomProxy is null");
            return;
        }

        // A missing error object, a missing code, or a code of 0 all count as success.
        if (error != null && error["code"] != null)
        {
            int errorCode = error["code"].ToInt32();

            if (errorCode != 0)
            {
                if (errorCode == -1)
                {

                    LoadingTipsData t = new LoadingTipsData();
                    t.isStopEvent = false;
                    t.timer = 2;
                    t.loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips;
                    t.text = "该房间已满员";

                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", t, UIManager.UIOpenAction.DestorySameLayer, false);
                }
                

                // Every non-zero code, including -1, is logged and ends the join with
                // friendRoomData set to null.
                UnityEngine.Debug.Log("JoinCustomTableSvrCmd code:" +errorCode);

                roomProxy.GetData.friendRoomData = null;

                return;
            }
        }

        // FriendRoomData is not created here, so it must already exist when a successful reply
        // arrives.
        FriendRoomData friendRoomData = roomProxy.GetData.friendRoomData;
        friendRoomData.gameId = gameId;
        friendRoomData.roomId = roomId;
        friendRoomData.tableId = tableId;
        friendRoomData.playMode = playModel;

        
        EnterTableManager.SelectRoomData selectRoomData_2 = new EnterTableManager.SelectRoomData();
        selectRoomData_2.selectRoomId = roomId;
        selectRoomData_2.modeName = playModel;
        // The same SelectRoomData object is passed as both of the first two arguments.
        MonoSingleton<EnterTableManager>.Instance.RequestEnterTable(selectRoomData_2, selectRoomData_2, null);
    }
}
