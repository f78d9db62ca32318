/*
 * Connects the gold-coin panel to the facade. On registration it fetches the role and store
 * proxies, throwing if either is missing, and fills the panel from the store's jinBiDatas. After
 * that it forwards the show, refresh and money-update notifications to the panel.
 */
using Logic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;

public class ShopJinBiUIPanelMediator : Mediator
{
    public static string ShopJinBiUIMediatorName = "ShopJinBiUIMediatorName";

    private RoleProxy roleProxy;
    private StoreProxy storeProxy;

    public ShopJinBiUIPanelMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
    }

    protected ShopJinBiUIPanel GetShopJinBiUIPanel
    {
        get { return ViewComponent as ShopJinBiUIPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();

        roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;
        if (roleProxy == null) throw new Exception("RoleProxyis null.");

        storeProxy = Facade.RetrieveProxy(StoreProxy.NAME) as StoreProxy;
        if (storeProxy == null) throw new Exception(StoreProxy.NAME + "is null.");

        // Runs the first Refresh. Because the panel ignores Refresh once boxes exist, a later
        // RefreshJinBiUI only takes effect if this list was empty.
        GetShopJinBiUIPanel.Refresh(storeProxy.GetData.jinBiDatas);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var notificationList = new List<string>
        {
            StoreCmd.ShowJinBiUI,
            StoreCmd.RefreshJinBiUI,
            RoleCmd.UpdateMoney,
        };

        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case StoreCmd.ShowJinBiUI:
                // The body is expected to be a ShopTypeData; the as-cast yields null for anything
                // else.
                GetShopJinBiUIPanel.Show(notification.Body as ShopTypeData);
                break;
            case StoreCmd.RefreshJinBiUI:
                // The body must be a List<ShopItemConstData>; the as-cast yields null for anything
                // else.
                GetShopJinBiUIPanel.Refresh(notification.Body as List<ShopItemConstData>);
                break;
            case RoleCmd.UpdateMoney:
                // The notification body is ignored. Both balance texts are read fresh from
                // roleProxy.
                GetShopJinBiUIPanel.UpdateMoney(roleProxy.GetData.GetChipTx, roleProxy.GetData.GetDiamondTx);
                break;
        }
    }
}
