/*
 * Applies the same gang-type to effect mapping to m_gangMJData, the grab-gang-hu variant's gang
 * record. There is no null check, so m_gangMJData must already be set when PlayGangFx runs.
 */
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_grabGangHuGangSvrCmd : grabGangHuGangSvrCmd
{
    protected override void PlayGangFx()
    {
        if(m_gangMJData.type == 0)
        {
            //暗杠
            AddTransNotify(NotifyName.Huaibei.AngGanRainFX, m_gangMJData.localSeatId);
        }
        else if(m_gangMJData.type == 1)
        {
            //明杠
            AddTransNotify(NotifyName.Huaibei.MingGanWindFX, m_gangMJData.localSeatId);
        }
        else if(m_gangMJData.type == 2 && !m_gangMJData.isGrab)
        {
            //回头杠-非抢杠
            AddTransNotify(NotifyName.Huaibei.MingGanWindFX, m_gangMJData.localSeatId);
        }
    }
}
