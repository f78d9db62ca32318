/*
 * Holds the notification names that the pop-up tip panels listen for. Each value is the same text
 * as its constant's name, so a sender and a listener pair up only when both use that exact string,
 * whether through the constant or a literal.
 */
namespace HotUpdateScripts.ConstDefine
{
    /// <summary>
    /// Notification names that the pop-up tip panels listen for.
    /// </summary>
    public static class ViewNotificationConstant
    {
        public const string DisableNotEnough = "DisableNotEnough";
        public const string EnQueuePaoMaDengMsg = "EnQueuePaoMaDengMsg";
        public const string HideNoLossPanel = "HideNoLossPanel";
        public const string HidePaoMaDeng = "HidePaoMaDeng";
        public const string HideRevenge = "HideRevenge";
        public const string QuitGame = "QuitGame";
        public const string ShowNoLossPanel = "ShowNoLossPanel";
        public const string ShowPaoMaDeng = "ShowPaoMaDeng";
        public const string ShowRoomLimit = "ShowRoomLimit";
    }
}
