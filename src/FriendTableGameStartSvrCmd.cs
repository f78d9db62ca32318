/*
 * Handles the game-start server reply. When the room is a friend room, it copies the current and
 * total round counts into FriendRoomData, marks the round as PLAYING, sends the "局数 cur / total"
 * label, shows the buttons and hides the friend room info panel. The base table-start handling
 * then runs in every case.
 */
using LitJson;

public class FriendTableGameStartSvrCmd : table_game_startSvrCmd
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        JsonData result = ((JsonResponse)notification.Body).data["result"];

        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

        if (roomProxy == null)
        {
            UnityEngine.Debug.LogError("roomProxy is null");
        }
        else if (roomProxy.GetData.IsFriendRoomType())
        {
            // Example: curCount 3 and totalCount 8 produce the label "局数 3 / 8".
            int curCount = result["curCount"].ToInt32();
            int totalCount = result["totalCount"].ToInt32();

            roomProxy.GetData.friendRoomData.curCount = curCount;
            roomProxy.GetData.friendRoomData.totalCount = totalCount;
            roomProxy.GetData.friendRoomData.roundState = FriendRoomrRoundState.PLAYING;

            SendNotification("ShowJushu", "局数 " + curCount + " / " + totalCount);

            ApplicationFacade.Instance.SendNotification("ShowSomeButton", true);
            ApplicationFacade.Instance.SendNotification("HideFriendRoomInfoPanel");
        }

        // This call is reached even when roomProxy is null or the room is not a friend room; those
        // cases skip only the friend-room extras above.
        base.Execute(notification);
    }
}
