/*
 * Handles a player leaving a friend-room table in two passes that run in order. The first pass
 * either sends the local player back to the lobby, when the owner's leaving caused it, or hides
 * and removes the leaver's seat view. The second pass deletes the leaver's player data while the
 * friend-room round has not started.
 */
using System;
using System.Diagnostics;
using LitJson;
using Debug = UnityEngine.Debug;

public class FriendRoomLeaveSvrCmd : leave_SvrCmd
{
    protected override void NotificateUserLeave()
    {
        DealWithTableOwnerLeave();
        DealWithFriendRoomLeave();
    }

    protected virtual void DealWithTableOwnerLeave()
    {
        if (mGameTableProxy == null)
        {
            Debug.LogError("mGameTableProxy is null");
            return;
        }
        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        int viewSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // A missing reason becomes an empty string, so the check below matches only the exact
        // "friendTableOwnerLeave" value.
        string reason = mResult["reason"] != null ? mResult["reason"].ToString() : string.Empty;
        // Going back to the lobby needs all three conditions: a friend room, the leaver's view
        // seat being the local view seat, and the owner-leave reason. The tips panel that follows
        // stays for 3 seconds.
        if (roomProxy.GetData.IsFriendRoomType() && viewSeatId == mGameTableProxy.SelfViewPos && 
            !string.IsNullOrEmpty(reason) && reason.Equals("friendTableOwnerLeave"))
        {
            //是自己 退回到大厅
            SendNotification("OutToMainUI");
            ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
            {
                isStopEvent = false,
                timer = 3f,
                loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                text = "房主解散房间"
            }, UIManager.UIOpenAction.DestorySameLayer, false);
        }
        else
        {
            // Every other case queues UserHide and then UserLeave for the leaver's view seat,
            // including the local player leaving for some other reason.
            int localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            AddTransNotify("UserHide", localSeatId);
            AddTransNotify("UserLeave", localSeatId);
        }
    }

    protected virtual void DealWithFriendRoomLeave()
    {
        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (mGameTableProxy != null)
        {
            int seatId = mResult["seatId"].ToInt32();
            // Players are removed from the table only while the friend-room round has not started,
            // and never the local seat.
            if (mGameTableProxy.GetViewPos(seatId) != mGameTableProxy.SelfViewPos && roomProxy.GetData.friendRoomData !=null &&
                roomProxy.GetData.friendRoomData.roundState == FriendRoomrRoundState.NO_START)
            {
                // DeletePlayer and HideUserHead both receive the raw server seat id, not the view
                // seat used in the check above.
                mGameTableProxy.DeletePlayer(seatId);
                SendNotification("HideUserHead", seatId);
            }
        }
    }
}
