/*
 * Defines the shop item and charge-form data types, plus the mediator that connects the charge
 * popup to the rest of the app. The mediator listens for ShowChargePop and opens the popup with
 * the chosen TicketShopItem. On commit it checks name, phone and address in that order, and shows
 * a 1.5-second tip for the first empty one. When all three are filled and an item is set, it packs
 * the inputs into TicketChargeData and sends the TicketChargeCliCmd notification. The panel is
 * then hidden, which clears its inputs.
 */
using System;
using System.Collections.Generic;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class TicketShopItem : IComparable<TicketShopItem>
{
    public string productId;
    public string displayName;
    public string pic;
    public int price;
    public string itemId;
    /// <summary>
    /// Orders items by ascending price. A null other counts as smaller, so List.Sort puts nulls
    /// first. For example, prices 50 and 20 compare as positive, so 20 is placed first.
    /// </summary>
    public int CompareTo(TicketShopItem other)
    {
        if (other == null)
        {
            return 1;
        }
        return this.price.CompareTo(other.price);
    }
}

/// <summary>
/// Form payload for a charge request. The commit handler sets only itemId, userName, phoneNumber,
/// address and extabName; every other field keeps its empty default.
/// </summary>
public class TicketChargeData
{
    public string itemId;
    public string userName;
    public string phoneNumber = string.Empty;
    public string address = string.Empty;
    public string extabName = "";

    public string proviceId = string.Empty;
    public string cityId = string.Empty;
    public string countyId = string.Empty;
    public string townId = string.Empty;

    public string proviceName = string.Empty;
    public string cityName = string.Empty;
    public string countyName = string.Empty;
    public string townName = string.Empty;

    public string wxappid = string.Empty;
}

public class UITicketChargeMediator : Mediator
{
    /// <summary>
    /// The commit handler is wired only when a view component is passed, because it reads the
    /// inputs through GetUITicketChargePanel.
    /// </summary>
    public UITicketChargeMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUITicketChargePanel.OnBtnCommitCall += () =>
            {
                if (string.IsNullOrEmpty(GetUITicketChargePanel.nameInput.Text))
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                    {
                        isStopEvent = false,
                        timer = 1.5f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                        text = "姓名不能为空"
                    }, UIManager.UIOpenAction.DestorySameLayer, false);
                    return;
                }
                if (string.IsNullOrEmpty(GetUITicketChargePanel.phoneInput.Text))
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                    {
                        isStopEvent = false,
                        timer = 1.5f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                        text = "手机号不能为空"
                    }, UIManager.UIOpenAction.DestorySameLayer, false);
                    return;
                }
                if (string.IsNullOrEmpty(GetUITicketChargePanel.addressInput.Text))
                {
                    ApplicationFacade.Instance.CreateUIHandle("UITipsLoadingPanel", new LoadingTipsData()
                    {
                        isStopEvent = false,
                        timer = 1.5f,
                        loadingTipsType = UITipsLoadingPanel.LoadingTipsType.CommonTips,
                        text = "地址不能为空"
                    }, UIManager.UIOpenAction.DestorySameLayer, false);
                    return;
                }
                // Without a selected item, no request is sent and an error is logged, but the
                // panel still closes below.
                if (GetUITicketChargePanel.m_ticketShopItem != null)
                {
                    TicketChargeData data = new TicketChargeData();
                    data.itemId = GetUITicketChargePanel.m_ticketShopItem.itemId;
                    data.userName = GetUITicketChargePanel.nameInput.Text;
                    data.phoneNumber = GetUITicketChargePanel.phoneInput.Text;
                    data.address = GetUITicketChargePanel.addressInput.Text;
                    data.extabName = "czcard";
                    SendNotification("TicketChargeCliCmd", data);
                }
                else
                {
                    UnityEngine.Debug.LogError("m_ticketShopItem = NULL");
                }
                // Hiding also clears the three inputs, so a reopened form starts empty. This runs
                // after every submit that passes validation, whether or not a request was sent.
                GetUITicketChargePanel.Show(false);
            };
        }
    }

    /// <summary>
    /// Casts the view component; the result is null when it isn't a UITicketChargePanel.
    /// </summary>
    protected UITicketChargePanel GetUITicketChargePanel { get { return (ViewComponent as UITicketChargePanel); } }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UITicketNotification.ShowChargePop:
                TicketShopItem ticketItem = notification.Body as TicketShopItem;
                // Show(TicketShopItem) stores the item as m_ticketShopItem, which the commit
                // handler later reads for itemId.
                GetUITicketChargePanel.Show(ticketItem);
                break;
        }
    }

    public override string[] ListNotificationInterests()
    {
        List<string> _listString = new List<string>();
        _listString.Add(UITicketNotification.ShowChargePop);
        return _listString.ToArray();
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }
}
