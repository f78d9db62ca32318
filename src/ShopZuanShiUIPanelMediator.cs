/*
 * Connects the diamond shop panel to the facade. On registration it fetches the role and store
 * proxies, throwing if either is missing, and fills the panel from zuanShiDatas. After that it
 * forwards the show, refresh and money-update notifications to the panel.
 */
using Logic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;

public class ShopZuanShiUIPanelMediator : Mediator
{
    public static string ShopZuanShiUIMediatorName = "ShopZuanShiUIMediatorName";

    private RoleProxy roleProxy;
    private StoreProxy storeProxy;

    public ShopZuanShiUIPanelMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
    }

    protected ShopZuanShiUIPanel GetShopZuanShiUIPanel
    {
        get { return ViewComponent as ShopZuanShiUIPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();

        roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        if (roleProxy == null) throw new Exception("RoleProxyis null.");

        storeProxy = Facade.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if (storeProxy == null) throw new Exception(StoreProxy.NAME + "is null.");
        // Runs the first Refresh. Later RefreshZuanShiUI notifications only rebuild after the
        // panel's OnReset has emptied its box list.
        GetShopZuanShiUIPanel.Refresh(storeProxy.GetData.zuanShiDatas);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var notificationList = new List<string>
        {
            StoreCmd.ShowZuanShiUI,
            StoreCmd.RefreshZuanShiUI,
            RoleCmd.UpdateMoney,
        };

        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case StoreCmd.ShowZuanShiUI:
                // The body should be a ShopTypeData, because the as-cast yields null for anything
                // else.
                GetShopZuanShiUIPanel.Show(notification.Body as ShopTypeData);
                break;
            case StoreCmd.RefreshZuanShiUI:
                // The body must be a List<ShopItemConstData>; the as-cast yields null for anything
                // else.
                GetShopZuanShiUIPanel.Refresh(notification.Body as List<ShopItemConstData>);
                break;
            case RoleCmd.UpdateMoney:
                // Ignores the body and reads both formatted balances from roleProxy.
                GetShopZuanShiUIPanel.UpdateMoney(roleProxy.GetData.GetChipTx, roleProxy.GetData.GetDiamondTx);
                break;
        }
    }
}
