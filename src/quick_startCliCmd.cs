/*
 * Builds and sends a quick_start request from the currently selected room, then shows the loading
 * view. The game type may first be re-derived from the selected room id. Optional group and
 * friend-table fields are added when present. useMagicTileItem is always written, and it is true
 * only for the hongzhong modes in rooms the room data accepts.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using UnityEngine;

public class quick_startCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		var roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
		var gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
		var accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		JsonData jsonData = JsonData.New();
		JsonData requestParams = JsonData.New();

		// The game type is corrected before gameId and play_mode are read below. For example, room
		// id 201005 with mode "xueliuhongzhong" matches, because only the exact modes "xueliu" and
		// "xuezhan" are excluded, so UpdateGameType runs.
		if (roomProxy.GetData.selectRoomId.ToString().StartsWith("201")
			&& roomProxy.GetData.gameTypeData.modeName != "xueliu"
			&& roomProxy.GetData.gameTypeData.modeName != "xuezhan")
		{
			Debug.LogError("mode: " + roomProxy.GetData.gameTypeData.modeName + "      selectRoomId:" + roomProxy.GetData.selectRoomId);
			roomProxy.UpdateGameType(roomProxy.GetData.selectRoomId);
		}
		requestParams["userId"] = accountProxy.GetData.userId;
		requestParams["gameId"] = roomProxy.GetData.gameTypeData.gameId;
		requestParams["play_mode"] = roomProxy.GetData.gameTypeData.modeName;
		requestParams["intClientId"] = GameConnectDef.intClientId;
		requestParams["roomId"] = roomProxy.GetData.selectRoomId;
		requestParams["msgVer"] = 2;
		// groupId is added only when group data exists and its id is non-empty.
		if (roomProxy.GetData.room2v2GroupData != null && !string.IsNullOrEmpty(roomProxy.GetData.room2v2GroupData.groupID))//2v2添加队伍参数
		{
			requestParams["groupId"] = roomProxy.GetData.room2v2GroupData.groupID;
		}
		// tableId and ftId are added only when friend room data is set.
		if (roomProxy.GetData.friendRoomData != null)
		{
			requestParams["tableId"] = roomProxy.GetData.friendRoomData.tableId;
			requestParams["ftId"] = roomProxy.GetData.friendRoomData.ftId;
		}
		requestParams["reconnect"] = roomProxy.GetData.isReconnectEnterRoom ? 1 : 0;



		// IsUseLaizi is sent only for "xueliuhongzhong6" or "xueliuhongzhong" in a room that
		// IsXlhzLixLaiziRoom accepts; every other case sends false.
		if (roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong6" || roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong")
		{
			if (roomProxy.GetData.IsXlhzLixLaiziRoom(roomProxy.GetData.selectRoomId))
			{
				requestParams["useMagicTileItem"] = gameDataProxy.GetData.IsUseLaizi;
			}
			else
			{
				requestParams["useMagicTileItem"] = false;
			}
		}
		else
		{
			requestParams["useMagicTileItem"] = false;
		}



		jsonData["cmd"] = "quick_start";
		jsonData["apiVersion"] = 5;
		jsonData["params"] = requestParams;
		new JsonRequest(jsonData).Send();
		// Raised right after the request is handed to JsonRequest.
		SendNotification("ShowLoading");
	}
}
