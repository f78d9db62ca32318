/*
 * On table info, rebuilds the table's chickenAnimDataList from ji_info so the play command can
 * replay chicken animations after a reconnect. Each row is read by position: tile, source seat,
 * array of target seats, chicken type. All seats are converted to local view positions.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;

public class Gyzj_TableInfoSvrCmd : table_infoSvrCmd{

	protected override void CreatePlayersData ()
	{
		base.CreatePlayersData ();
		if (mResult ["ji_info"]!=null) {
			// A missing ji_info leaves any earlier list untouched rather than clearing it.
			mGameTableProxy.GetGameTableData.chickenAnimDataList = new List<ChickenAnimData>();
			for(int i=0;i<mResult["ji_info"].Count;i++){
				ChickenAnimData data = new ChickenAnimData();
				data.isReconnect = mData.reconnect;
				data.chickenTiles = new List<int>();
				data.chickenTiles.Add(mResult["ji_info"][i][0].ToInt32());

				data.localSeatId = mGameTableProxy.GetViewPos(mResult["ji_info"][i][1].ToInt32());
				data.targetSeatIds = new List<int>();
				for(int j=0;j<mResult["ji_info"][i][2].Count;j++){
					int localSeatId= mGameTableProxy.GetViewPos(mResult["ji_info"][i][2][j].ToInt32());
					data.targetSeatIds.Add(localSeatId);
				}
				int type = mResult["ji_info"][i][3].ToInt32();
				data.chickType = (GyChickenType)type;

				mGameTableProxy.GetGameTableData.chickenAnimDataList.Add(data);
			}
		}
	}
}
