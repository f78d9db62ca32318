/*
 * Sends one table_call request with the charge action and a result of -1 for the player's current
 * seat. The user id comes from the account proxy, the game, room, table and seat ids from the room
 * proxy's location data, and action_id from the game table data. The notification body is not
 * read.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

/// <summary>
/// Charged quit CLI cmd.
/// 联网充充值中退出
/// </summary>
public class ChargedQuit_CliCmd : SimpleCommand
{

	public override void Execute(INotification notification)
	{
		base.Execute (notification);
		JsonData requestJson=JsonData.New ();
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		var accountData = accountProxy.GetData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();

		requestJson["cmd"] = "table_call";
		requestJson["apiVersion"] = 5;
		var data = JsonData.New();
		requestJson["params"] = data;
		data["userId"] = accountData.userId;
		data["gameId"] = roomProxy.GetData.locData.gameId;
		data["roomId"] = roomProxy.GetData.locData.roomId;
		data["tableId"] = roomProxy.GetData.locData.tableId;
		data["seatId"] = roomProxy.GetData.locData.seatId;
		// action_id is read from the table data when this command runs, so the request carries
		// whatever id the table data holds at that moment.
		data["action_id"] = gameTableProxy.GetGameTableData.AcitonId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = "charge";
		data["result"] = -1;

		JsonRequest request = new JsonRequest(requestJson);
		request.Send();
	}
}
