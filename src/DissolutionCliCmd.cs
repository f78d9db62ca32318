/*
 * Sends a table_call request with an action chosen by the caller for the player's room, table and
 * seat, with gameId fixed at 9999 instead of taken from the room data. The notification body must
 * be a DissolutionReqData, which holds the action name and the vote; the vote is forwarded only
 * for the user_leave_vote action.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
public class DissolutionCliCmd:SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute (notification);
		var paramData = notification.Body as DissolutionReqData;
		var roomProxy=ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		// A missing proxy logs the current scene name, then which proxy was missing, and ends the
		// command without sending anything.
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
		pRequestDataParams["action"] = paramData.action;
		pRequestDataParams["roomId"] = roomData.locData.roomId;
		pRequestDataParams["tableId"] = roomData.locData.tableId;
		pRequestDataParams["seatId"] = roomData.locData.seatId;
		// Any other action sends no vote key, so the vote field only reaches the server for
		// user_leave_vote.
		if (paramData.action == "user_leave_vote") {
			pRequestDataParams["vote"] = paramData.vote;
		}
		pRequestData["cmd"] = "table_call";
		pRequestData["apiVersion"] = 5;
		pRequestData["params"] = pRequestDataParams;
		JsonRequest jsonRequest = new JsonRequest(pRequestData);
		jsonRequest.Send();
	}
}
public class DissolutionReqData
{
	public string action = "";
	public int vote = 0;
}
