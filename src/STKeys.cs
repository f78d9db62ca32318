/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public enum STKeys
{
    al012 = 21003,
    al020 = 21004,
    al002 = 21005,
    al001 = 21023,
}
