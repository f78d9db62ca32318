namespace Talnotia.GFrame
{
    /// <summary>
    /// Notification names about the table, as the settings panel listens for them.
    /// </summary>
    public static class MagicTableProxy
    {
        public static class TableNotification
        {
            public const string EndTableGame = "EndTableGame";
        }
    }
}
