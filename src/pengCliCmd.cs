/*
 * Sends a table_call request with the peng action for the tile given as the notification body,
 * with a pattern of that tile repeated, the player's location ids and the table's current action
 * id.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Peng CLI cmd.
/// </summary>
public class pengCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// The body is unboxed as int; a null body throws here.
		int data = (int)notification.Body;
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		var accountData = accountProxy.GetData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		var roomData = roomProxy.GetData;
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		GameTableData tableData = gameTableProxy.GetGameTableData;

		JsonData request = JsonData.New ();
		request["cmd"] = "table_call";
		request["apiVersion"] = 5;
		var requestData = JsonData.New();
		request["params"] = requestData;
		requestData["userId"] = accountData.userId;
		requestData["gameId"] = roomData.locData.gameId;
		requestData["intClientId"] = GameConnectDef.intClientId;
		requestData["msgVer"] = 2;
		requestData["action"] = "peng";
		JsonData pattern = JsonData.New();
		pattern.SetJsonType(JsonType.Array);
		// pattern is attached before it is filled, so the tiles added below appear in the sent
		// request through the same object.
		requestData["pattern"] = pattern;
		requestData["tile"] = data;
		// The pattern is three copies of the tile: tile 7 gives [7, 7, 7].
		for (int i = 0; i < 3; i++) {
			pattern.Add(data);
		}
		// For peng, style is always sent as -1.
		requestData["style"] = -1;
		requestData["tableId"] =  roomData.locData.tableId;
		requestData["seatId"] = roomData.locData.seatId;
		requestData["action_id"] = tableData.AcitonId;
		requestData["roomId"]  = roomData.locData.roomId;
		JsonRequest request1 = new JsonRequest (request);
		request1.Send ();
	}
}
