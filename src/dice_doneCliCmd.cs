/*
 * Sends a table_call request with the zhi_sai_zi_ani_done action. The user id comes from the
 * account proxy, the game, room, table and seat ids from the room's location data, and action_id
 * from the game table data. Nothing is read from the notification body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// 摇骰子动画播放完毕
/// </summary>
public class dice_doneCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		RoomData roomData = roomProxy.GetData;
		GameTableProxy gameTableProxy =ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		GameTableData tableData = gameTableProxy.GetGameTableData;

		// The object initializer sets cmd and apiVersion. params is then attached and filled field
		// by field.
		JsonData request = new JsonData
		{
			["cmd"] = "table_call",
			["apiVersion"] = 5
		};
		var eaction = new JsonData();
		request["params"] = eaction;
		eaction["userId"] = accountData.userId;
		eaction["gameId"] = roomData.locData.gameId;
		eaction["intClientId"] = GameConnectDef.intClientId;
		eaction["msgVer"] = 2;
		eaction["action"] = "zhi_sai_zi_ani_done";
		eaction["tableId"] = roomData.locData.tableId;
		eaction["seatId"] = roomData.locData.seatId;
		eaction["action_id"] = tableData.AcitonId;
		eaction["roomId"] = roomData.locData.roomId;
		JsonRequest reqest = new JsonRequest(request);
		reqest.Send();
	}
}
