/*
 * Sends the pre_huanPai table_call with the tiles chosen for the exchange. The confirm field is 1
 * when isSure is true and 0 otherwise. The tiles are copied one by one into a JSON array, and the
 * table's AcitonId is sent as action_id.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class preHszTilesCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// An as cast: a body of another type gives null, and reading isSure then throws.
		PreHSZTilesData preHSZTilesData = notification.Body as PreHSZTilesData;
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var gameTableData = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData;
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
		data["action"] = "pre_huanPai";
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		data["action_id"] = gameTableData.AcitonId;
		data["roomId"] = roomData.locData.roomId;
		data["confirm"] = preHSZTilesData.isSure ? 1 : 0;

		var tilesData = JsonData.New();
		// Forcing the array type keeps "tiles" an array even when hszTiles is empty and the loop
		// adds nothing.
		tilesData.SetJsonType(JsonType.Array);
		data["tiles"] = tilesData;
		for (int i = 0; i < preHSZTilesData.hszTiles.Count; i++)
		{
			tilesData.Add(preHSZTilesData.hszTiles[i]);
		}
		new JsonRequest(jsonData).Send();
	}
}
