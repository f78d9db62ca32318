/*
 * Turns a PureMVC notification into an on-screen UI component. The notification's Type string
 * names the panel to build, and its Body may carry a ShowUIArg. Execute first gets an empty holder
 * from LGui.LGuiGlobal.Mgr under UIRoot.RootObject. A string switch then picks the concrete BaseUI
 * subclass, adds it as a component on that holder's GameObject, and passes component, holder,
 * argument and name to UIManager.instance.CreateUI. The switch is the only place here that ties a
 * type string to a class, so a new panel needs its own case. Both managers are reached as shared
 * globals rather than passed in.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

/// <summary>
/// Keeps no fields of its own. Everything it uses comes from the notification handed to Execute or
/// from the two global managers, and each call that matches a case adds a fresh component instead
/// of reusing one from an earlier call.
/// </summary>
public class CreateUICommand : SimpleCommand
{
	/// <summary>
	/// Runs once per notification routed to this command and returns nothing. The order of steps is
	/// fixed: holder first, then component, then CreateUI. The manager therefore always receives a
	/// component that is already attached to the holder it is given alongside.
	/// </summary>
	public override void Execute(INotification notification)
	{
		// Runs the SimpleCommand base behaviour before any UI work, so whatever the base does
		// happens ahead of the holder creation and the switch.
		base.Execute(notification);
		// The as-cast never throws. When Body is null or is some other type, openArg is simply
		// null, and that null is handed unchanged to CreateUI in whichever case matches.
		var openArg = notification.Body as ShowUIArg;
		// Called before the switch and independent of it, so a holder is requested for every
		// notification, even one whose Type matches no case below. It is placed under
		// UIRoot.RootObject and given notification.Type as its second argument, the same string
		// the switch then tests.
		var ui_empty = LGui.LGuiGlobal.Mgr.CreateEmpty(UIRoot.RootObject, notification.Type);
		// Declared as the shared base type so that every case can assign to it. This means each
		// class added in the cases must derive from BaseUI, or that case will not compile. It
		// stays null when no case matches.
		BaseUI ui = null;
		// C# compares string switch labels by exact, case-sensitive ordinal equality. For example
		// "UIMailPanel" matches, but "uimailpanel" or "UIMailPanel " with a trailing space do not.
		// Such a notification, like a null Type, falls through with no default branch: it leaves
		// the holder from the CreateEmpty call with no component, and CreateUI is never called.
		switch(notification.Type)
		{
            // Every case repeats the same two steps with its own class. First it calls
            // AddComponent<T> on the holder's GameObject, then it calls CreateUI with the same
            // string as the case label. The manager is therefore always told the name that
            // selected the case.
            case "UIRuleDesPanel":
                // AddComponent attaches the new component to the holder's GameObject and returns
                // it. For a MonoBehaviour on an active object, Unity runs Awake inside this call.
                // Any such setup therefore happens before CreateUI receives openArg.
                ui = ui_empty.gameObject.AddComponent<UIRuleDesPanel>();
                // CreateUI receives the component through its BaseUI-typed variable, so the
                // manager works with it only as the base type, whatever concrete class was added.
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIRuleDesPanel");
                break;
            case "UILaiziPanel":
                ui = ui_empty.gameObject.AddComponent<UILaiziPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UILaiziPanel");
                break;
            case "UIRuYiPanel":
                ui = ui_empty.gameObject.AddComponent<UIRuYiPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIRuYiPanel");
                break;
            case "UIDongShanPanel":
                ui = ui_empty.gameObject.AddComponent<UIDongShanPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIDongShanPanel");
                break;
            case "UIFanbenPanel":
                ui = ui_empty.gameObject.AddComponent<UIFanbenPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFanbenPanel");
                break;
            // A label does not need any particular prefix or suffix. It only has to equal,
            // character for character, the Type string the sender puts on the notification.
            case "FixTopRightUI":
                ui = ui_empty.gameObject.AddComponent<FixTopRightUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "FixTopRightUI");
                break;
            case "UIRevengePanel":
                ui = ui_empty.gameObject.AddComponent<UIRevengePanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIRevengePanel");
                break;
            case "UIGoodLuckPanel":
                ui = ui_empty.gameObject.AddComponent<UIGoodLuckPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIGoodLuckPanel");
                break;
            case "UIComeBack":
                ui = ui_empty.gameObject.AddComponent<UIComeBack>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIComeBack");
                break;
            case "StoreCommonGiftUI":
                ui = ui_empty.gameObject.AddComponent<StoreCommonGiftUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "StoreCommonGiftUI");
                break;
            case "UIToastPanel":
                ui = ui_empty.gameObject.AddComponent<UIToastPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIToastPanel");
                break;
            case "UIPaoMaDengTipsPanel":
                ui = ui_empty.gameObject.AddComponent<UIPaoMaDengTipsPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIPaoMaDengTipsPanel");
                break;
            // The match is on the whole string. Labels that share parts, such as this one and
            // "UITipsSystemNetLoadingPanel" or "UITipsSystemPanel", never select each other's
            // case.
            case "UITipsLoadingPanel":
                ui = ui_empty.gameObject.AddComponent<UITipsLoadingPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UITipsLoadingPanel");
                break;
            case "UITipsSystemNetLoadingPanel":
                ui = ui_empty.gameObject.AddComponent<UITipsSystemNetLoadingPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UITipsSystemNetLoadingPanel");
                break;
            case "UIUserAgreenMentPanel":
                ui = ui_empty.gameObject.AddComponent<UIUserAgreenMentPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIUserAgreenMentPanel");
                break;
            case "UINoLossPanel":
                ui = ui_empty.gameObject.AddComponent<UINoLossPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UINoLossPanel");
                break;
            case "UITipsSystemPanel":
                ui = ui_empty.gameObject.AddComponent<UITipsSystemPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UITipsSystemPanel");
                break;
            case "UITipsPrizePanel":
                ui = ui_empty.gameObject.AddComponent<UITipsPrizePanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UITipsPrizePanel");
                break;
            case "UIRoomLimitPanel":
                ui = ui_empty.gameObject.AddComponent<UIRoomLimitPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIRoomLimitPanel");
                break;
            case "UIDailyGivePanel":
                ui = ui_empty.gameObject.AddComponent<UIDailyGivePanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIDailyGivePanel");
                break;
            case "UINotEnoughPanel":
                ui = ui_empty.gameObject.AddComponent<UINotEnoughPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UINotEnoughPanel");
                break;
            case "UITipsPlayingPanel":
                ui = ui_empty.gameObject.AddComponent<UITipsPlayingPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UITipsPlayingPanel");
                break;
            case "UIFeedbackPanel":
                ui = ui_empty.gameObject.AddComponent<UIFeedbackPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFeedbackPanel");
                break;
            case "UITaskPanel":
                ui = ui_empty.gameObject.AddComponent<UITaskPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UITaskPanel");
                break;
            case "UI2v2ActivityPanel":
                ui = ui_empty.gameObject.AddComponent<UI2v2ActivityPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UI2v2ActivityPanel");
                break;
            case "UIHelpPanel":
                ui = ui_empty.gameObject.AddComponent<UIHelpPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIHelpPanel");
                break;
            case "UIMailPanel":
                ui = ui_empty.gameObject.AddComponent<UIMailPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIMailPanel");
                break;
            case "UIMailDetailInfoPanel":
                ui = ui_empty.gameObject.AddComponent<UIMailDetailInfoPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIMailDetailInfoPanel");
                break;
            case "UISettingPanel":
                ui = ui_empty.gameObject.AddComponent<UISettingPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UISettingPanel");
                break;
            // Here the label and the class name differ. Senders must use "BonusUI" to get a
            // UIBonus, and CreateUI is given "BonusUI", not the class name.
            case "BonusUI":
                ui = ui_empty.gameObject.AddComponent<UIBonus>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "BonusUI");
                break;
            case "StoreBuyUI":
                ui = ui_empty.gameObject.AddComponent<StoreBuyUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "StoreBuyUI");
                break;
            case "StoreTableUI":
                ui = ui_empty.gameObject.AddComponent<StoreTableUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "StoreTableUI");
                break;
            case "UIYuYue":
                ui = ui_empty.gameObject.AddComponent<UIYuYue>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIYuYue");
                break;
            case "UIMonthlyBag":
                ui = ui_empty.gameObject.AddComponent<UIMonthlyBag>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIMonthlyBag");
                break;
            case "UIFenXiang":
                ui = ui_empty.gameObject.AddComponent<UIFenXiang>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFenXiang");
                break;
            // Each store-related label selects its own class. Sending "StoreUI" adds only a
            // StoreUI and does not also build StoreBuyUI or StoreTableUI.
            case "StoreUI":
                ui = ui_empty.gameObject.AddComponent<StoreUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "StoreUI");
                break;
            case "DebugUI":
                ui = ui_empty.gameObject.AddComponent<DebugUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "DebugUI");
                break;
            case "UITicketPanel":
                ui = ui_empty.gameObject.AddComponent<UITicketPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UITicketPanel");
                break;
            case "UINewDailyPanel":
                ui = ui_empty.gameObject.AddComponent<UINewDailyPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UINewDailyPanel");
                break;
            case "UIMascotDailyPanel":
                ui = ui_empty.gameObject.AddComponent<UIMascotDailyPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIMascotDailyPanel");
                break;
            case "UIFirstChargeGiftPanel":
                ui = ui_empty.gameObject.AddComponent<UIFirstChargeGiftPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFirstChargeGiftPanel");
                break;
            case "UIActivityPanel":
                ui = ui_empty.gameObject.AddComponent<UIActivityPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIActivityPanel");
                break;
            case "UINewYearActivityPanel":
                ui = ui_empty.gameObject.AddComponent<UINewYearActivityPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UINewYearActivityPanel");
                break;
            case "UIPersonInfoPanel":
                ui = ui_empty.gameObject.AddComponent<UIPersonInfoPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIPersonInfoPanel");
                break;
            // Nothing in this switch orders one panel after another. Whether loading, login and
            // main screens appear in sequence depends entirely on which notifications are sent and
            // when.
            case "LoadingUI":
                ui = ui_empty.gameObject.AddComponent<LoadingUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "LoadingUI");
                break;
            case "LoginUI":
                ui = ui_empty.gameObject.AddComponent<LoginUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "LoginUI");
                break;
            case "MainUI":
                ui = ui_empty.gameObject.AddComponent<MainUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "MainUI");
                break;
            case "UIFriendPanel":
                ui = ui_empty.gameObject.AddComponent<UIFriendPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFriendPanel");
                break;
            case "UICreateFriendRoomPanel":
                ui = ui_empty.gameObject.AddComponent<UICreateFriendRoomPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UICreateFriendRoomPanel");
                break;
            case "UIJoinFriendRoomPanel":
                ui = ui_empty.gameObject.AddComponent<UIJoinFriendRoomPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIJoinFriendRoomPanel");
                break;
            case "UIFriendVotePanel":
                ui = ui_empty.gameObject.AddComponent<UIFriendVotePanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFriendVotePanel");
                break;
            case "UIFriendTableEndUI":
                ui = ui_empty.gameObject.AddComponent<UIFriendTableEndUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFriendTableEndUI");
                break;
            case "RoomUI":
                ui = ui_empty.gameObject.AddComponent<RoomUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "RoomUI");
                break;
            case "Room2v2UI":
                ui = ui_empty.gameObject.AddComponent<Room2v2UI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "Room2v2UI");
                break;
            case "HappyRoomUI":
                ui = ui_empty.gameObject.AddComponent<HappyRoomUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "HappyRoomUI");
                break;
            case "GameUIPanel":
                ui = ui_empty.gameObject.AddComponent<GameUIPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "GameUIPanel");
                break;
            // The end-of-game labels from here on each map to a separate class. This command only
            // matches the string, so picking the right one for a given game is up to whoever sets
            // Type.
            case "UIGameEndUI":
                ui = ui_empty.gameObject.AddComponent<UIGameEndUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIGameEndUI");
                break;
            case "UIErrenGameEndUI":
                ui = ui_empty.gameObject.AddComponent<UIErrenGameEndUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIErrenGameEndUI");
                break;
            case "UICommonGameEndUI":
                ui = ui_empty.gameObject.AddComponent<UICommonGameEndUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UICommonGameEndUI");
                break;
            case "UI2v2GameEndUI":
                ui = ui_empty.gameObject.AddComponent<UI2v2GameEndUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UI2v2GameEndUI");
                break;
            case "UIStopEvent":
                ui = ui_empty.gameObject.AddComponent<UIStopEvent>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIStopEvent");
                break;
            case "UIGamePopPanel":
                ui = ui_empty.gameObject.AddComponent<UIGamePopPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIGamePopPanel");
                break;
            case "ShopUI":
                ui = ui_empty.gameObject.AddComponent<ShopUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "ShopUI");
                break;
            case "TeachGuideUI":
                ui = ui_empty.gameObject.AddComponent<TeachGuideUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "TeachGuideUI");
                break;
            case "UIBagPanel":
                ui = ui_empty.gameObject.AddComponent<UIBagPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIBagPanel");
                break;
            case "UIDoubleEggActivityPanel":
                ui = ui_empty.gameObject.AddComponent<UIDoubleEggActivityPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIDoubleEggActivityPanel");
                break;
            case "UIDoubleEggActGiftPanel":
                ui = ui_empty.gameObject.AddComponent<UIDoubleEggActGiftPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIDoubleEggActGiftPanel");
                break;
            case "UIWorldChatPanel":
                ui = ui_empty.gameObject.AddComponent<UIWorldChatPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIWorldChatPanel");
                break;
            // Another label that differs from its class. "UIDoublePanelName" adds a UIDoublePanel,
            // and the longer label, not the class name, is what CreateUI receives.
            case "UIDoublePanelName":
                ui = ui_empty.gameObject.AddComponent<UIDoublePanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIDoublePanelName");
                break;
            case "UILuckPanel":
                ui = ui_empty.gameObject.AddComponent<UILuckPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UILuckPanel");
                break;
            case "UIJubaopenPanel":
                ui = ui_empty.gameObject.AddComponent<UIJubaopenPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIJubaopenPanel");
                break;
            case "UIHaiDiLaoYue":
                ui = ui_empty.gameObject.AddComponent<UIHaiDiLaoYue>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIHaiDiLaoYue");
                break;
            case "UISurveyPanel":
                ui = ui_empty.gameObject.AddComponent<UISurveyPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UISurveyPanel");
                break;
            case "UIMobileVerifyPanel":
                ui = ui_empty.gameObject.AddComponent<UIMobileVerifyPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIMobileVerifyPanel");
                break;
            case "UIShakeAwardPanel":
                ui = ui_empty.gameObject.AddComponent<UIShakeAwardPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIShakeAwardPanel");
                break;
            case "UIFriendSystemPanel":
                ui = ui_empty.gameObject.AddComponent<UIFriendSystemPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFriendSystemPanel");
                break;
            case "UIFriendInvitePanel":
                ui = ui_empty.gameObject.AddComponent<UIFriendInvitePanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIFriendInvitePanel");
                break;
            case "UIVIPPanel":
                ui = ui_empty.gameObject.AddComponent<UIVIPPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UIVIPPanel");
                break;
            case "UISurveyAwardPanel":
                ui = ui_empty.gameObject.AddComponent<UISurveyAwardPanel>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UISurveyAwardPanel");
                break;
            case "UILiujuGameEndUI":
                ui = ui_empty.gameObject.AddComponent<UILiujuGameEndUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "UILiujuGameEndUI");
                break;
            // Last case. A Type not listed above leaves the switch with ui still null and raises
            // no error here. New cases can go anywhere in the switch, but two cases with the same
            // label will not compile.
            case "RoomXlhzUI":
                ui = ui_empty.gameObject.AddComponent<RoomXlhzUI>();
                UIManager.instance.CreateUI(ui, ui_empty, openArg, "RoomXlhzUI");
                break;
		}
	}
}
