/*
 * Sends a table_call request with the leave action, unless the room data reports a 2v2 room type,
 * in which case nothing is sent. The location can come from a LeaveData body; otherwise it is
 * copied from the room's location data. LeaveData holds the room, table and seat ids to leave.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
public class leaveCliCmd:SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute (notification);
		var roomProxy=ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		if(roomProxy == null)
		{
			UnityEngine.Debug.LogError(SceneMgr.Instance.CurrentSceneName);
			UnityEngine.Debug.LogError("roomProxy is null");
			return;
		}
		var roomData=roomProxy.GetData;
        // This check runs before the body is read, so a 2v2 room ignores even an explicit
        // LeaveData.
        if (roomData.Is2v2RoomType())
        {
            return;
        }
		var param=notification.Body as LeaveData;
		// A body of any other type also ends up here, since as yields null.
		if(param == null)
		{
			param=new LeaveData();
			param.roomId=roomData.locData.roomId;
			param.seatId=roomData.locData.seatId;
			param.tableId=roomData.locData.tableId;
		}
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
		pRequestDataParams["action"] = "leave";
		pRequestDataParams["roomId"] = param.roomId;
		pRequestDataParams["tableId"] = param.tableId;
		pRequestDataParams["seatId"] = param.seatId;
		pRequestData["cmd"] = "table_call";
		pRequestData["apiVersion"] = 5;
		pRequestData["params"] = pRequestDataParams;
		JsonRequest jsonRequest = new JsonRequest(pRequestData);
		jsonRequest.Send();
	}
}
public class LeaveData
{
	public long roomId;
	public long tableId;
	public int seatId;
}
