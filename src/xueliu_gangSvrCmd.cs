/*
 * Chooses the gang effect. With no gang data nothing plays. Types 0 and 1 play the rain and wind
 * effects, type 2 plays wind unless isGrab is set, and any other type plays nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;
using System.Security.Cryptography;

public class xueliu_gangSvrCmd : gangSvrCmd
{
    protected override void PlayGangFx()
    {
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
