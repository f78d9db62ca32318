/*
 * Sends a table_call request with the chi action: the claimed tile plus the tiles that form the
 * sequence, together with the player's location ids and the table's current action id. The body is
 * cast directly to OptionChiData, so any other body type throws before a request is built.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Chi cli command.
/// </summary>
public class chiCliCmd : SimpleCommand
{

	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		var data = (OptionChiData)notification.Body;
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		GameTableData tableData = gameTableProxy.GetGameTableData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		RoomData roomData = roomProxy.GetData;
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;
		JsonData request = JsonData.New ();
		request["cmd"] = "table_call";
		request["apiVersion"] = 5;
		var requestData = JsonData.New();
		request["params"] = requestData;
		requestData["userId"] = accountData.userId;
		requestData["gameId"] = roomData.locData.gameId;
		requestData["intClientId"] = GameConnectDef.intClientId;
		requestData["msgVer"] = 2;
		requestData["action"] = "chi";
		JsonData pattern = JsonData.New();
		pattern.SetJsonType(JsonType.Array);
		requestData["pattern"] = pattern;
		requestData["tile"] = data.opTile;
		// pattern lists mjOutValue in its stored order. It was attached to params above and is
		// filled in place here.
		for (int i = 0; i < data.mjOutValue.Count; i++) {
			pattern.Add(data.mjOutValue[i]);
		}
		// For chi, style is always sent as -1.
		requestData["style"] = -1;
		requestData["tableId"] =  roomData.locData.tableId;
		requestData["seatId"] = roomData.locData.seatId;
		requestData["action_id"] = tableData.AcitonId;
		requestData["roomId"]  = roomData.locData.roomId;
		JsonRequest request1 = new JsonRequest (request);
		request1.Send ();
	}
}
