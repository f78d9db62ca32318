/// <summary>
/// Two shop kinds; the default value 0 is JinBi.
/// </summary>
public enum ShopType
{
    JinBi = 0,
    ZuanShi = 1,
}
