/*
 * Sends a daily_free_give request whose action name is the notification body, cast to string. It
 * uses its own cmd instead of table_call, fixes gameId at 9999 and carries no room or table ids.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Daily free give cmd.
/// </summary>
public class daily_free_giveCliCmd:SimpleCommand
{
	
	/// <summary>
	/// Execute the specified notification.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;
		// A body that is not a string throws InvalidCastException here.
		var action = (string)notification.Body;

		JsonData requestData = new JsonData
		{
			["cmd"] = "daily_free_give",
			["apiVersion"] = 5
		};
		var data = new JsonData();
		requestData["params"] = data;
		data["userId"] = accountData.userId;
		data["gameId"] = 9999;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = action;
		JsonRequest request = new JsonRequest(requestData);
		request.Send();
	}

}
