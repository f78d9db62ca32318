/// <summary>
/// Disables hand clicking immediately, stores the action id, then immediately sends CheckDingQue
/// with the server's color value, in that order.
/// </summary>
public class notify_absenceSvrCmd : BaseGameSvrCmd
{
    protected override void ExecuteStep()
    {
        SetState();
        CheckDingQue();
    }

    protected virtual void SetState()
    {
        AddImmediateNotify("SetCanClickMJ", false);
        mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
    }

    protected virtual void CheckDingQue()
    {
        AddImmediateNotify("CheckDingQue", mResult["color"].ToInt32());
    }
}
