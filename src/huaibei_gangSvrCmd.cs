/*
 * Picks the effect for a gang. Type 0 queues AngGanRainFX, while type 1 and a type 2 that is not
 * grabbed queue MingGanWindFX, in each case at the gang's local seat. A grabbed type 2 or any
 * other type plays no effect.
 */
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_gangSvrCmd : gangSvrCmd
{
    protected override void PlayGangFx()
    {
        // Without parsed gang data, no effect is queued.
        if(mGangMJData == null)
        {
            return;
        }

        if(mGangMJData.type == 0)
        {
            //暗杠
            AddTransNotify(NotifyName.Huaibei.AngGanRainFX, mGangMJData.localSeatId);
        }
        else if(mGangMJData.type == 1)
        {
            //明杠
            AddTransNotify(NotifyName.Huaibei.MingGanWindFX, mGangMJData.localSeatId);
        }
        else if(mGangMJData.type == 2 && !mGangMJData.isGrab)
        {
            //回头杠-非抢杠
            AddTransNotify(NotifyName.Huaibei.MingGanWindFX, mGangMJData.localSeatId);
        }
    }

}
