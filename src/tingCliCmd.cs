/*
 * Sends a play action with ting set to true for the tile passed as an int body. The request
 * carries the user, game, table, seat and room ids and the table's AcitonId. Unlike the regular
 * discard command, it adds no gesture and queues no UI transitions.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class tingCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// Unboxing cast: the body must be a boxed int, or the cast throws before anything is sent.
		var dropMJV = (int)notification.Body;
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		var gameTableData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData;
		var jsonData = JsonData.New();
		jsonData["cmd"] = "table_call";
		jsonData["apiVersion"] = 5;
		var data = JsonData.New();
		jsonData["params"] = data;
		data["userId"] = registData.userId;
		data["gameId"] = roomData.locData.gameId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = "play";
		data["ting"] = true;
		data["tile"] = dropMJV;
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		data["action_id"] = gameTableData.AcitonId;
		data["roomId"] = roomData.locData.roomId;
		new JsonRequest(jsonData).Send();
	}
}
