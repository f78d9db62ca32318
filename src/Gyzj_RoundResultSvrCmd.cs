/*
 * Handles the round result. SetData runs first and attaches settlement details to m_data.infos by
 * index, including chicken data parsed from each entry's roundResultUI.jiTiles. ExecuteStep then
 * cancels trustee, queues the HuaZhu, ChaDaJiao and TuiShui animations, and refreshes round info.
 * Next comes the chicken sequence: the local hand throws its factor tiles, ShowZhuoJiAnim covers
 * all four players, and placeholder tiles are swapped for the real chicken tiles. The round result
 * notification is queued last.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using PureMVC.Patterns;

public class Gyzj_RoundResultSvrCmd : round_resultSvrCmd
{
	protected override void ExecuteStep()
	{

		// SetData must fill settlementDetailData before ShowFanJiAnim reads it.
		SetData ();

		CancelTrustee ();

		//播放结算动画
		PlayRoundOverAnim ();

		//刷新轮、圈位置
		RefreshRoundInfo ();

		ShowFanJiAnim ();

		NotifyRoundResult ();
	}

	protected override void SetData(){
		base.SetData ();
		JsonData infos = mResult["infos"];
		//结算刷新
		if(infos!=null){
			for(int i=0;i<infos.Count;i++){
				// JSON entries and m_data.infos are paired by position. An entry is filled only if
				// it has roundResultUI and a non-null item exists at the same index; extra JSON
				// entries are ignored.
				if(infos[i]["roundResultUI"]!=null && i<m_data.infos.Count &&m_data.infos[i]!=null){
					JsonData roundResultUI = infos[i]["roundResultUI"];
					SettlementDetailData settlementDetail = SvrFieldUtility.GetCommonSettlementDetail(roundResultUI);
					//公用部分
					//鸡数据
					if(roundResultUI["jiTiles"]!=null && roundResultUI["jiTiles"].Count>=0){
						JsonData jiData = roundResultUI["jiTiles"];
						settlementDetail.chickenData = new FanChickenData();
						if(jiData["jiaoZui"]!=null){
							settlementDetail.chickenData.chickenJiaoZuiType = jiData["jiaoZui"].ToInt32();
						} 
						if(jiData["shaoJi"]!=null){
							settlementDetail.chickenData.shaoJiType = jiData["shaoJi"].ToInt32();
						}
						if(jiData["fanPaiJi"]!=null){ 
							settlementDetail.chickenData.fanPaiJiFactorTiles = new List<int>();
							settlementDetail.chickenData.fanPaiJiTiles = new List<int>();
							for(int j=0;j<jiData["fanPaiJi"].Count;j++){
								JsonData jiTiles = jiData["fanPaiJi"][j];
								// Rows shorter than two elements are skipped, so the factor list
								// and the real tile list stay index-aligned.
								if(jiTiles.Count >= 2){
									//洗牌动画需要伪装的牌  20闷鸡   20宝牌  20后面新增鸡牌
									settlementDetail.chickenData.fanPaiJiFactorTiles.Add(jiTiles[0].ToInt32());
									//翻牌动画需要正式显示的牌，固定好的
									settlementDetail.chickenData.fanPaiJiTiles.Add(jiTiles[1].ToInt32());
								}
							}
						}
						if(jiData["jis"]!=null){
							//卓鸡数据
							settlementDetail.chickenData.fanChickenResultData = new List<FanChickenResultData>();
							// Each jis row is read by position as name, tile, count, type name and
							// score. Missing trailing elements keep their defaults; for example, a
							// three-element row fills only name, tile and count.
							for(int k=0;k<jiData["jis"].Count;k++){
								FanChickenResultData chickenResultData = new FanChickenResultData();
								if(jiData["jis"][k].Count>0){
									chickenResultData.chickenName = jiData["jis"][k][0].ToString();
								}
								if(jiData["jis"][k].Count>1){
									chickenResultData.chickenTile = jiData["jis"][k][1].ToInt32();
								}
								if(jiData["jis"][k].Count>2){
									chickenResultData.count = jiData["jis"][k][2].ToInt32();
								}
								if(jiData["jis"][k].Count>3){
									chickenResultData.fanJiTypeName = jiData["jis"][k][3].ToString();
								}
								if(jiData["jis"][k].Count>4){
									chickenResultData.score = jiData["jis"][k][4].ToInt32();
								}
								settlementDetail.chickenData.fanChickenResultData.Add(chickenResultData);
							}
						}
					}
					m_data.infos[i].settlementDetailData = settlementDetail;
				}
			}
		}
	}

	/// <summary>
	/// Each of the three detail records animates and scores only when it, its deltaScore and its
	/// type are all non-null. isNotNeedOpSeatIds is set on the shared table object before it is
	/// queued.
	/// </summary>
	protected override void PlayRoundOverAnim()
	{
		DetailChangeData huaZhu = mGameTableProxy.GetGameTableData.huaZhuData;
		if(huaZhu!=null && huaZhu.deltaScore!=null && huaZhu.type!=null){
			huaZhu.isNotNeedOpSeatIds = true;
			AddTransNotify ("HuaZhuAnimate", huaZhu);
			AddTransNotify ("HuaZhuScore", huaZhu);
		}
		DetailChangeData daJiaoData = mGameTableProxy.GetGameTableData.chaDaJiaoData;
		if(daJiaoData!=null && daJiaoData.deltaScore!=null && daJiaoData.type!=null){
			daJiaoData.isNotNeedOpSeatIds = true;
			AddTransNotify ("ChaDaJiaoAnimate", daJiaoData);
			AddTransNotify ("ChaDaJiaoScore", daJiaoData);
		}
		DetailChangeData tuiShuiData = mGameTableProxy.GetGameTableData.tuiShuiData;
		if(tuiShuiData!=null && tuiShuiData.deltaScore!=null && tuiShuiData.type!=null){
			tuiShuiData.isNotNeedOpSeatIds = true;
			AddTransNotify ("TuiShuiAnimate", tuiShuiData);
			AddTransNotify ("TuiShuiScore", tuiShuiData);
		}
	}

	/// <summary>
	/// Finds the local player's entry by matching userId with the account proxy. If no entry
	/// matches, no chicken step is queued. Otherwise the three steps run in order: throw the factor
	/// tiles, show ZhuoJi, then refresh the tiles.
	/// </summary>
	protected void ShowFanJiAnim(){
		//甩牌界面
		AccountProxy accountProxy = Facade.RetrieveProxy ("AccountProxy") as AccountProxy;
		if(accountProxy == null){
			Debug.LogError("accountProxy == null");
			return;
		}
		if(m_data.infos!=null && m_data.infos.Count>0) {
			ResultInfo selfResultInfo = null;
			//获取自己卓鸡信息
			for (int i = 0; i < m_data.infos.Count; i++) {
				if (m_data.infos [i].userId == accountProxy.GetData.userId) {
					selfResultInfo = m_data.infos [i];
					break;
				}
			}
			if (selfResultInfo != null) {
				PlayOutChickenHand(selfResultInfo);
				ShowZhuoJiAnim(); 
				RefreshAllChickenMjs (selfResultInfo);
			} else {
				Debug.LogError ("selfResultInfo == null");
			}
		}
	}
	/// <summary>
	/// 播放出鸡手牌
	/// </summary>
	/// <param name="selfResultInfo">Self result info.</param>
	private void PlayOutChickenHand(ResultInfo selfResultInfo)
	{
		// Only the first factor tile is animated leaving the hand, but the whole factor list is
		// sent to PutChickenFactorTiles. An empty list skips both notifications and logs a
		// warning.
		if (selfResultInfo.settlementDetailData!=null && selfResultInfo.settlementDetailData.chickenData != null) {
			//手牌甩出翻牌需要的牌
			if(selfResultInfo.settlementDetailData.chickenData.fanPaiJiFactorTiles!=null && selfResultInfo.settlementDetailData.chickenData.fanPaiJiFactorTiles.Count>0){
				HandGesData playHandData = new HandGesData ();
				playHandData.localSeat = selfResultInfo.localSeatId;
				playHandData.MjData =selfResultInfo.settlementDetailData.chickenData.fanPaiJiFactorTiles[0];
				playHandData.ActionType = HandActionType.TuiPai;
				playHandData.CompleteNotify = "PlayHandChupai";
				AddTransNotify ("PlayHandChupai", playHandData);
				//把第一张等打出来的牌丢到中间
				DisCardsOpenly disCardsData = new DisCardsOpenly();
				disCardsData.mjList = selfResultInfo.settlementDetailData.chickenData.fanPaiJiFactorTiles;
				disCardsData.localSeatId = selfResultInfo.localSeatId;
				AddTransNotify ("PutChickenFactorTiles", disCardsData);
			} else {
				Debug.LogWarning ("fanPaiJiFactorTiles 'S Count = 0");
			}
		}
	}

	/// <summary>
	/// 显示出卓鸡动画
	/// </summary>
	private void ShowZhuoJiAnim()
	{
		// Gathers the chicken data of every player who has it, stamping each with its local seat.
		// isHu is set when that player's seatId appears in tableWinData.winSeats. The animation is
		// queued only if exactly four players contributed; otherwise an error is logged. A null or
		// empty winSeats marks the round isLiuju.
		List<FanChickenData> fanChickenDatas = new List<FanChickenData>();
		for (int i = 0; i < m_data.infos.Count; ++i) {
			if (m_data.infos[i].settlementDetailData!=null && m_data.infos[i].settlementDetailData.chickenData != null) {
				m_data.infos [i].settlementDetailData.chickenData.localSeatId = m_data.infos [i].localSeatId;
				if(mGameTableProxy.GetGameTableData.tableWinData.winSeats!=null){
					for(int j=0;j<mGameTableProxy.GetGameTableData.tableWinData.winSeats.Count;j++){
						if(mGameTableProxy.GetGameTableData.tableWinData.winSeats[j] == m_data.infos[i].seatId){
							m_data.infos[i].settlementDetailData.chickenData.isHu = true;
							break;
						}
					}
				}
				fanChickenDatas.Add (m_data.infos [i].settlementDetailData.chickenData);
			}
		}
		if (fanChickenDatas.Count == 4) {
			ZhuoJiResultData data = new ZhuoJiResultData ();
			data.fanJiDatas = fanChickenDatas;
			if(mGameTableProxy.GetGameTableData.tableWinData.winSeats==null || mGameTableProxy.GetGameTableData.tableWinData.winSeats.Count==0){
				data.isLiuju = true;
			}
			AddTransNotify ("ShowZhuoJiAnim", data);
		} else {
			Debug.LogError("fanChickenData.Count = " + fanChickenDatas.Count);
		}
	}

	private void RefreshAllChickenMjs(ResultInfo  selfResultInfo)
	{
		//鸡牌
		if (selfResultInfo.settlementDetailData!=null && selfResultInfo.settlementDetailData.chickenData != null) {
			FanChickenData chickenData = selfResultInfo.settlementDetailData.chickenData;

			if(chickenData.fanPaiJiTiles!=null && chickenData.fanPaiJiTiles.Count>0){
				//把伪装牌替换掉
				List<int> replaceTempTiles = new List<int> ();
				// The list sent is the fixed values 18 and 21 followed by every real fanPaiJi
				// tile; for example, real tiles [5, 33] give [18, 21, 5, 33].
				replaceTempTiles.Add (18);
				replaceTempTiles.Add (21);
				//把真的鸡牌放进库里
				for(int i=0;i<chickenData.fanPaiJiTiles.Count;i++){
					replaceTempTiles.Add (chickenData.fanPaiJiTiles[i]);
				}
				AddTransNotify ("RefreshAllChickenMjs", replaceTempTiles);
			}
		}
	}
}
