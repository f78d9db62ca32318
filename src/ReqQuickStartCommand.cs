/*
 * Requests a quick start by sending "ReqQuickStartCliSend"; the incoming body is not passed on.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;



//请求快速开始
public class ReqQuickStartCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
		base.Execute(notification);
        SendNotification("ReqQuickStartCliSend");
	}        
}
