/*
 * Connects the monthly gift bag popup to the game's proxies and notifications. The constructor
 * subscribes to the view's buy, show and hide actions. OnRegister then fetches the gift bag, role
 * and game data proxies that those handlers use and fills the view from the monthly gift bag
 * config. ShowMonthlyBag and HideMonthlyBag notifications open or destroy the panel through
 * UIManager.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;

public class UIMonthlyBagMediator : Mediator
{
    public static string NAME = "UIMonthlyBagMediator";

    GiftBagProxy giftBagProxy;
    GameDataProxy gameDataProxy;
    RoleProxy roleProxy;
    public UIMonthlyBagMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // Handlers are attached only when a view is given. They read proxy fields that OnRegister
        // assigns, so they must not fire before registration.
        if (viewComponent != null)
        {
            GetUIMonthlyBag.OnBuyClickCall += () =>
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(20251.ToString(), new List<string>() { roleProxy.GetData.isNewUser.ToString() });

                // Without a monthly bag config the click only sends the report; no loading tip or
                // purchase request follows.
                if (giftBagProxy.GetGiftBagData.monthlyGiftBag != null)
                {
                LoadingTipsData loading = new LoadingTipsData() { loadingTipsType = UITipsLoadingPanel.LoadingTipsType.Rotate, text = "正在为您购买，请稍候" };

                    ApplicationFacade.Instance.CreateUIHandle(UITipsLoadingPanel.Name, loading, UIManager.UIOpenAction.DestorySameLayer, false);

                    // Builds a purchase request for one unit of the configured product and sends
                    // it as a coinbuy action through the store5CliCmd notification.
                    Store5CliData data = new Store5CliData();
                    data.action = "coinbuy";
                    data.prodId = giftBagProxy.GetGiftBagData.monthlyGiftBag.productId;
                    data.prodCount = 1;
                    SendNotification(GiftBagCliCmd.store5CliCmd, data);
                }
            };

            GetUIMonthlyBag.OnShowCall += () =>
            {
                // Showing records on the client that the monthly popup has appeared and sets
                // isInMonlyBuy, which the hide handler clears.
                gameDataProxy.SaveClientMonthlyPop(true);
                giftBagProxy.isInMonlyBuy = true;
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(20250.ToString(), new List<string>() { roleProxy.GetData.isNewUser.ToString() });
            };

            GetUIMonthlyBag.OnHideCall += () =>
            {
                giftBagProxy.isInMonlyBuy = false;
            };
        }
    }
    protected UIMonthlyBag GetUIMonthlyBag { get => ViewComponent as UIMonthlyBag; }

    public override void OnRegister()
    {
        base.OnRegister();
        giftBagProxy = Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy;
        // A missing gift bag or role proxy stops registration with an exception, since the buy and
        // show handlers depend on both.
        if (giftBagProxy == null)
        {
            throw new Exception($"giftBagProxy is null");
        }

        roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception($"roleProxy is null");
        }

        gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        // The view is filled once per registration, from the config held at that moment.
        GetUIMonthlyBag.InitUI(giftBagProxy.GetGiftBagData.monthlyGiftBag);
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {
        List<string> names = new List<string>();
        names.Add(MonthlyBagNotification.ShowMonthlyBag);
        names.Add(MonthlyBagNotification.HideMonthlyBag);


        return names.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case MonthlyBagNotification.ShowMonthlyBag:
                UIManager.ShowUI(UIMonthlyBag.Name);
                break;

            case MonthlyBagNotification.HideMonthlyBag:
                // Hiding destroys the panel rather than only hiding it, passing true to DestroyUI.
                UIManager.DestroyUI(UIMonthlyBag.Name, true);
                break;

            default:
                break;
        }
    }


}
