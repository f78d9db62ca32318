/*
 * Sends a table_call request with the gang action for the tile and style given in a
 * SendTileGangData body, then posts SetCanClickMJ with false. The tile and style are sent twice:
 * at the top level of params and inside a nested gang object that also carries the pattern.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using LitJson;

/// <summary>
/// Gang CLI cmd.
/// 杠
/// </summary>
public class gangCliCmd : SimpleCommand
{
	public override void Execute (INotification notification)
	{
        base.Execute(notification);
		// as yields null for any other body type, and the first read of data.tile would then
		// throw.
		var data = notification.Body as SendTileGangData;
		AccountProxy accountProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
		AccountData accountData = accountProxy.GetData;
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
		requestData ["action"] = "gang";
		requestData["tile"] = data.tile;
		requestData["style"] = data.style;
		requestData["tableId"] =  roomData.locData.tableId;
		requestData["seatId"] = roomData.locData.seatId;
		requestData["action_id"] = tableData.AcitonId;
		requestData["roomId"]  = roomData.locData.roomId;
        //gang的牌型
        var gang = new JsonData();
        requestData["gang"] = gang;
        gang["style"] = data.style;
        gang["tile"] = data.tile;
        JsonData patternGang = new JsonData();
        patternGang.SetJsonType(JsonType.Array);
        gang["pattern"] = patternGang;
        // The pattern is always four copies of the tile, whatever the style: tile 12 gives [12,
        // 12, 12, 12].
        for (int i = 0; i < 4; i++)
        {
            patternGang.Add(data.tile);
        }
        JsonRequest jsonRequest = new JsonRequest(request);
		jsonRequest.Send ();
        // This notification is sent only after Send returns; if Send throws, it is never posted.
        SendNotification("SetCanClickMJ", false);
	}
}
