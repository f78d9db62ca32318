/// <summary>
/// Names of the queued (transaction) notifications sent by the xueliu server commands.
/// </summary>
public static class TransNamesDefine
{
    /// <summary>
    /// Each value spells its constant's name exactly, so a sender or listener using the literal
    /// string and one using the constant still match; changing a value breaks those that use the
    /// literal.
    /// </summary>
    public const string AngGanRainFX = "AngGanRainFX";
    public const string ArrangeMJ = "ArrangeMJ";
    public const string CountTimeDown = "CountTimeDown";
    public const string DeleteOwnOneCard = "DeleteOwnOneCard";
    public const string DisCardExchange = "DisCardExchange";
    public const string DisCardHSZHand = "DisCardHSZHand";
    public const string DrawMJs = "DrawMJs";
    public const string FaPaiWall = "FaPaiWall";
    public const string HideUIDuiWuFen = "HideUIDuiWuFen";
    public const string HideUITilesPanel = "HideUITilesPanel";
    public const string HideUserChoice = "HideUserChoice";
    public const string HuHideOwnCard = "HuHideOwnCard";
    public const string HuOwnCamera = "HuOwnCamera";
    public const string MingGanWindFX = "MingGanWindFX";
    public const string NotifyResetFriendHandlerTiles = "NotifyResetFriendHandlerTiles";
    public const string NotifyUserAleadyChoice = "NotifyUserAleadyChoice";
    public const string PlayAinmAfterFaPaiOwn = "PlayAinmAfterFaPaiOwn";
    public const string RefreshLaiziHandMJ = "RefreshLaiziHandMJ";
    public const string RefreshUserRecommendChoiceInfo = "RefreshUserRecommendChoiceInfo";
    /// <summary>
    /// ShowUIDuiWuFen, ShowUITilesPanel and ShowUserChoice each have a Hide counterpart higher up,
    /// since the list runs alphabetically rather than in pairs.
    /// </summary>
    public const string ShowUIDuiWuFen = "ShowUIDuiWuFen";
    public const string ShowUITilesPanel = "ShowUITilesPanel";
    public const string ShowUserChoice = "ShowUserChoice";
    public const string StartHSZ = "StartHSZ";
    /// <summary>
    /// TwoVsTwoArrangeMJ is a separate name from ArrangeMJ, so a listener of one is not notified by
    /// the other.
    /// </summary>
    public const string TwoVsTwoArrangeMJ = "TwoVsTwoArrangeMJ";
}
