/*
 * Sends a table_call request with the ding_absence action, passing the chosen suit as color
 * together with the player's location ids and the table's current action id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Ding absence CLI cmd.
/// 提交消掉定缺花色协议消息
/// </summary>
public class ding_absenceCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		// The body is unboxed as int, so it must be a boxed int; a null body or a boxed long
		// throws here.
		var absenceType = (int)notification.Body;
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		var accountData = accountProxy.GetData;
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		GameTableData tableData = gameTableProxy.GetGameTableData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		RoomData roomData = roomProxy.GetData;
		JsonData request = LitJson.JsonData.New();
		request ["cmd"] = "table_call";
		request ["apiVersion"] = 5;
		JsonData requestData = LitJson.JsonData.New();
		request ["params"] = requestData;
		requestData ["userId"] = accountData.userId;
		requestData ["gameId"] = roomData.locData.gameId;
		requestData ["intClientId"] = GameConnectDef.intClientId;
		requestData ["msgVer"] = 2;
		requestData ["action"] = "ding_absence";
		requestData ["color"] = absenceType;
		requestData["tableId"] =  roomData.locData.tableId;
		requestData["seatId"] = roomData.locData.seatId;
		// action_id reflects the table data at the moment this command runs.
		requestData["action_id"] = tableData.AcitonId;
		requestData["roomId"]  = roomData.locData.roomId;
		JsonRequest rqst = new JsonRequest(request);
		rqst.Send ();
	}
}
