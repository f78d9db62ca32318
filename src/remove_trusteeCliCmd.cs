/*
 * Asks the server to take the local player off trustee by sending a table_call with action
 * "remove_trustee". It identifies the user, game, room, table and seat from the account and room
 * proxies. No action_id is included, and the notification body is not read.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class remove_trusteeCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		var gameTableData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData;
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		// Uses index initializers, which set the cmd and apiVersion keys just like the assignments
		// in the other commands.
		JsonData req = new JsonData
		{
			["cmd"] = "table_call",
			["apiVersion"] = 5
		};
		var data = new JsonData();
		req["params"] = data;
		data["userId"] = registData.userId;
		data["gameId"] = roomData.locData.gameId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = "remove_trustee";
		data["roomId"] = roomData.locData.roomId;
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		new JsonRequest(req).Send();
	}
}
