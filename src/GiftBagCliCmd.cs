/// <summary>
/// Notification name of the shop purchase command used by the gift bags.
/// </summary>
public static class GiftBagCliCmd
{
    public const string store5CliCmd = "store5CliCmd";
}
