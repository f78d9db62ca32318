/*
 * After a peng, the chi and gang choice panels are hidden immediately. DoTingOperate is overridden
 * with an empty body, so this variant runs no ting step after a peng.
 */
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_pengSvrCmd : pengSvrCmd
{
    protected override void SetTableState()
    {
        base.SetTableState();
        AddImmediateNotify(NotifyName.HideChiChoose, null);
        AddImmediateNotify(NotifyName.HideGangChoose, null);
    }

    protected override void DoTingOperate()
    {
    }

}
