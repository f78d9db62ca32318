/*
 * Adapts gang handling for 2v2. After the own card is removed, a gang by the seat shown at view
 * position 3 also rearranges that hand. The effect played depends on the gang type.
 */
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;
using System.Security.Cryptography;

public class xueliu2v2_gangSvrCmd : gangSvrCmd
{
    protected override void DeleteOwnOneMJ()
    {
        if (mDisCardsOwnData != null)
        {
            AddTransNotify(TransNamesDefine.DeleteOwnOneCard, mDisCardsOwnData);
        }
        // Only a gang by the seat at view position 3 triggers this extra rearrangement, and it is
        // sent with a null index list.
        if (mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()) == 3)
        {
            DisCardsOwnData seallpai = new DisCardsOwnData();
            seallpai.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            seallpai.mjIndexList = null;
            AddTransNotify(TransNamesDefine.TwoVsTwoArrangeMJ, seallpai);
        }
    }

    protected override void PlayGangFx()
    {
        // Without gang data, no effect plays.
        if (mGangMJData == null)
        {
            return;
        }

        //0 暗杠 1 明杠 2 接杠
        if (mGangMJData.type == 0)
        {
            AddTransNotify(TransNamesDefine.AngGanRainFX, mGangMJData.localSeatId);
        }
        else if (mGangMJData.type == 1)
        {
            AddTransNotify(TransNamesDefine.MingGanWindFX, mGangMJData.localSeatId);
        }
        else if (mGangMJData.type == 2 && !mGangMJData.isGrab)
        {
            AddTransNotify(TransNamesDefine.MingGanWindFX, mGangMJData.localSeatId);
        }
    }
}
