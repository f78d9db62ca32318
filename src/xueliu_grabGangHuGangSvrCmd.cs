/*
 * Chooses the gang effect after a grab-gang win. Types 0 and 1 play the rain and wind effects,
 * type 2 plays wind only when isGrab is false, and other types play nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;
using System.Security.Cryptography;

public class xueliu_grabGangHuGangSvrCmd : grabGangHuGangSvrCmd
{
    protected override void PlayGangFx()
    {
        // m_gangMJData is read without a check, so it must be set before this runs.
        if (m_gangMJData.type == 0)
        {
            AddTransNotify(TransNamesDefine.AngGanRainFX, m_gangMJData.localSeatId);
        }
        else if (m_gangMJData.type == 1)
        {
            AddTransNotify(TransNamesDefine.MingGanWindFX, m_gangMJData.localSeatId);
        }
        else if (m_gangMJData.type == 2 && !m_gangMJData.isGrab)
        {
            AddTransNotify(TransNamesDefine.MingGanWindFX, m_gangMJData.localSeatId);
        }
    }
}
