/*
 * Mediator for the record popup. On ShowHistoryPop it calls Show(true), whose OnShowCall hook
 * sends TicketCliCmd "history". A later RefrestHistory notification carries the list that
 * RefreshHistory renders.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;


public class UITicketRecordPanelMediator : Mediator
{
    public UITicketRecordPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The hook is subscribed in the constructor, so it exists as soon as the panel adds this
        // mediator.
        GetUITicketRecordPanel.OnShowCall += () =>
        {
            SendNotification("TicketCliCmd", "history");
        };
    }

    protected UITicketRecordPanel GetUITicketRecordPanel { get { return (ViewComponent as UITicketRecordPanel); } }

    public override string[] ListNotificationInterests()
    {
        List<string> _listString = new List<string>();
        _listString.Add(UITicketNotification.RefrestHistory);
        _listString.Add(UITicketNotification.ShowHistoryPop);
        return _listString.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UITicketNotification.RefrestHistory:
                // A body that isn't a List<TicketHistory> arrives as null and shows the empty
                // view.
                GetUITicketRecordPanel.RefreshHistory(notification.Body as List<TicketHistory>);
                break;
            case UITicketNotification.ShowHistoryPop:
                GetUITicketRecordPanel.Show(true);
                break;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }
}
