/*
 * Asks the server to put the local player on trustee by sending a table_call with action
 * "set_trustee". It carries the user, game, table, seat and room ids and the table's current
 * AcitonId. The notification body is not read.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class set_trusteeCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var gameTableData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData;
		JsonData req = JsonData.New();
		req["cmd"] = "table_call";
		req["apiVersion"] = 5;
		var data = JsonData.New();
		req["params"] = data;
		data["userId"] = registData.userId;
		data["gameId"] = roomData.locData.gameId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = "set_trustee";
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		data["action_id"] = gameTableData.AcitonId;
		data["roomId"] = roomData.locData.roomId;
		new JsonRequest(req).Send();
	}
}
