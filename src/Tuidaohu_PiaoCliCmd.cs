/*
 * Sends the chosen piao score for the Tuidaohu mode. It unboxes the notification body as an int
 * and wraps it in a table_call with action "piao". The user, game, table, seat and room ids are
 * taken from the account and room proxies.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;
using LitJson;
/// <summary>
/// 推倒胡发送飘分协议
/// </summary>
public class Tuidaohu_PiaoCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// A direct unboxing cast: a null body throws NullReferenceException, and a non-int body
		// throws InvalidCastException, before anything is sent.
		int piao = (int)notification.Body;

		AccountData accountData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		GameTableData gameTableData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData;
		RoomData roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		JsonData jsonData = JsonData.New();
		jsonData["cmd"] = "table_call";
		jsonData["apiVersion"] = 5;


		JsonData requestParams = JsonData.New();
		jsonData["params"] = requestParams;
		requestParams["userId"] = accountData.userId;
		requestParams["gameId"] = roomData.locData.gameId;
		requestParams["intClientId"] = GameConnectDef.intClientId;
		requestParams["msgVer"] = 2;
		requestParams["action"] = "piao";
		// The score is forwarded as given; no range is checked on the client.
		requestParams["score"] = piao;
		requestParams["tableId"] = roomData.locData.tableId;
		requestParams["seatId"] = roomData.locData.seatId;
		requestParams["roomId"] = roomData.locData.roomId;

		new JsonRequest(jsonData).Send();
	}
}
