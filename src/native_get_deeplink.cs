/*
 * Stores the native responseMsg as TalnotiaSDK's UniversalLink. A missing responseMsg keeps the
 * previous link.
 */
using PureMVC.Patterns.Command;
using LitJson;



public class native_get_deeplink : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        JsonData body = notification.Body as JsonData;
        if (body["responseMsg"] != null)
        {
           TalnotiaSDK.Instance.UniversalLink = body["responseMsg"].ToString();
        }
    }
}
