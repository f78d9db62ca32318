/// <summary>
/// Analytics event ids reported through TalnotiaSDK.BIReport (the codes listed in BIEventIDConst).
/// </summary>
public enum BireportTypeEnum
{
    TypeShopMenuNew = 22005,
}
