/*
 * Holds string constants for PureMVC notification names; each value equals its member name, and
 * the class keeps no state, so there is no call order to respect. Being const, the values are
 * copied into callers when compiled, so a changed value reaches only code rebuilt against it.
 */
namespace Hotfix
{
    /// <summary>
    /// Notification names used by the four-player table info and chat panels.
    /// </summary>
    public static class Notifications
    {
        public const string BirdTextAnimate = "BirdTextAnimate";
        public const string ChaDaJiaoAnimate = "ChaDaJiaoAnimate";
        public const string DeleteMJCount = "DeleteMJCount";
        /// <summary>
        /// DeleteOwnOneCard, DeleteMJCount and RefreshRemainCount equal the NotificationConstant
        /// values, and DingQueComplete the NamesDefine one, so each names one notification shared
        /// with those classes.
        /// </summary>
        public const string DeleteOwnOneCard = "DeleteOwnOneCard";
        public const string DingQueComplete = "DingQueComplete";
        public const string DisableMJArrow = "DisableMJArrow";
        public const string DisableUIArrow = "DisableUIArrow";
        public const string EndGameAnimate = "EndGameAnimate";
        public const string EndGameUICloseClick = "EndGameUICloseClick";
        public const string EndTableGame = "EndTableGame";
        public const string FaiPaiFX = "FaiPaiFX";
        public const string HandClickEvent = "HandClickEvent";
        public const string HideTableChat = "HideTableChat";
        public const string HideUIDuiWuFen = "HideUIDuiWuFen";
        public const string HuaZhuAnimate = "HuaZhuAnimate";
        public const string InitTableInfo = "InitTableInfo";
        public const string LeaveTable = "LeaveTable";
        public const string NextGame = "NextGame";
        /// <summary>
        /// QuickStartCliSend equals PureMVCTypeDef.CG_QUICKSTART even though the member names
        /// differ.
        /// </summary>
        public const string QuickStartCliSend = "QuickStartCliSend";
        public const string ReadyRequest = "ReadyRequest";
        public const string RefreshArrow = "RefreshArrow";
        public const string RefreshDuiWuFen = "RefreshDuiWuFen";
        public const string RefreshMJSelect = "RefreshMJSelect";
        public const string RefreshRemainCount = "RefreshRemainCount";
        public const string RefreshTotalScore = "RefreshTotalScore";
        public const string RefreshWIFI = "RefreshWIFI";
        public const string ResetCountDown = "ResetCountDown";
        public const string Send_hu = "Send_hu";
        /// <summary>
        /// sendTableChat starts lower case, as NotificationConst.MSG_SENDTABLECHAT spells it; a
        /// capitalised value would be another notification.
        /// </summary>
        public const string sendTableChat = "sendTableChat";
        public const string ShowJushu = "ShowJushu";
        public const string ShowReadyBtn = "ShowReadyBtn";
        public const string ShowUIDuiWuFen = "ShowUIDuiWuFen";
        public const string TuiShuiAnimate = "TuiShuiAnimate";
        public const string UserReady = "UserReady";
        public const string YiPaoDuoXiang = "YiPaoDuoXiang";
    }
}
