/*
 * Plays the opening deal for this mode. When deal data exists, it sends a BI report if this is the
 * own player's first game and queues the wall deal. It then pushes the table's laizi values into
 * the own hand and queues the post-deal animation.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class Xueliuhongzhong_InitTilesSvrCmd : init_tilesSvrCmd
{
    protected override void SetData()
    {
        base.SetData();
    }

    protected override void PlayFaPai()
    {
        if (m_faPaiData != null)
        {
            // A play_game_count of 0 on the own seat is the only case that sends a report.
            if (mGameTableProxy.playerSeatDic[mGameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)BILogDefine.loc_gameXZHZ).ToString());
            }
            AddTransNotify(TransNamesDefine.FaPaiWall, m_faPaiData);
        }
        // This runs even when there is no deal data, so laizi values already on the table still
        // reach the hand.
        RefreshLaiziHandMJ();
        AddTransNotify(TransNamesDefine.PlayAinmAfterFaPaiOwn, false);//每个人都需要触发（包括没摸牌的玩家）
    }

    //赖子翻出来后直接刷新自己手牌里面的赖子皮
    private void RefreshLaiziHandMJ()
    {
        List<int> tmpLaizi = mGameTableProxy.GetGameTableData.Laizi;
        if (tmpLaizi != null && tmpLaizi.Count > 0)
        {
            LaiziSeatData laiziSeatData = new LaiziSeatData();
            // The notice targets local seat 1 only. Nothing is sent when Laizi is null or empty.
            laiziSeatData.localSeatId = 1;
            laiziSeatData.laiziValues = tmpLaizi;
            AddTransNotify(TransNamesDefine.RefreshLaiziHandMJ, laiziSeatData);
        }
    }

}
