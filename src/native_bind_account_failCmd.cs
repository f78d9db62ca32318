/*
 * Handles the native bind failure by forwarding its responseMsg text as the body of an
 * AccoutBindMobileFailed notification.
 */
using PureMVC.Patterns.Command;
using LitJson;
using MiniPool;



public class native_bind_account_failCmd : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        JsonData body = notification.Body as JsonData;
        string msg = string.Empty;
        msg = body["responseMsg"].ToString();
        SendNotification("AccoutBindMobileFailed", msg);
    }
}
