/*
 * Sends a table_call request with the grabHuGang action for the tile given as the notification
 * body, together with the player's location ids and the table's current action id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Grab hu gang cli cmd.
/// 抢杠胡
/// </summary>
public class grabHuGang_CliCmd : SimpleCommand
{

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		base.Execute(notification);
		// The body must be a boxed int; a null body or any other type throws before a request is
		// built.
		int optTile = (int)notification.Body;
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		GameTableData tableData = gameTableProxy.GetGameTableData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		RoomData roomData = roomProxy.GetData;
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;
		JsonData request = JsonData.New ();
		request ["cmd"] = "table_call";
		request ["apiVersion"] = 5;
		var requestData = JsonData.New();
		request ["params"] = requestData;
		requestData["userId"] = accountData.userId;
		requestData["gameId"] = roomData.locData.gameId;
		requestData["intClientId"] = GameConnectDef.intClientId;
		requestData["msgVer"] = 2;
		requestData["action"] =  "grabHuGang";
		// Only the single tile is sent. There is no pattern or style field for this action.
		requestData["tile"] = optTile;
		requestData["tableId"] =  roomData.locData.tableId;
		requestData["seatId"] = roomData.locData.seatId;
		requestData["action_id"] = tableData.AcitonId;
		requestData["roomId"]  = roomData.locData.roomId;
		JsonRequest request1 = new JsonRequest (request);
		request1.Send ();
	}
}
