/*
 * Marks a seat as having left: it maps seatId to a view position, sets isLeave on that seat's
 * player entry if one exists, and sends UserHide and then UserLeave. A null proxy is logged and
 * ends the step.
 */
using LitJson;
public class leave_SvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        NotificateUserLeave();
    }
    protected virtual void NotificateUserLeave()
    {
        if (mGameTableProxy == null)
        {
            UnityEngine.Debug.LogError("mGameTableProxy is null");
            return;
        }
        int seatId = mResult["seatId"].ToInt32();
        int viewPos = mGameTableProxy.GetViewPos(seatId);
        // An unknown seat skips the flag, but both notifications are still sent.
        if (mGameTableProxy.playerSeatDic.ContainsKey(seatId))
        {
            mGameTableProxy.playerSeatDic[seatId].isLeave = true;
        }
        AddTransNotify("UserHide", viewPos);
        AddTransNotify("UserLeave", viewPos);
    }
}
