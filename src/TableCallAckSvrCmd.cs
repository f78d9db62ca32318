/*
 * On a table-call acknowledgement whose result action is "leave", clears the room proxy's
 * friend-room data and logs the change only when there was data to clear; any other action leaves
 * state unchanged.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
public class TableCallAckSvrCmd : SimpleCommand
{
    protected RoomProxy roomProxy;

    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonResponse response = (JsonResponse)notification.Body;

        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

        if (response.data["result"]["action"].ToString() == "leave")
        {
            if (roomProxy.GetData.friendRoomData != null)
            {
                roomProxy.GetData.friendRoomData = null;
                Debug.Log("Set friendRoomData = null");
            }
        }
    }
}
