/*
 * Holds the string names of in-game UI modules that CreateUIModuleCmd is asked to build, such as
 * the table, chat, tile choice, task, ticket and shop modules. Each value spells its own constant
 * name, so a name written as the constant and as a literal match. Because these are const, every
 * value is copied into each compiled user at build time, so a changed value reaches other
 * assemblies only when they are rebuilt. Most names end in MediatorName, but some carry a bare
 * panel or module name such as UIShuangbei or UIYuyinPanel, and the suffix is part of the string
 * to match.
 */
namespace Util
{
    /// <summary>
    /// Names of the UI modules that CreateUIModuleCmd builds (the type of a "CreateUIModuleCmd" notification).
    /// </summary>
    public static class UIModuleName_Logic
    {
        public const string ShopJinBiUIPanelMediatorName = "ShopJinBiUIPanelMediatorName";
        public const string ShopZuanShiUIMediatorName = "ShopZuanShiUIMediatorName";
        public const string UIDingQueMediatorName = "UIDingQueMediatorName";
        public const string UIDoubleCardResult = "UIDoubleCardResult";
        public const string UIFlyScoreMediatorName = "UIFlyScoreMediatorName";
        public const string UIFriendRoomInfoPanel = "UIFriendRoomInfoPanel";
        public const string UIFXpanelMediatorName = "UIFXpanelMediatorName";
        public const string UIGameKaiMaMediatorName = "UIGameKaiMaMediatorName";
        public const string UIGameStartMediatorName = "UIGameStartMediatorName";
        public const string UIGameTaskMediatorName = "UIGameTaskMediatorName";
        public const string UIGameTaskPopMediatorName = "UIGameTaskPopMediatorName";
        public const string UIGangChooseMediatorName = "UIGangChooseMediatorName";
        public const string UIGiveUpMediatorName = "UIGiveUpMediatorName";
        public const string UIHaiDiLaoYueShop = "UIHaiDiLaoYueShop";
        public const string UIHuanSanZhangMediatorName = "UIHuanSanZhangMediatorName";
        public const string UIHuInfoMediatorName = "UIHuInfoMediatorName";
        public const string UIInviteFriendMediatorName = "UIInviteFriendMediatorName";
        /// <summary>
        /// The Jubaopen entries, UIJBPGameEnterMediatorName and the five UIJubaopen names below it,
        /// are separate from UIName.UIJubaopenPanel and UIName.M_btn_jubaopen, which are window
        /// names with their own values.
        /// </summary>
        public const string UIJBPGameEnterMediatorName = "UIJBPGameEnterMediatorName";
        public const string UIJubaopenBuyMediatorName = "UIJubaopenBuyMediatorName";
        public const string UIJubaopenEndMediatorName = "UIJubaopenEndMediatorName";
        public const string UIJubaopenEnterMediatorName = "UIJubaopenEnterMediatorName";
        public const string UIJubaopenGetMoreMediatorName = "UIJubaopenGetMoreMediatorName";
        public const string UIJubaopenRuleMediatorName = "UIJubaopenRuleMediatorName";
        public const string UILaiziSwitchMediatorName = "UILaiziSwitchMediatorName";
        public const string UILaPaoChoiceMediatorName = "UILaPaoChoiceMediatorName";
        public const string UILiuShuiMediatorName = "UILiuShuiMediatorName";
        public const string UILoadingMediatorName = "UILoadingMediatorName";
        public const string UIMatchMediatorName = "UIMatchMediatorName";
        public const string UIMenuMediatorName = "UIMenuMediatorName";
        public const string UIOptionMediatorName = "UIOptionMediatorName";
        public const string UIPlayingStyleMediatorName = "UIPlayingStyleMediatorName";
        /// <summary>
        /// The three UIRoom2v2 names and UIUser2v2ChoiceMediatorName are distinct strings from
        /// plain counterparts such as UILiuShuiMediatorName and UIUserChoiceMediatorName, so each
        /// variant is built under its own name.
        /// </summary>
        public const string UIRoom2v2ChatMediatorName = "UIRoom2v2ChatMediatorName";
        public const string UIRoom2v2DrumUpMediatorName = "UIRoom2v2DrumUpMediatorName";
        public const string UIRoom2v2LiuShuiMediatorName = "UIRoom2v2LiuShuiMediatorName";
        public const string UISearchFriendMediatorName = "UISearchFriendMediatorName";
        public const string UIShowChatPanel = "UIShowChatPanel";
        public const string UIShuangbei = "UIShuangbei";
        /// <summary>
        /// UITableChatMediatorName has the same value as
        /// UITableChatWithFriendPanel.UITableChatMediatorName, the name that panel registers its
        /// mediator under, while UITableChatWithFriendMediatorName is a different string.
        /// </summary>
        public const string UITableChatMediatorName = "UITableChatMediatorName";
        public const string UITableChatWithFriendMediatorName = "UITableChatWithFriendMediatorName";
        public const string UITableInfoMediatorName = "UITableInfoMediatorName";
        /// <summary>
        /// The three ticket names share the UITicket prefix but differ after it, so each must be
        /// matched by its whole string.
        /// </summary>
        public const string UITicketChargeMediatorName = "UITicketChargeMediatorName";
        public const string UITicketRecordPanelMediatorName = "UITicketRecordPanelMediatorName";
        public const string UITicketTaskMediatorName = "UITicketTaskMediatorName";
        public const string UITilesMediatorName = "UITilesMediatorName";
        public const string UITingInfoMediatorName = "UITingInfoMediatorName";
        public const string UITipsMediatorName = "UITipsMediatorName";
        public const string UITuoGuanMediatorName = "UITuoGuanMediatorName";
        public const string UIUser2v2ChoiceMediatorName = "UIUser2v2ChoiceMediatorName";
        public const string UIUserChoiceMediatorName = "UIUserChoiceMediatorName";
        public const string UIUserInfoMediatorName = "UIUserInfoMediatorName";
        public const string UIYuyinPanel = "UIYuyinPanel";
        public const string UIZaJinZhuPanel = "UIZaJinZhuPanel";
        public const string UIZhuoJiAnimMediatorName = "UIZhuoJiAnimMediatorName";
        /// <summary>
        /// Besides UITableInfoMediatorName there are three table-info names, for XueLiu2v2, XueLiu
        /// and XueZhan, each its own string.
        /// </summary>
        public const string XueLiu2v2UITableInfoMediatorName = "XueLiu2v2UITableInfoMediatorName";
        public const string XueLiuUITableInfoMediatorName = "XueLiuUITableInfoMediatorName";
        public const string XueZhanUITableInfoMediatorName = "XueZhanUITableInfoMediatorName";
    }
}
