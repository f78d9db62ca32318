/*
 * For this mode, gang handling keeps the base table state and flip index. When the gang is not the
 * local player's, it then clears isNeedShowAnGang, overriding whatever the base set.
 */
using UnityEngine;

using PureMVC.Patterns.Command;
using PureMVC.Interfaces;

public class dazhong_gangSvrCmd : gangSvrCmd
{
    protected override void SetTableState()
    {
        base.SetTableState();
    }

    protected override void HandleAnGangFlipIndex()
    {
        base.HandleAnGangFlipIndex();
        if (mIsSelf == false)
        {
            //非本人显示明暗刚直接显示刚牌
            mGangMJData.isNeedShowAnGang = false;
        }
    }
}
