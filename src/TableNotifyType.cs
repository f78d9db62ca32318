namespace Talnotia.GFrame
{
    /// <summary>
    /// Notification names about the game table.
    /// </summary>
    public static class TableNotifyType
    {
        public const string HoverBtnInGameTable = "HoverBtnInGameTable";
    }
}
