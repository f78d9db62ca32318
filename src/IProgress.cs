/*
 * Declares a hook that receives a progress callback, and a class of text keys for tip messages.
 */
using UnityEngine;
using System;
public interface IProgress 
{
    /// <summary>
    /// The callback takes a float and a bool, and the interface does not fix what they mean.
    /// </summary>
    void SetProgressFunc(Action<float, bool> func);
}

/// <summary>
/// Each value repeats its member name, so only the key lives here and not the displayed text.
/// </summary>
public static class LocalTextDefine
{
    public const string MoneyNotEnoughtTip = "MoneyNotEnoughtTip"; //金币不足提示
    public const string ConfirmTextTips = "ConfirmTextTips";    //登录成功之后的喇叭的弹窗
    public const string OnlyCaptainCanChooseTips = "OnlyCaptainCanChooseTips";   //队长才能选房
    public const string TeamMateNotReady = "TeamMateNotReady";           //队友没有准备
    public const string TeatMateMoneyNotEnough = "TeatMateMoneyNotEnough";     //队友金币不足
    public const string OperateToMuchTimeTips = "OperateToMuchTimeTips";      //操作过于频繁
    public const string SendSuccessTips = "SendSuccessTips";
}
