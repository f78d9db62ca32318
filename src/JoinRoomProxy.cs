namespace Talnotia.GFrame
{
    /// <summary>
    /// Notification names about joining and leaving a table, as the task panel listens for them.
    /// </summary>
    public static class JoinRoomProxy
    {
        public static class NotifyType
        {
            public const string EndTableGame = "EndTableGame";
        }
    }
}
