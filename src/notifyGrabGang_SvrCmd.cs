/// <summary>
/// Records the action id when present, then immediately sends GrabDeleteGang with the message tile
/// and the acting seat's view position in a BuGangMJData.
/// </summary>
public class notifyGrabGang_SvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        SetTableState();
        PlayGrabDeleteGang();
    }

    protected virtual void SetTableState()
    {
        if (mResult["action_id"] != null)
        {
            mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        }
    }

    protected virtual void PlayGrabDeleteGang()
    {
        BuGangMJData data = new BuGangMJData();
        data.tile = mResult["tile"].ToInt32();
        data.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        AddImmediateNotify("GrabDeleteGang", data);
    }
}
