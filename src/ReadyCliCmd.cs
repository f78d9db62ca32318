/*
 * Sends a table_call request with the ready action for the player's current room, table and seat.
 * The user id comes from the account proxy and the location ids from the room proxy. gameId is
 * fixed at 9999, and no action_id is included.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
public class ReadyCliCmd:SimpleCommand
{

	public override void Execute(INotification notification)
	{
		base.Execute (notification);
		var roomProxy=ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		// A missing room or account proxy is logged with the current scene name and stops the
		// command before any request is built.
		if(roomProxy == null)
		{
			UnityEngine.Debug.LogError(SceneMgr.Instance.CurrentSceneName);
			UnityEngine.Debug.LogError("roomProxy is null");
			return;
		}
		var roomData=roomProxy.GetData;
		var accountProxy=ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		if(accountProxy == null)
		{
			UnityEngine.Debug.LogError(SceneMgr.Instance.CurrentSceneName);
			UnityEngine.Debug.LogError("accountProxy is null");
			return;
		}
		var accountData = accountProxy.GetData;
		JsonData pRequestData=LitJson.JsonData.New();
		JsonData pRequestDataParams=LitJson.JsonData.New();
		pRequestDataParams["userId"] = accountData.userId;
		pRequestDataParams["gameId"] = 9999;
		pRequestDataParams["intClientId"] = GameConnectDef.intClientId;
		pRequestDataParams["msgVer"] = 2;
		pRequestDataParams["action"] = "ready";
		pRequestDataParams["roomId"] = roomData.locData.roomId;
		pRequestDataParams["tableId"] = roomData.locData.tableId;
		pRequestDataParams["seatId"] = roomData.locData.seatId;
		pRequestData["cmd"] = "table_call";
		pRequestData["apiVersion"] = 5;
		pRequestData["params"] = pRequestDataParams;
		JsonRequest jsonRequest = new JsonRequest(pRequestData);
		jsonRequest.Send();
	}
}
