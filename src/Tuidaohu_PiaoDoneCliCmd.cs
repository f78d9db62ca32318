/*
 * Acknowledges that the Tuidaohu piao animation has finished by sending a table_call with action
 * "piao_ani_done". It identifies the user, game, table, seat and room, and adds the table's
 * current AcitonId as action_id. The notification body is not read.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;
using LitJson;



/// <summary>
/// 推倒胡发送飘分动画完成协议
/// </summary>
public class Tuidaohu_PiaoDoneCliCmd : SimpleCommand
{

	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		var gameTableData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData;
		var jsonData = JsonData.New();
		jsonData["cmd"] = "table_call";
		jsonData["apiVersion"] = 5;
		var data = JsonData.New();
		jsonData["params"] = data;
		data["userId"] = registData.userId;
		data["gameId"] = roomData.locData.gameId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = "piao_ani_done";
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		// Taken from GameTableData at send time, so it reflects whatever action id the table last
		// stored.
		data["action_id"] = gameTableData.AcitonId;
		data["roomId"] = roomData.locData.roomId;
		new JsonRequest(jsonData).Send();

	}
}
