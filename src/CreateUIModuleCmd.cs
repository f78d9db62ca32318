/*
 * Turns a UI-module notification into a live component. The notification's Type picks one concrete
 * ModuleUI subclass, which is added to the ModuleMsg's RootObj and then initialised with its Arg.
 * After the switch, the module is tagged with the Type string and registered with UIManager under
 * the message's baseUIName, so the same key that chose the class is stored on the instance. Each
 * case pairs one key with one component type. Every key except one comes from UIModuleName_Logic,
 * and adding a panel means adding another case in the same three-line shape.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System;
using UnityEngine;
using Util;

/// <summary>
/// Stateless PureMVC command: each run works only on the notification it is handed, so nothing
/// carries over between executions.
/// </summary>
public class CreateUIModuleCmd : SimpleCommand
{
    /// <summary>
    /// Body must be a ModuleMsg. The `as` cast yields null for any other type, and the first
    /// matched case then throws on msg.RootObj. For a Type that matches no case, no component is
    /// added and module stays null.
    /// </summary>
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        ModuleMsg msg = notification.Body as ModuleMsg;
        ModuleUI module = null;
        // Type is matched by exact string equality against constant keys, so spelling and case
        // must agree; a near-miss falls through every case without any error.
        switch (notification.Type)
        {
            // Every case keeps the same order: AddComponent, then Create with Arg, whose expected
            // content is up to that panel. Because module is declared as ModuleUI, every added
            // type must derive from ModuleUI.
            case UIModuleName_Logic.UIDoubleCardResult:
                module = msg.RootObj.AddComponent<UIDoubleCardResult>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIShuangbei:
                module = msg.RootObj.AddComponent<UIShuangbei>();
                module.Create(msg.Arg);
                break;
            // The table-info panels are split by key: XueZhan, XueLiu2v2, XueLiu and the plain
            // UITableInfo key each build a different class, so sending the wrong key builds a
            // different panel on the same root.
            case UIModuleName_Logic.XueZhanUITableInfoMediatorName:
                module = msg.RootObj.AddComponent<XueZhanUITableInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.XueLiu2v2UITableInfoMediatorName:
                module = msg.RootObj.AddComponent<XueLiu2v2UITableInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIPlayingStyleMediatorName:
                module = msg.RootObj.AddComponent<UIPlayingStylePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIDingQueMediatorName:
                module = msg.RootObj.AddComponent<UIDingQuePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIUserChoiceMediatorName:
                module = msg.RootObj.AddComponent<UIUserChoicePanel>();
                module.Create(msg.Arg);
                break;
            // The 2v2 choice panel is a separate class under its own key; nothing here passes a
            // mode through Arg to distinguish it.
            case UIModuleName_Logic.UIUser2v2ChoiceMediatorName:
                module = msg.RootObj.AddComponent<UIUser2v2ChoicePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIHuanSanZhangMediatorName:
                module = msg.RootObj.AddComponent<UIHuanSanZhangPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.XueLiuUITableInfoMediatorName:
                module = msg.RootObj.AddComponent<XueLiuUITableInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIFlyScoreMediatorName:
                module = msg.RootObj.AddComponent<UIFlyScorePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIOptionMediatorName:
                module = msg.RootObj.AddComponent<UIOptionPanel>();
                module.Create(msg.Arg);
                break;
            // Nothing checks whether a panel of this type already sits on RootObj, so each
            // execution with the same key adds a further component.
            case UIModuleName_Logic.UITipsMediatorName:
                module = msg.RootObj.AddComponent<UITipsPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITuoGuanMediatorName:
                module = msg.RootObj.AddComponent<UITuoGuanPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UILoadingMediatorName:
                module = msg.RootObj.AddComponent<UILoadingPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIHuInfoMediatorName:
                module = msg.RootObj.AddComponent<UIHuInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITableInfoMediatorName:
                module = msg.RootObj.AddComponent<UITableInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITingInfoMediatorName:
                module = msg.RootObj.AddComponent<UITingInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIMatchMediatorName:
                module = msg.RootObj.AddComponent<UIMatchPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UILiuShuiMediatorName:
                module = msg.RootObj.AddComponent<UILiuShuiPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIUserInfoMediatorName:
                module = msg.RootObj.AddComponent<UIUserInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIGangChooseMediatorName:
                module = msg.RootObj.AddComponent<UIGangChoosePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIGiveUpMediatorName:
                module = msg.RootObj.AddComponent<UIGiveUpPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.ShopJinBiUIPanelMediatorName:
                module = msg.RootObj.AddComponent<ShopJinBiUIPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.ShopZuanShiUIMediatorName:
                module = msg.RootObj.AddComponent<ShopZuanShiUIPanel>();
                module.Create(msg.Arg);
                break;
            // Some keys, like this one, are named after the class instead of ending in
            // MediatorName; the name of the key does not change how the case works.
            case UIModuleName_Logic.UIYuyinPanel:
                module = msg.RootObj.AddComponent<UIYuyinPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIFriendRoomInfoPanel:
                module = msg.RootObj.AddComponent<UIFriendRoomInfoPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITableChatMediatorName:
                module = msg.RootObj.AddComponent<UITableChatPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIMenuMediatorName:
                module = msg.RootObj.AddComponent<UIMenuPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIFXpanelMediatorName:
                module = msg.RootObj.AddComponent<UIFXpanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIGameStartMediatorName:
                module = msg.RootObj.AddComponent<UIGameStartPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIGameKaiMaMediatorName:
                module = msg.RootObj.AddComponent<UIGameKaiMaPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIGameTaskMediatorName:
                module = msg.RootObj.AddComponent<UIGameTaskPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIGameTaskPopMediatorName:
                module = msg.RootObj.AddComponent<UIGameTaskPopPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIRoom2v2ChatMediatorName:
                module = msg.RootObj.AddComponent<UIRoom2v2ChatPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIRoom2v2LiuShuiMediatorName:
                module = msg.RootObj.AddComponent<UIRoom2v2LiuShuiPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITableChatWithFriendMediatorName:
                module = msg.RootObj.AddComponent<UITableChatWithFriendPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITilesMediatorName:
                module = msg.RootObj.AddComponent<UITilesPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIRoom2v2DrumUpMediatorName:
                module = msg.RootObj.AddComponent<UIRoom2v2DrumUpPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIShowChatPanel:
                module = msg.RootObj.AddComponent<UIShowChatPanel>();
                module.Create(msg.Arg);
                break;

            //消息补充卡
            case UIModuleName_Logic.UITicketChargeMediatorName:
                // The ticket group (charge, record, task) and the LaPao choice panel share the
                // same creation shape; only the key and class differ.
                module = msg.RootObj.AddComponent<UITicketChargePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITicketRecordPanelMediatorName:
                module = msg.RootObj.AddComponent<UITicketRecordPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UITicketTaskMediatorName:
                module = msg.RootObj.AddComponent<UITicketTaskPanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UILaPaoChoiceMediatorName:
                module = msg.RootObj.AddComponent<UILaPaoChoicePanel>();
                module.Create(msg.Arg);
                break;

            //聚宝盆
            case UIModuleName_Logic.UIJubaopenRuleMediatorName:
                module = msg.RootObj.AddComponent<UIJubaopenRulePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIJubaopenGetMoreMediatorName:
                module = msg.RootObj.AddComponent<UIJubaopenGetMorePanel>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIJubaopenEnterMediatorName:
                // Enter and End use Module-suffixed classes while the rest of this group are
                // Panels; both are held in the same ModuleUI variable, so they are treated
                // identically from here on.
                module = msg.RootObj.AddComponent<UIJubaopenEnterModule>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIJubaopenEndMediatorName:
                module = msg.RootObj.AddComponent<UIJubaopenEndModule>();
                module.Create(msg.Arg);
                break;
            case UIModuleName_Logic.UIJubaopenBuyMediatorName:
                module = msg.RootObj.AddComponent<UIJubaopenBuyPanel>();
                module.Create(msg.Arg);
                break;

            //筋斗云
            case UIModuleName_Logic.UIJBPGameEnterMediatorName:
                module = msg.RootObj.AddComponent<UIJBPGameEnterModule>();
                module.Create(msg.Arg);
                break;

            //兑换商城
            case UIModuleName_Logic.UIHaiDiLaoYueShop:
                module = msg.RootObj.AddComponent<UIHaiDiLaoYueShop>();
                module.Create(msg.Arg);
                break;

            case UIModuleName_Logic.UIZaJinZhuPanel:
                module = msg.RootObj.AddComponent<UIZaJinZhuPanel>();
                module.Create(msg.Arg);
                break;
            // This case matches a literal string, not a UIModuleName_Logic constant, so a sender
            // must use exactly that text; changing a constant elsewhere does not reach this case.
            case "UIPiaoChoosePanelName":
                module = msg.RootObj.AddComponent<UIPiaoChoosePanel>();
                module.Create(msg.Arg);
                break;

            case UIModuleName_Logic.UIZhuoJiAnimMediatorName:
                module = msg.RootObj.AddComponent<UIZhuoJiAnimPanel>();
                module.Create(msg.Arg);
                break;
//淄博新增
            case UIModuleName_Logic.UISearchFriendMediatorName:
                // SearchFriend, InviteFriend and LaiziSwitch also use Module-suffixed classes with
                // the same Create(msg.Arg) call.
                module = msg.RootObj.AddComponent<UISearchFriendModule>();
                module.Create(msg.Arg);
                break;

            case UIModuleName_Logic.UIInviteFriendMediatorName:
                    module = msg.RootObj.AddComponent<UIInviteFriendModule>();
                    module.Create(msg.Arg);
                    break;

            case UIModuleName_Logic.UILaiziSwitchMediatorName:
                module = msg.RootObj.AddComponent<UILaiziSwitchModule>();
                module.Create(msg.Arg);
                break;
        }

        // Create has already run when panelName is set, so code inside Create cannot read
        // panelName; the guard skips the assignment when no case matched.
        if (module != null)
        {
            module.panelName = notification.Type;
        }

        // Registration runs whether or not a case matched, so an unknown Type reaches UIManager
        // with a null module under msg.baseUIName.
        UIManager.AddModuleComponet(msg.baseUIName, module);
    }

}
