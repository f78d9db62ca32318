/// <summary>
/// Charge window types of the gift-bag pop-ups, as ChargeCmd names them.
/// </summary>
public static class ChargeWndName
{
    public const string DIBAO_GIFTBAG_CHARGE = "DiBaoGitfBagCharge";
    public const string LIMIT_TIME_GIFTBAG_CHARGE = "LimitTimeGitfBagCharge";
    public const string TEHUI_GIFTBAG_CHARGE = "TeHuiGitfBagCharge";
}
