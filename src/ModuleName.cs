/// <summary>
/// Names of LGui modules (and the ad placement of the jubaopen get-more panel).
/// </summary>
public static class ModuleName
{
    public const string Jiesuan_Common_libao = "Jiesuan_Common_libao";
    public const string Shop_Common_libao02 = "Shop_Common_libao02";
    public const string Shop_Libao_kuang = "Shop_Libao_kuang";
    public const string ShopTable = "ShopTable";
    public const string UIJubaopenGetMorePanel = "UIJubaopenGetMorePanel";
}
