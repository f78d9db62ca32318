/// <summary>
/// Notification names sent by the huaibei server commands; Huaibei and MultiGame hold the names of
/// the effects and states those modes share with the other modes.
/// </summary>
public static class NotifyName
{
    public const string HideChiChoose = "HideChiChoose";
    public const string HideGangChoose = "HideGangChoose";
    public const string HuPos = "HuPos";
    public const string HuPosiFX = "HuPosiFX";
    public const string PlayHandHuPos = "PlayHandHuPos";
    public const string PlayHandMultiHuPos = "PlayHandMultiHuPos";
    public const string QuitGame = "QuitGame";
    public const string ReconnectSuccess = "ReconnectSuccess";

    public static class Huaibei
    {
        public const string AngGanRainFX = "AngGanRainFX";
        public const string MingGanWindFX = "MingGanWindFX";
        public const string ShowFlyScore = "ShowFlyScore";
        public const string ShowLiuJuAnim = "ShowLiuJuAnim";
    }

    public static class MultiGame
    {
        public const string ShowUserGameState = "ShowUserGameState";
    }
}
