/*
 * Stores the native responseMsg as TalnotiaSDK's DeviceUUID. A missing value keeps the previous
 * UUID.
 */
using PureMVC.Patterns.Command;
using LitJson;

public class native_get_device_uuidCmd:SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        JsonData body = notification.Body as JsonData;
        if (body["responseMsg"] != null)
        {
           TalnotiaSDK.Instance.DeviceUUID = body["responseMsg"].ToString();
        }
    }
}
