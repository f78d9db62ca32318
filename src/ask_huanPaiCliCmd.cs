/*
 * Sends a table_call request with the ask_huanPai action, listing the tile ids the player wants to
 * exchange. The notification body must be a List<int>. The account, room and table proxies supply
 * the user id, the location ids and the current action id.
 */
using System;
using LitJson;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// Ask_huan pai cli.
/// </summary>
public class ask_huanPaiCliCmd:SimpleCommand
{

	public override void Execute(INotification notification)
	{
		base.Execute (notification);
		var huanTileIds = notification.Body as List<int>;
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;
		RoomProxy roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		RoomData roomData = roomProxy.GetData;
		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		GameTableData tableData = gameTableProxy.GetGameTableData;

		JsonData requestJson = JsonData.New ();
		requestJson ["cmd"] = "table_call";
		requestJson ["apiVersion"] = 5;
		JsonData data = JsonData.New();
		requestJson ["params"] = data;
		data ["userId"] = accountData.userId;
		data ["gameId"] = roomData.locData.gameId;
		data ["intClientId"] = GameConnectDef.intClientId;
		data ["msgVer"] = 2;
		data ["action"] = "ask_huanPai";
		JsonData cTileIds = JsonData.New();
		// Setting the type to Array up front means an empty list still sends an array value.
		cTileIds.SetJsonType(JsonType.Array);
		//需要替换的牌
		data ["tiles"] = cTileIds;
		foreach (var item in huanTileIds) {
			cTileIds.Add (item);
		}
		data["tableId"] =  roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		//服务器返回的带id的状态如桌子状态，牌局状态
		data["action_id"] = tableData.AcitonId;
		data["roomId"]  = roomData.locData.roomId;
		JsonRequest request = new JsonRequest (requestJson);
		request.Send ();
	}
}
