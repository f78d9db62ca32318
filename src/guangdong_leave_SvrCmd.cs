/// <summary>
/// When a player leaves, queues "UserHide" at that seat's view position; a missing table proxy only
/// logs an error.
/// </summary>
public class guangdong_leave_SvrCmd : leave_SvrCmd
{
    protected override void NotificateUserLeave()
    {
        if (mGameTableProxy == null)
        {
            UnityEngine.Debug.LogError("mGameTableProxy is null");
            return;
        }
        int localPos = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        AddTransNotify("UserHide", localPos);
    }
}
