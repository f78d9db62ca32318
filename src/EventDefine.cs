/// <summary>
/// Notification names sent by the table server commands.
/// </summary>
public static class EventDefine
{
    /// <summary>
    /// Every value equals its constant's name, and notifications match on the string alone. Code
    /// that sends the literal, as QuitGameCmd does with "EndTableGame", reaches the same listeners
    /// as code that uses the constant.
    /// </summary>
    public const string ArrangeInsertMJ = "ArrangeInsertMJ";
    public const string ArrangeMJ = "ArrangeMJ";
    /// <summary>
    /// CannelTuoGuan, RoundResult and SendTuoGuan also appear in EventConst with identical strings.
    /// Editing one copy without the other would split senders and listeners that use different
    /// classes.
    /// </summary>
    public const string CannelTuoGuan = "CannelTuoGuan";
    public const string ChaDaJiaoAnimate = "ChaDaJiaoAnimate";
    public const string ChaDaJiaoScore = "ChaDaJiaoScore";
    public const string CountTimeDown = "CountTimeDown";
    public const string DeleteMJOpenly = "DeleteMJOpenly";
    public const string DeleteOwnOneCard = "DeleteOwnOneCard";
    public const string DisCardsOpenly = "DisCardsOpenly";
    public const string DrawMJ = "DrawMJ";
    /// <summary>
    /// QuitGameCmd sends this string as a literal, only when the Game scene is current and before
    /// it transfers to Login. Changing the value here would stop listeners registered through this
    /// constant from hearing that send.
    /// </summary>
    public const string EndTableGame = "EndTableGame";
    public const string HideChiChoose = "HideChiChoose";
    public const string HideGangChoose = "HideGangChoose";
    public const string HideHuInfoBtn = "HideHuInfoBtn";
    public const string HideOption = "HideOption";
    public const string HideSelfDragFingerOption = "HideSelfDragFingerOption";
    public const string HuaZhuAnimate = "HuaZhuAnimate";
    public const string HuaZhuScore = "HuaZhuScore";
    public const string OptionComplete = "OptionComplete";
    public const string OutToMainUI = "OutToMainUI";
    public const string PengMJ = "PengMJ";
    public const string PlayHandChupai = "PlayHandChupai";
    public const string RefreshArrow = "RefreshArrow";
    public const string ReFreshFocusState = "ReFreshFocusState";
    public const string RefreshHuInfo = "RefreshHuInfo";
    public const string RefreshTextMoney = "RefreshTextMoney";
    public const string RefreshTextScore = "RefreshTextScore";
    public const string RefreshTotalScore = "RefreshTotalScore";
    public const string RetryShowLoading = "RetryShowLoading";
    public const string RoundResult = "RoundResult";
    public const string SendTuoGuan = "SendTuoGuan";
    public const string SetCanClickMJ = "SetCanClickMJ";
    public const string SetCurDiretion = "SetCurDiretion";
    public const string ShowFlyScore = "ShowFlyScore";
    public const string ShowOption = "ShowOption";
    public const string TuiShuiAnimate = "TuiShuiAnimate";
    public const string TuiShuiScore = "TuiShuiScore";
    public const string UnRegisterAllAnimCallBack = "UnRegisterAllAnimCallBack";
}
