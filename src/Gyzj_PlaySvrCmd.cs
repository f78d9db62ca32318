/*
 * Adapts the play command. After the base table state is set, all tiles are locked into
 * chicken-display click mode. On an error-correction draw for the local player, it clears focus
 * and reconciles the locally recorded dropped tile. On a reconnect, it replays stored chicken
 * animations after a delay. Ting options come from the shared parser.
 */
using UnityEngine;
using LitJson;
using PureMVC.Patterns;

public class Gyzj_PlaySvrCmd : playSvrCmd
{
	protected override void SetTableState()
	{
		base.SetTableState ();
		//锁住牌，点击显示鸡牌状态
		AddTransNotify ("SetAllMjClickStatus",true);
	}

	/// <summary>
	/// Returns true only when the server tile equals the recorded last dropped tile, meaning the
	/// local view already matches. Every other path returns false, including a mismatch and no
	/// recorded drop.
	/// </summary>
	protected override bool DoErrorCorrectDrawMj()
	{
		if(isSelf)
		{
			ReFreshMJState data=new ReFreshMJState();
			data.mjV=-1;
			data.focus=false;
			AddImmediateNotify ("ReFreshFocusState", data);

			int lastOutTile = mGameTableProxy.GetGameTableData.lastDropMJV;
			if(lastOutTile>0){//刷新上家牌摆放状态
				if(mResult["tile"].ToInt32() == lastOutTile){
					AddImmediateNotify (()=>{
						mGameTableProxy.GetGameTableData.lastDropMJV = -1; 
					});
					return true;
				} else {
					//重新刷新上家打的牌
					HandGesData gesData = new HandGesData();
					gesData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());

					AddTransNotify("UnRegisterAllAnimCallBack",gesData);
					//杠牌打掉牌的时候，就已经知道自己多牌了，所以这里不用出发起手牌动作
					int mjV=lastOutTile;
					HandMJData deleteCMD = new HandMJData();
					deleteCMD.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
					deleteCMD.mjV = mjV;
					AddTransNotify("DeleteMJOpenly",deleteCMD);

					HandMJData orderDrawMJData1 = new HandMJData();
					orderDrawMJData1.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
					orderDrawMJData1.mjV = mjV;
					orderDrawMJData1.isAnim = false;
					orderDrawMJData1.remainCount = mResult["remained_count"].ToInt32();
					AddTransNotify("DrawMJ",orderDrawMJData1);

					DisCardsOwnData orderArrangeMJData = new DisCardsOwnData();
					orderArrangeMJData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
					orderArrangeMJData.isRecommendSort = true;
					AddTransNotify("ArrangeMJ",orderArrangeMJData);

					// Setting lastDropMJV to -1 makes it fail the greater-than-zero test, so the
					// next correction takes the no-pending-drop branch.
					AddImmediateNotify (()=>{
						mGameTableProxy.GetGameTableData.lastDropMJV = -1;
					});
				}
			} else {//刷新自己碰杠状态
				// With no recorded drop, tile clicks are disabled, and ting is cancelled unless it
				// is already confirmed.
				AddImmediateNotify ("SetCanClickMJ",false);

				if(!mGameTableProxy.GetGameTableData.tingStatusData.IsSureTing){
					AddTransNotify ("Cancle_ting");
				}
			}

		}

		return false;
	}

	protected override void DiscardOpenlyMJ ()
	{
		base.DiscardOpenlyMJ ();
		//奖鸡动画
		if(mResult["reconnect"]!=null && mResult["reconnect"].ToBool()){
			CommonDelayData data = new CommonDelayData();
			data.onComplete = () =>{
				if(mGameTableProxy.GetGameTableData.chickenAnimDataList!=null){
					for(int i=0;i<mGameTableProxy.GetGameTableData.chickenAnimDataList.Count;i++){
						ChickenAnimData temp = mGameTableProxy.GetGameTableData.chickenAnimDataList[i];
						temp.isReconnect = true;
						if(temp.chickType == GyChickenType.JI_CHONGFENGJI){
							SendNotification ("ShowChongFengJiAnim",temp);
							SendNotification ("RefreshOpenlyChickenTile",temp);

						} else if(temp.chickType == GyChickenType.JI_ZERENJI){
							SendNotification ("ShowZeRenJiAnim",temp);
							if(temp.targetSeatIds!=null){
								SendNotification ("RefreshChiPenGangChickenTile",temp);
							}
						}
					}
				}
			};
			AddTransNotify ("CommonDelayNotify",data);
		}
	}

	/// <summary>
	/// Any non-null option from the shared ting parser is shown; here no bao ting flag gates it.
	/// </summary>
	protected override void DoTingOperate()
	{
		// 3 是叫牌
		OptionData data = SvrFieldUtility.HandleTingPaiOperate( mResult );
		if ( data != null )
		{
			AddTransNotify( "ShowOption", data );
		}
	}
}
