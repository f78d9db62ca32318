/*
 * Runs the base angang mark handling first, then adjusts it for another player's gang. There the
 * mark is hidden unless ting is confirmed and guo_hu_rate exceeds 1.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;
public class erren_gangSrvCmd : gangSvrCmd
{
    /// <summary>
    /// 明杠二人玩法别人不显示角标
    /// </summary>
    protected override void HandleAnGangFlipIndex()
    {
        base.HandleAnGangFlipIndex();
        if (!mIsSelf)
        {
            mGangMJData.isNeedShowAnGang = false;
            if (mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing && mGameTableProxy.GetGameTableData.guo_hu_rate > 1)
            {
                mGangMJData.isNeedShowAnGang = true;
            }
        }
    }
}
