/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public static class BIConstDefine
{
    public enum VIPTriggeType
    {
        purchase = 22002,
        btnUpgrade = 23501,
        success = 23502,
        tab_buy = 23503,
        tab_gift = 23504,
        tipDialogUnlock = 23505,
    }
}
