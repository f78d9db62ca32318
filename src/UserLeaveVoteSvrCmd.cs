/*
 * Ends a leave vote by sending "VoteEnd" with 1.0f, then stores the server's show_budget flag on
 * the friend room data.
 */
using LitJson;

public class UserLeaveVoteSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        SendNotification("VoteEnd",1.0f);
        bool isShowBudget = mResult["show_budget"].ToBool();
        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

        roomProxy.GetData.friendRoomData.showBudgetByVote = isShowBudget;
    }
}
