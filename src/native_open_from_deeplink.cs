/*
 * Logs the responseMsg of a deep-link launch when one is present, and takes no other action.
 */
using PureMVC.Patterns.Command;
using LitJson;


public class native_open_from_deeplink : SimpleCommand
{
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        JsonData body = notification.Body as JsonData;
        if (body["responseMsg"] != null)
        {
            UnityEngine.Debug.Log("native_open_from_deeplink:responseMsg:" + body["responseMsg"].ToString());
        }


    }
}
