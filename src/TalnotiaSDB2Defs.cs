/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public static class TalnotiaSDB2Defs
{
    public const int BI_UIJieSuan_HuanZhuo = 21015;
    public const int BI_UIJieSuan_Changrenafan_XLHZ = 21016;
}
