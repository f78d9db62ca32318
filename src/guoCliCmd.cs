/*
 * Sends a table_call request with the pass action that carries only identifiers: the user id, the
 * game, room, table and seat ids, and the table's current action id. The notification body is not
 * read.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Guo cli command.
/// 过
/// </summary>
public class guoCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		GameTableData tableData = gameTableProxy.GetGameTableData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		RoomData roomData = roomProxy.GetData;
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;
		JsonData request = LitJson.JsonData.New();
		request ["cmd"] = "table_call";
		request ["apiVersion"] = 5;
		JsonData requestData = LitJson.JsonData.New();
		request ["params"] = requestData;
		requestData ["userId"] = accountData.userId;
		requestData ["gameId"] = roomData.locData.gameId;
		requestData ["intClientId"] = GameConnectDef.intClientId;
		requestData ["msgVer"] = 2;
		requestData ["action"] = "pass";
		requestData["tableId"] =  roomData.locData.tableId;
		requestData["seatId"] = roomData.locData.seatId;
		// action_id comes from the game table data; every other id comes from the account or room
		// proxies.
		requestData["action_id"] = tableData.AcitonId;
		requestData["roomId"]  = roomData.locData.roomId;
		JsonRequest rqst = new JsonRequest(request);
		rqst.Send ();
    }
}
