/*
 * Handles a server location response by casting the notification body to JsonResponse, reading its
 * result and retrieving GameTableProxy.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

// 服务器返回

public class locationCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		JsonResponse resp=(JsonResponse)notification.Body;
		var result=resp.data["result"];
		var gameTableProxy=Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
	}
}
