/*
 * Handles the local player discarding a tile. It sends a play request carrying the tile, the ting
 * flag and a random gesture, and files a BI report during the player's first games. It then blocks
 * tile clicks, records the dropped tile and hides the options. Finally it queues transitions that
 * remove the tile from the hand, play the hand animation that re-sorts the hand on completion,
 * re-enable tile click status and show the tile openly.
 */
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;
using System.Collections.Generic;
using UnityEngine;

public class playCliCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// An as cast: a body that is not PlayData gives null, and the next line then throws.
		PlayData playData = notification.Body as PlayData;

		// 对牌值统一
		var dropMJV = playData.tile;

		GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
		var roomData = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>().GetData;
		var registData = ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>().GetData;
		var jsonData = JsonData.New();
		jsonData["cmd"] = "table_call";
		jsonData["apiVersion"] = 5;
		var data = JsonData.New();
		jsonData["params"] = data;
		data["userId"] = registData.userId;
		data["gameId"] = roomData.locData.gameId;
		data["intClientId"] = GameConnectDef.intClientId;
		data["msgVer"] = 2;
		data["action"] = "play";
		data["roomId"] = roomData.locData.roomId;
		data["tableId"] = roomData.locData.tableId;
		data["seatId"] = roomData.locData.seatId;
		data["action_id"] = gameTableProxy.GetGameTableData.AcitonId;
		data["tile"] = dropMJV;
		data["ting"] = playData.is_ting;
		if (gameTableProxy.GetSelfPlayerData != null)
		{
			// Reports only while play_game_count is below 5, sending the count plus one; for
			// example, a count of 0 reports "1".
			if (gameTableProxy.GetSelfPlayerData.play_game_count < 5)
			{
				TalnotiaSDK.Instance.BIReport(((int)BIReportAndPointBuriedIDDef.FIRST_WIN_PLAY_COUNT_20210526).ToString(), new List<string>{
				(gameTableProxy.GetSelfPlayerData.play_game_count+1).ToString()
			});
			}
		}
		else
		{
			// Logs whether the self seat id is present in playerSeatDic, which helps explain why
			// GetSelfPlayerData returned null.
			Debug.LogError(gameTableProxy.playerSeatDic.ContainsKey(gameTableProxy.GetGameTableData.selfSeatId));
		}
		// With int arguments Random.Range returns 0 to 99. Values 51 to 99 send gesture 0 and
		// animate TuiPai; 0 to 50 send gesture 1 and animate ChuPai. The same f drives both, so
		// the server value and the local animation agree.
		float f = Random.Range(0, 100);
		if (f > 50) data["gesture"] = 0;
		else data["gesture"] = 1;
		new JsonRequest(jsonData).Send();

		//关闭触摸出牌

		SendNotification("SetCanClickMJ", false);


		// Stored after the request is sent and before the UI transitions are queued.
		gameTableProxy.GetGameTableData.lastDropMJV = dropMJV;
		SendNotification("HideOption");

		#region 删除手牌，便于替换成写死的放在弃牌堆的牌
		// The same object is passed to DeleteOwnOneCard and later to ArrangeInsertMJ in the
		// gesture's onComplete, so both refer to the same seat and tile.
		DisCardsOwnData deleteHandInfo = new DisCardsOwnData();//这是为了拿到UI移动的牌的
		deleteHandInfo.localSeatId = gameTableProxy.SelfViewPos;
		deleteHandInfo.mjIndexList = new List<int>();
		deleteHandInfo.mjIndexList.Add(dropMJV);
		TransMgr.Instance.AddTrans("DeleteOwnOneCard", deleteHandInfo);
		#endregion
		#region 出牌手势

		HandGesData data2 = new HandGesData();
		data2.localSeat = gameTableProxy.SelfViewPos;
		data2.MjData = dropMJV;
		if (f > 50) data2.ActionType = HandActionType.TuiPai;
		else data2.ActionType = HandActionType.ChuPai;
		data2.CompleteNotify = "PlayHandChupai";
		// Re-sorting the hand waits until the hand animation completes.
		data2.onComplete = () =>
		{
			SendNotification("ArrangeInsertMJ", deleteHandInfo);//整理手牌
		};
		TransMgr.Instance.AddTrans("PlayHandChupai", data2);

		TransMgr.Instance.AddTrans("SetAllMjClickStatus", true);

		#endregion
		#region 出牌

		DisCardsOpenly disinfo = new DisCardsOpenly();
		disinfo.localSeatId = gameTableProxy.SelfViewPos;
		disinfo.mjList = new List<int>();
		disinfo.mjList.Add(dropMJV);
		TransMgr.Instance.AddTrans("DisCardsOpenly", disinfo);

		#endregion
	}
}
