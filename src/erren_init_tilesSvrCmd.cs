/*
 * Queues the wall deal when deal data exists, sending a BI report through the SDK singleton when
 * the local player's play_game_count is 0. The post-deal animation notice is queued in every case.
 */
using System.Diagnostics;
using Debug = UnityEngine.Debug;
public class erren_init_tilesSvrCmd : init_tilesSvrCmd
{
    protected override void PlayFaPai()
    {
        if (m_faPaiData != null)
        {
            // playerSeatDic must hold an entry for the local seat id.
            if (mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(19993.ToString(), null);
            AddTransNotify("FaPaiWall", m_faPaiData);
        }
        AddTransNotify("PlayAinmAfterFaPaiOwn", true);
    }
}
