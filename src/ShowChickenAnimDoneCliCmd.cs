/*
 * Tells the server the chicken animation has finished by sending a table_call with action
 * "show_ji_ani_done". The user id comes from the account proxy, and the game, table, seat and room
 * ids come from the room's locData. The notification body is not read, and no action_id is
 * attached.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class ShowChickenAnimDoneCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		var jsonData = JsonData.New();
		jsonData["cmd"] = "table_call";
		jsonData["apiVersion"] = 5;
		var data = JsonData.New();
		jsonData["params"] = data;
		data["userId"] = registData.userId;
		data["gameId"] = roomData.locData.gameId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = "show_ji_ani_done";
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		data["roomId"] = roomData.locData.roomId;
		new JsonRequest(jsonData).Send();
	}
}
