/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public enum BIEvent
{
    PRO_START_PAY_SUCCESS = 23352,
}
