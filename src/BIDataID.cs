/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public static class BIDataID
{
    public const int PlayingClickTask = 21001;
    public const int PlayingClickData = 21002;
    public const int PlayingClickMenu = 21006;
    public const int PlayingClickMenuAuto = 21007;
    public const int PlayingClickMenuSetting = 21008;
    public const int PlayingClickAuto = 21013;
}
