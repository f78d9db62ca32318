/*
 * Runs the base win-status handling, then queues HuHideOwnCard with mHandMJData.
 */
using UnityEngine;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;

public class xueliu2v2_winSvrCmd : winSvrCmd
{
    protected override void HandlePlaysWinStatus()
    {
        base.HandlePlaysWinStatus();
        AddTransNotify(TransNamesDefine.HuHideOwnCard, mHandMJData);
    }
}
