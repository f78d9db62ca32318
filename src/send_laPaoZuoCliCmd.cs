/*
 * Sends the player's la, zuo and pao choices from a LaPaoZuoItemData body as a table_call with
 * action "zuo_la_pao". The user, game, table, seat and room ids are added, along with the table's
 * AcitonId as action_id.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;
using LitJson;

public class send_laPaoZuoCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// A direct cast: a body of another type throws InvalidCastException, while a null body
		// passes the cast and reaches the log-and-return below.
		LaPaoZuoItemData itemdata = (LaPaoZuoItemData)notification.Body;
		if (itemdata == null)
		{
			Debug.LogError("send_laPaoZuoCliCmd data = null");
			return;
		}

		var accountData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		var gameTableData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData;
		JsonData jsonData = new JsonData
		{
			["cmd"] = "table_call",
			["apiVersion"] = 5
		};

		JsonData requestParams = new JsonData();
		jsonData["params"] = requestParams;
		requestParams["userId"] = accountData.userId;
		requestParams["gameId"] = roomData.locData.gameId;
		requestParams["intClientId"] = GameConnectDef.intClientId;
		requestParams["msgVer"] = 2;
		requestParams["action"] = "zuo_la_pao";
		requestParams["tableId"] = roomData.locData.tableId;
		requestParams["seatId"] = roomData.locData.seatId;
		requestParams["action_id"] = gameTableData.AcitonId;
		requestParams["roomId"] = roomData.locData.roomId;
		requestParams["la"] = itemdata.laCount;
		requestParams["zuo"] = itemdata.zuoCount;
		requestParams["pao"] = itemdata.paoCount;

		new JsonRequest(jsonData).Send();
	}
}
