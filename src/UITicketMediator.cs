/*
 * Mediator for the main ticket panel. It subscribes to the panel's show, close, history, add and
 * charge callbacks and turns them into notifications or UI actions. It also routes UpdateMoney,
 * RefreshItems and RefreshLed notifications back into panel updates. Before asking for the charge
 * popup, the charge callback checks the player's coupon count against the item price. Coupon data
 * comes from RoleProxy, which is looked up in OnRegister.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITicketMediator : Mediator
{
    RoleProxy roleProxy;
    public UITicketMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // These handlers dereference roleProxy, which is set only in OnRegister, so they must not
        // fire before the mediator is registered.
        GetUITicketPanel.OnShowCall += () =>
        {
            GetUITicketPanel.UpdateCoupon(roleProxy.GetData.GetCouponTx);

            TaskGetRewardData taskrqdata = new TaskGetRewardData();
            taskrqdata.action = "ui";
            SendNotification("happyBag", taskrqdata);
        };
        GetUITicketPanel.BtnCloseCall += () =>
        {
            UIManager.DestroyUI("UITicketPanel", true);
        };
        GetUITicketPanel.OnHistoryCall += () =>
        {
            SendNotification(UITicketNotification.ShowHistoryPop);
        };
        GetUITicketPanel.OnAddCall += () =>
        {
            SendNotification(UITicketNotification.ShowAddPop);
        };
        GetUITicketPanel.OnChargeCall += (TicketShopItem ticketItem) =>
        {
            if (ticketItem != null)
            {
                // Only a coupon count strictly below the price fails. Coupon 100 against price 100
                // goes on to ShowChargePop, while 99 shows the not-enough-tickets tip.
                if (roleProxy.GetData.coupon < ticketItem.price)
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsSystemPanel", new ShowTipsData()
                    {
                        isStopEvent = true,
                        text = "兑换失败，奖券不足"
                    }, UIManager.UIOpenAction.DestorySameLayer, false);
                }
                else
                {
                    SendNotification(UITicketNotification.ShowChargePop, ticketItem);
                }
            }
            else
            {
                UnityEngine.Debug.LogError("兑换失败 , ticketItem = NULL");
            }
        };
    }

    protected UITicketPanel GetUITicketPanel { get { return (ViewComponent as UITicketPanel); } }

    public override string[] ListNotificationInterests()
    {
        List<string> _listString = new List<string>();
        _listString.Add("UpdateMoney");
        _listString.Add(UITicketNotification.RefreshItems);
        _listString.Add(UITicketNotification.RefreshLed);
        return _listString.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string info = notification.Name;
        if (info == null) return;

        switch (info)
        {
            case "UpdateMoney":
                GetUITicketPanel.UpdateCoupon(roleProxy.GetData.GetCouponTx);
                break;
            case UITicketNotification.RefreshItems:
                // The body is cast with as; a body of another type arrives as null, which
                // CreateItems treats as no items.
                GetUITicketPanel.CreateItems(notification.Body as List<string>);
                break;
            case UITicketNotification.RefreshLed:
                GetUITicketPanel.RefreshLed(notification.Body as List<UITicketLed>);
                break;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Throwing here aborts OnRegister when RoleProxy is missing, so RoleProxy has to be
        // registered before this mediator.
        this.roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("RoleProxyis null.");
        }
    }
}
