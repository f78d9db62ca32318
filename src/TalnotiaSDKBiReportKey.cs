namespace LGame.Structures
{
    /// <summary>
    /// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
    /// </summary>
    public enum TalnotiaSDKBiReportKey
    {
        DingQue = 19990,
        MJGetShuiPian = 20351,
    }
}
