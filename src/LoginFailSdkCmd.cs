/*
 * Shows the responseMsg field of the failure JSON as a tip, without the dialog that sends the
 * player back to login.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

public class LoginFailSdkCmd : LoginFailCmd
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonData data = notification.Body as JsonData;
        string text = data["responseMsg"].ToString();
        ShowTips(text);

    }
}
