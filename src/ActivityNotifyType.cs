namespace Talnotia.GFrame
{
    /// <summary>
    /// Notification names about activities.
    /// </summary>
    public static class ActivityNotifyType
    {
        public const string ShowBuyHorseResult = "ShowBuyHorseResult";
    }
}
