/*
 * On a tile being sent, this variant hides the chi and gang choice panels after base state setup
 * and disables the ting action with an empty override. ExecuteStep reads the optional reconnect
 * flag, which defaults to false when the key is absent, and then runs the base step.
 */
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_send_tileSvrCmd : send_tileSvrCmd
{
    protected override void ExecuteStep()
    {
        bool isReconnect;
        if (mResult["reconnect"] != null)
        {
            isReconnect = mResult["reconnect"].ToBool();
        }
        else
        {
            isReconnect = false;
        }

        base.ExecuteStep();
    }


    protected override void SetTableState()
    {
        base.SetTableState();
        AddImmediateNotify(NotifyName.HideChiChoose, null);
        AddImmediateNotify(NotifyName.HideGangChoose, null);

    }
     protected override void DoTingAction()
     {
     }

    protected override void SetSelfClickStatus()
    {
         base.SetSelfClickStatus();
    }

}
