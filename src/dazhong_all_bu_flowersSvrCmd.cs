/*
 * Overrides the ting step after flower replacement: it does nothing without the local player's
 * info, and shows the ting option panel only when SvrFieldUtility returns option data.
 */
using UnityEngine;

using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class dazhong_all_bu_flowersSvrCmd : all_bu_flowerSvrCmd
{
    protected override void DoTingAction()
    {
        if (m_selfPlayInfo == null)
            return;

        var optData = SvrFieldUtility.HandleTingPaiOperate(m_selfPlayInfo);
        if (optData != null)
        {
            AddTransNotify("ShowOption", optData);
        }
    }
}
