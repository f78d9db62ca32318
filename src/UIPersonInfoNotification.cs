namespace pb
{
    /// <summary>
    /// Notification names of the player info panel.
    /// </summary>
    public static class UIPersonInfoNotification
    {
        public const string HidePersonInfo = "HidePersonInfo";
    }
}
