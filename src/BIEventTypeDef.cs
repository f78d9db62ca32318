/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public enum BIEventTypeDef
{
    BET_EVENT_2200_4 = 22004,
    BET_EVENT_2310_0 = 23100,
    BET_EVENT_2311_0 = 23101,
}
