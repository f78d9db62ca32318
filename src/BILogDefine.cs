/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public enum BILogDefine
{
    loc_exchange2v2 = 19992,
    loc_game2v2 = 19993,
    loc_gameXZHZ = 19993,
}
