/*
 * Reads a lose message into two flags. isSelf is true when seatId maps to the local view position.
 * isLiuJu is true when win_seatIds is present but empty. A missing key leaves its flag at the
 * false that ClearData set, and nothing else runs.
 */
using LitJson;

public class loseSvrCmd : BaseGameSvrCmd
{
    protected bool isSelf;
    protected bool isLiuJu;
    protected override void ClearData()
    {
        base.ClearData();
        isSelf = false;
        isLiuJu = false;
    }
    protected override void ExecuteStep()
    {
        SetData();
    }

    protected virtual void SetData()
    {
        if (mResult["seatId"] != null)
        {
            isSelf = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()) == mGameTableProxy.SelfViewPos;
        }
        if (mResult["win_seatIds"] != null)
        {
            isLiuJu = mResult["win_seatIds"].Count == 0;
        }
    }
}
