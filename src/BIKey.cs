/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public static class BIKey
{
    public const int BIKey_TSTBUG_ErrorID19991 = 19991;
    public const int LUCKPANEL = 20053;
    public const int HAVEDAILYREWARD = 20054;
    public const int NOTHAVEDAILYREWARD = 20055;
    public const int PROP_THROUGH_INTERFACE_PAY = 22002;
}
