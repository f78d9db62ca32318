/*
 * Sends a game_data5 request with only the user id, a fixed gameId of 9999 and the client
 * identifiers. No room, table or action ids are included, and the notification body is not read.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
public class gameOverCliCmd:SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute (notification);

		AccountProxy accountProxy=ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		var accountData = accountProxy.GetData;

		JsonData gameOverReqObj=JsonData.New();
		JsonData gameOverReqDataObj=JsonData.New();
		gameOverReqDataObj["userId"] = accountData.userId;
		gameOverReqDataObj["gameId"] = 9999;
		gameOverReqDataObj["intClientId"] = GameConnectDef.intClientId;
		gameOverReqDataObj["msgVer"] = 2;
		gameOverReqObj["cmd"] = "game_data5";
		gameOverReqObj["apiVersion"] = 5;
		gameOverReqObj["params"] = gameOverReqDataObj;
		JsonRequest jsonRequest = new JsonRequest(gameOverReqObj);
		jsonRequest.Send();
	}
}
