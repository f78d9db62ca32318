/*
 * Holds the names of the shop and store notifications as string constants, so senders and
 * listeners share the same strings.
 */
using UnityEngine;

public class ShopUINotification
{
    public const string ShowShop = "ShowShop";
    public const string ShowJinBiUI = "ShowJinBiUI";
    public const string ShowZuanShiUI = "ShowZuanShiUI";
    public const string RefreshJinBiUI = "RefreshJinBiUI";
    public const string RefreshZuanShiUI = "RefreshZuanShiUI";
    public const string in_app_diamond_buy = "in_app_diamond_buy";
    public const string DestoryShopUI = "DestoryShopUI";
    /// <summary>
    /// The value omits the Svr suffix, so listeners must match "native_pay_success".
    /// </summary>
    public const string native_pay_successSvr = "native_pay_success";
    public const string RefreshStoreAvatar = "RefreshStoreAvatar";
    public const string RefreshStoreSelectState = "RefreshStoreSelectState";
    public const string OnStoreDataInit = "OnStoreDataInit";
    public const string RefreshAllStoreHandler = "RefreshAllStoreHandler";
    public const string WearStoreAvatar = "WearStoreAvatar";
    public const string RefreshStoreGift = "RefreshStoreGift";
}
