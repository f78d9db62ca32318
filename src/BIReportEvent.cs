namespace RenveZo.Scripts.Runtime
{
    /// <summary>
    /// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
    /// </summary>
    public enum BIReportEvent
    {
        EVENT_NEWCHARGEJUMPTU = 22004,
    }
}
