namespace pb
{
    /// <summary>
    /// Notification names of the game-start panel.
    /// </summary>
    public static class UIGameStartNotification
    {
        public const string HideStartGameUI = "HideStartGameUI";
        public const string TableGameStartUp = "TableGameStartUp";
    }
}
