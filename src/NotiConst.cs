namespace RenveZo.Scripts.Runtime
{
    /// <summary>
    /// Notification names used by the charge pop-ups.
    /// </summary>
    public static class NotiConst
    {
        public const string ChargedQuit = "ChargedQuit";
        public const string TransferToHallRoom = "TransferToHallRoom";
    }
}
