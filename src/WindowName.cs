namespace RenveZo.Scripts.Runtime
{
    /// <summary>
    /// Names of the charge windows (the type of a "ChargeCommand" notification).
    /// </summary>
    public static class WindowName
    {
        public const string CommonCharge = "CommonCharge";
        public const string EnterGameCharge = "EnterGameCharge";
        public const string ShowAddMoreCoin = "ShowAddMoreCoin";
        public const string ShowNoEnough = "ShowNoEnough";
    }
}
