/*
 * Mediates the top-right currency bar of the main UI. The constructor wires the panel's button
 * callbacks to the shop, settings and VIP screens and to the limited-time gift bag charge, then
 * asks once for the VIP state. OnRegister resolves five proxies, throwing if any is missing, and
 * fills the three money texts. HandleNotification then refreshes the chip, diamond and coupon
 * values from the role data, but only while three flags all allow it. The button lambdas read
 * proxy fields that are assigned in OnRegister, so they depend on registration happening before
 * any click.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
public class FixTopRightUIMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "FixTopRightUIMediator";
    private GameDataProxy gameProxy;
    private AccountProxy accProxy;
    private RoomProxy roomProxy;
    private RoleProxy roleProxy;
    private TeachGuideProxy teachGuideProxy;

    /// <summary>
    /// False while the main UI tutorial has not reached its reward point; while it is false,
    /// UpdateMoney notifications are ignored and the texts show zeros.
    /// </summary>
    private bool isFinishReward;

    private bool isFinishLuckReceive = true; //幸运转盘领奖消息未收到的时候，不会更新筹码等信息

    public bool isInstantCall = true;//是否立刻调用更新函数，如果处于一次性送金筹的状态，为了播放刷新动画，会等到一次性送金筹动画结束后调用
    public FixTopRightUIMediator(String mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // The panel pulls the remaining limited-time bag seconds through this delegate;
            // elsewhere in this class -1 is treated as "no active bag".
            GetUIPanel.OnGetLeftTimeSeconds = () =>
            {
                return gameProxy.GetData.LimitTimeBagLeftSecond;
            };
            // The diamond and gold buttons both open ShopUI first and then send ShowShop with the
            // tab type to select.
            GetUIPanel.OnBtnZuanShiClickCall += () =>
            {

                // The new-user flag is sent in its string form, produced by concatenating with an
                // empty string.
                MonoSingleton<TalnotiaSDK>.Instance.BIReport("20033", new List<string> { roleProxy.GetData.isNewUser + "" });
                ApplicationFacade.Instance.CreateUIHandle("ShopUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                SendNotification("ShowShop", new ShopTypeData { shopType = ShopType.ZuanShi, noCallBack = () => { } }, null);
            };
            GetUIPanel.OnBtnSettingClickCall = () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport("20039", new List<string> { roleProxy.GetData.isNewUser + "" });
                ApplicationFacade.Instance.CreateUIHandle("UISettingPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
            };
            GetUIPanel.OnBtnJinBiClickCall = () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport("20032", new List<string> { roleProxy.GetData.isNewUser + "" });
                ApplicationFacade.Instance.CreateUIHandle("ShopUI", null, UIManager.UIOpenAction.DestorySameLayer, false);
                SendNotification("ShowShop", new ShopTypeData { shopType = ShopType.JinBi, noCallBack = () => { } }, null);
            };
            GetUIPanel.OnBtnJiangQuanClickCall = () =>
            {
            };
            GetUIPanel.btnVIPClickCall = () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(23500.ToString(), null);
                ApplicationFacade.Instance.CreateUIHandle("UIVIPPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
            };
            GetUIPanel.OnBtnLimitTimeBagClickCall = () =>
            {
                GiftBagProxy giftBagProxy = Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy;
                // The charge is requested only when a limited-time bag is active (seconds not -1)
                // and its tips data exists. The tips are marked visible, then passed as the
                // ChargeCommand body with a type string.
                if (gameProxy.GetData.LimitTimeBagLeftSecond != -1 &&
                    giftBagProxy.GetGiftBagData.limitTimeGiftBagTips != null)
                {
                    giftBagProxy.GetGiftBagData.limitTimeGiftBagTips.isShow = true;

                    SendNotification("ChargeCommand", giftBagProxy.GetGiftBagData.limitTimeGiftBagTips, "LimitTimeGitfBagCharge");
                }
            };
            // Sent once at construction, and only when a view is attached.
            SendNotification("VIPRequestState", null, null);
        }
    }

    private void UpdateMainBtnState()
    {
        GetUIPanel.UpdateLimitTimeGiftBagState(gameProxy.GetData.LimitTimeBagLeftSecond != -1);
    }

    public override void OnRegister()
    {
        base.OnRegister();

        // Each proxy is required. A missing one throws and stops registration, because the
        // callbacks and handlers use these fields without null checks.
        gameProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameProxy == null)
            throw new Exception(GameDataProxy.NAME + "is null.");

        accProxy = Facade.RetrieveProxy(AccountProxy.NAME) as AccountProxy;
        if (accProxy == null)
            throw new Exception(AccountProxy.NAME + "is null.");

        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
            throw new Exception(RoomProxy.NAME + "is null.");

        roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        if (roleProxy == null)
            throw new Exception(RoleProxy.NAME + "is null.");

        teachGuideProxy = Facade.RetrieveProxy(TeachGuideProxy.NAME) as TeachGuideProxy;
        if (teachGuideProxy == null)
            throw new Exception(TeachGuideProxy.NAME + "is null.");

        // InitData runs only after the proxies are resolved, because it reads teachGuideProxy and
        // roleProxy.
        InitData();
    }
    void InitData()
    {
        // Reward counts as finished if the tutorial is closed, the main UI step is past 0, or that
        // step is marked finished. For example, an open, unfinished tutorial at step 0 gives
        // false, and all three texts show "0".
        isFinishReward = teachGuideProxy.isClose || (teachGuideProxy.GetCurStep(TeachGuideViewType.MainUI) > 0 || teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI));
        if (!isFinishReward)
        {
            GetUIPanel.InitMoneyTxt("0", "0", "0");
            return;
        }
        GetUIPanel.InitMoneyTxt(roleProxy.GetData.GetChipTx, roleProxy.GetData.GetDiamondTx, roleProxy.GetData.GetCouponTx);
    }

    protected FixTopRightUI GetUIPanel
    {
        get
        {
            // The as cast yields null when no view, or a view of another type, is attached.
            return (ViewComponent as FixTopRightUI);
        }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();

        notificationList.Add("UpdateMoney");
        notificationList.Add("FinishGetMoney");
        notificationList.Add("OnMainDestory");
        notificationList.Add("OnMainShow");
        notificationList.Add("OnMainHide");
        notificationList.Add("SetFinishReward");
        notificationList.Add("isFinishLuckReceive");

        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "isFinishLuckReceive":
                // The body must be a boxed bool; any other body makes the cast throw.
                isFinishLuckReceive = (bool)(notification.Body);
                break;
            case "SetFinishReward":
                isFinishReward = (bool)(notification.Body);
                break;
            case "OnMainShow":
                GetUIPanel.ShowMainBtn();
                break;
            case "OnMainHide":
            // Hiding and destroying the main UI both just hide the main buttons.
            case "OnMainDestory":
                GetUIPanel.HideMainBtn();
                break;
            case "UpdateMoney":
                // Money is refreshed only when all three flags are true. An update that arrives
                // while any flag is false is dropped, not queued, so a later UpdateMoney or
                // FinishGetMoney is needed to show current values.
                if (isFinishReward && isFinishLuckReceive && isInstantCall)
                {
                    GetUIPanel.UpdateChip(roleProxy.GetData.increaseChip, roleProxy.GetData.chip, roleProxy.IsChipIncrease);
                    GetUIPanel.UpdateDiamond(roleProxy.GetData.GetDiamondTx, roleProxy.IsDiamondIncrease);
                    GetUIPanel.UpdateCoupon(roleProxy.GetData.GetCouponTx);
                }
                break;
            case "FinishGetMoney":
                // Sets the reward flag and refreshes only the chip value, without checking the
                // luck-wheel or instant-call flags.
                isFinishReward = true;
                GetUIPanel.UpdateChip(roleProxy.GetData.increaseChip, roleProxy.GetData.chip, roleProxy.IsChipIncrease);
                break;
        }
    }
    /// <summary>
    /// onReomove.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
    }
}
