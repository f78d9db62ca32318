/*
 * Requests the room list for the game type passed as the notification body. It returns without
 * sending anything when the body is not a GameTypeData. Otherwise it sends the user id together
 * with the type's gameId, modeName (as play_mode) and roomType.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class room_listCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		GameTypeData gameTypeData = notification.Body as GameTypeData;
		if (gameTypeData == null)
		{
			return;
		}
		JsonData jsonData = new JsonData();
		JsonData requestParams = new JsonData();
		AccountData accountData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		requestParams["userId"] = accountData.userId;
		requestParams["gameId"] = gameTypeData.gameId;
		requestParams["intClientId"] = GameConnectDef.intClientId;
		requestParams["msgVer"] = 2;
		requestParams["play_mode"] = gameTypeData.modeName;
		requestParams["roomType"] = gameTypeData.roomType;
		jsonData["cmd"] = "room_list";
		jsonData["apiVersion"] = 5;
		jsonData["params"] = requestParams;
		new JsonRequest(jsonData).Send();
	}
}
