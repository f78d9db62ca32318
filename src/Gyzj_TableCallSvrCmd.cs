/*
 * Adds the show_ji table call after the base parser runs. The drop seat and every dstSeatId are
 * mapped to local view positions, and two identical ChickenAnimData objects are built for ji_tile.
 * When playAnimation is true, type 1 refreshes the open chicken tile and plays ChongFengJi, and
 * type 2 refreshes meld tiles and plays ZeRenJi. Any other type queues nothing.
 */
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;

public class Gyzj_TableCallSvrCmd : table_callSvrCmd
{
	protected override void ParseJsonAction()
	{
		base.ParseJsonAction ();
		if (result ["action"].ToString () == "show_ji") {
			ShowJiCardAnim ();
		}
	}

	private void ShowJiCardAnim()
	{
		int seatId = result["dropSeatId"].ToInt32 ();

		List<int> seatIds=new List<int>();
		for(int i=0;i<result["dstSeatId"].Count;i++){
			int localSeatId =mGameTableProxy.GetViewPos (result["dstSeatId"][i].ToInt32 ());
			seatIds.Add(localSeatId);
		}

		int chickenTile =result["ji_tile"].ToInt32 ();
		int chickenType = result["ji_type"].ToInt32 ();
		bool playAnimation = result["playAnimation"].ToBool ();
		ChickenAnimData data = new ChickenAnimData ();
		data.localSeatId = mGameTableProxy.GetViewPos (seatId);
		data.targetSeatIds=seatIds;
		data.chickenTiles=new List<int>();
		data.chickenTiles.Add(chickenTile);
		data.chickType =(GyChickenType)chickenType;

		// Separate instances go to the tile refresh and the animation, so each handler gets its
		// own object.
		ChickenAnimData data2 = new ChickenAnimData ();
		data2.localSeatId = mGameTableProxy.GetViewPos (seatId);
		data2.targetSeatIds=seatIds;
		data2.chickenTiles=new List<int>();
		data2.chickenTiles.Add(chickenTile);
		data2.chickType =(GyChickenType)chickenType;
		if (playAnimation) {
			if(chickenType==1){//冲锋鸡
				AddTransNotify ("RefreshOpenlyChickenTile", data);
				AddTransNotify ("ShowChongFengJiAnim",data2);
			} else if( chickenType==2){//责任鸡
				AddTransNotify ("RefreshChiPenGangChickenTile",data);
				AddTransNotify ("ShowZeRenJiAnim",data2);
			}

		}
	}

}
