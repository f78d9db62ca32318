/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public enum BIReportMessages
{
    BI_TEAM_INVITE_SHOW = 23402,
}
