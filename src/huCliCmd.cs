/*
 * Sends a table_call request with the win action for the tile given as the notification body,
 * adding the player's location ids and the table's current action id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Hu cli command.
/// </summary>
public class huCliCmd : SimpleCommand
{

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// The body is unboxed as int, so a null body or a boxed value of another type throws here,
		// before any proxy is read.
		int tile =(int)notification.Body;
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
		requestData ["action"] = "win";
		// The tile is sent as the plain int from the body, with no pattern or style alongside it.
		requestData ["tile"] = tile;
		requestData["tableId"] =  roomData.locData.tableId;
		requestData["seatId"] = roomData.locData.seatId;
		requestData["action_id"] = tableData.AcitonId;
		requestData["roomId"]  = roomData.locData.roomId;

		JsonRequest rqst = new JsonRequest(request);
		rqst.Send ();

	}
}
