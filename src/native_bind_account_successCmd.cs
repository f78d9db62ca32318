/*
 * Handles a successful bind from native code. When the body carries a mobileNum, it sends
 * AccoutBindMobileSuccess and then copies the number into AccountData.bindMobileNumber. PureMVC
 * notifications run synchronously, so listeners that read AccountData during that notification
 * still see the old number.
 */
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;


public class native_bind_account_successCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        base.Execute(notification);
        JsonData body = notification.Body as JsonData;
        if (body["mobileNum"] != null)
        {
            string mobileNum = body["mobileNum"].ToString();
            SendNotification("AccoutBindMobileSuccess", mobileNum);
            AccountProxy vistorlogProxy = Facade.RetrieveProxy("AccountProxy") as AccountProxy;
            // Skipped when the proxy or its data is missing, and the notification has already gone
            // out by then.
            if (vistorlogProxy != null)
            {
                AccountData accountdata = vistorlogProxy.Data as AccountData;
                if (accountdata != null)
                {
                    accountdata.bindMobileNumber = mobileNum;
                }
            }
        }
    }
}
