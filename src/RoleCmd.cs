namespace Logic
{
    /// <summary>
    /// Notification names about the player's role data.
    /// </summary>
    public static class RoleCmd
    {
        public const string UpdateMoney = "UpdateMoney";
    }
}
