/// <summary>
/// Sorting layer of ordinary screens (z 9000 in UIManager), for the guide hand.
/// </summary>
public static class AssetPackage
{
    public const string UI = "UI";
}
