/*
 * Sends a table_call request with the client_game_over action for the player's room, table and
 * seat. Unlike the in-hand actions, it carries no action_id. The game id comes from the room's
 * location data and the user id from the account proxy, and nothing is read from the notification
 * body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;
public class client_game_overCliCmd:SimpleCommand
{

	public override void Execute(INotification notification)
	{
		base.Execute (notification);

		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;


		// The envelope puts params under cmd table_call with apiVersion 5, the same shape the
		// other table commands use.
		JsonData pRequestData = LitJson.JsonData.New();
		pRequestData["cmd"] = "table_call";
		pRequestData["apiVersion"] = 5;
		var pRequestDataParams = LitJson.JsonData.New();
		pRequestData["params"] = pRequestDataParams;
		pRequestDataParams["userId"] = accountData.userId;
		pRequestDataParams["gameId"] = roomProxy.GetData.locData.gameId;

		pRequestDataParams["intClientId"] = GameConnectDef.intClientId;
		pRequestDataParams["msgVer"] = 2;
		pRequestDataParams["action"] = "client_game_over";
		pRequestDataParams["roomId"] = roomProxy.GetData.locData.roomId;
		pRequestDataParams["tableId"] = roomProxy.GetData.locData.tableId;
		pRequestDataParams["seatId"] = roomProxy.GetData.locData.seatId;
		JsonRequest request = new JsonRequest(pRequestData);
		request.Send();	


	}
}
