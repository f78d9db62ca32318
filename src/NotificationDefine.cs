/// <summary>
/// Notification names of the shop purchase requests.
/// </summary>
public static class NotificationDefine
{
    public const string SendShuangbeiBoapei = "SendShuangbeiBoapei";
    public const string store5CliCmd = "store5CliCmd";
}
