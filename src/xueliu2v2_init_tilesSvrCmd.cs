/*
 * Starts the 2v2 deal. With deal data, it sends a BI report on a first game, shows the tiles and
 * team-score panels, and then queues the wall deal. The post-deal animation is queued in every
 * case.
 */
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;
using System.Security.Cryptography;

public class xueliu2v2_init_tilesSvrCmd : init_tilesSvrCmd
{
    protected override void PlayFaPai()
    {
        if (m_faPaiData != null)
        {
            if (mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BILogDefine.loc_game2v2).ToString());
            }
            AddTransNotify(TransNamesDefine.ShowUITilesPanel);
            AddTransNotify(TransNamesDefine.ShowUIDuiWuFen);
            AddTransNotify(TransNamesDefine.FaPaiWall, m_faPaiData);
        }
        AddTransNotify(TransNamesDefine.PlayAinmAfterFaPaiOwn, false);
    }
}
