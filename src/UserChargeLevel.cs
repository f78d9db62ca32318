/// <summary>
/// Payer tier: the index of the first matching entry of Config/ChargeLevelJudge, or 5 when none
/// matches (RoleProxy.setChargeLevel).
/// </summary>
public enum UserChargeLevel
{
    sR,
    tR,
    mR,
    NULL = 5,
}
