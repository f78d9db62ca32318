/*
 * Holds the string names of the jubaopen notifications exchanged through the PureMVC facade by the
 * buy and entry-button mediators and the server-response command. A sender and a listener match
 * only when both use the same constant. Changing a value therefore breaks that pairing without any
 * compile error. Each name's body type is fixed by the code on both ends, not by this class.
 */
using System;using System.Collections.Generic;public class JuBaoPenNotification {
    public const string QueryJubaopenMessage = "QueryJubaopenMessage";
    public const string AddSaveJubaopenMessage = "AddSaveJubaopenMessage";
    public const string AddPeakJubaopenMessage = "AddPeakJubaopenMessage";
    public const string GetAwardJubaopenMessage = "GetAwardJubaopenMessage";
    public const string ShowJuBaoPenPanelBefore = "ShowJuBaoPenPanelBefore";
    public const string ShowJuBaoPenPanelAfter = "ShowJuBaoPenPanelAfter";
    public const string HideJuBaoPenPanel = "HideJuBaoPenPanel";
    public const string ShowJuBaoPenRulePanel = "ShowJuBaoPenRulePanel";
    public const string HideJuBaoPenRulePanel = "HideJuBaoPenRulePanel";
    public const string ShowJuBaoPenGetMorePanel = "ShowJuBaoPenGetMorePanel";
    public const string HideJuBaoPenGetMorePanel = "HideJuBaoPenGetMorePanel";
    public const string ShowJuBaoPenBuyPanel = "ShowJuBaoPenBuyPanel";
    public const string HideJuBaoPenBuyPanel = "HideJuBaoPenBuyPanel";
    /// <summary>
    /// Sent by the server-response command with the updated JuBaoPenData as its body; the
    /// entry-button mediator reads that body to redraw.
    /// </summary>
    public const string RefreshJuBaoPen = "RefreshJuBaoPen";
    public const string RefreshJuBaoPenBySelf = "RefreshJuBaoPenBySelf";
    public const string StartGetAward = "StartGetAward";
    public const string ShowSaveAnimInEndUI = "ShowSaveAnimInEndUI";
    public const string ShowEnterBtnIncreaseAnim = "ShowEnterBtnIncreaseAnim";
    public const string ShowXueZhanSaveAnimInEndUI = "ShowXueZhanSaveAnimInEndUI";
    public const string ShowXueZhanBtnIncreaseAnim = "ShowXueZhanBtnIncreaseAnim";
    public const string RefreshGameEnterBtn = "RefreshGameEnterBtn";
    /// <summary>
    /// Its body must be a boxed bool, which the entry-button mediator unboxes to show or hide the
    /// button.
    /// </summary>
    public const string SetGameUIEnterBtnState = "SetGameUIEnterBtnState";
    public const string HandleHuFlyScoreOver = "HandleHuFlyScoreOver";
    /// <summary>
    /// Sent with a JuBaoPenIncreaseData body once the player confirms the newbee card prize panel.
    /// </summary>
    public const string NotifyShowIncreateAnim = "NotifyShowIncreateAnim";
    public const string ShowXueZhanGameEndTeachGuide = "ShowXueZhanGameEndTeachGuide";
    public const string ShowZaJinZhuPanel = "ShowZaJinZhuPanel";
    public const string ZaJinZhuEnd = "ZaJinZhuEnd";}
