/// <summary>
/// Analytics event ids sent as numbers through TalnotiaSDK.BIReport.
/// </summary>
public enum BIReportAndPointBuriedIDDef
{
    FIRST_WIN_PLAY_COUNT_20210526,
}
