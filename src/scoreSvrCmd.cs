/*
 * Handles a score-change reply. It reads the per-seat delta and tableCoin arrays and rotates both
 * so the local player's seat comes first. It stores the resulting FlyScoreData on the table data
 * in a slot chosen by scoreChangeReason2; the huaZhuData, chaDaJiaoData and tuiShuiData slots are
 * later played by round_resultSvrCmd. It then uses the reason to decide whether to refresh the
 * money text or show flying scores. It returns early for friend-room rewards, and otherwise
 * refreshes per-seat scores from the optional "score" array.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using LitJson;

/// <summary>
/// 计分返回处理
/// </summary>
public class scoreSvrCmd : SimpleCommand , ICommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);

        GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;

        // The body is cast to JsonResponse, and its result object supplies every field read below.
        JsonData data = (notification.Body as JsonResponse).data;
        JsonData result = data["result"];
        JsonData scoreData = result["delta"];
        JsonData tableCoin = result["tableCoin"];
        JsonData scoreChangeReason2 = result["scoreChangeReason2"];

        int seatIndex = gameTableProxy.GetGameTableData.selfSeatId;
        FlyScoreData flyScore = new FlyScoreData() { deltaScores = new List<long>(), tableCoins = new List<long>() };

        int j = 0;
        // Rotation example: with selfSeatId 2 and delta [a, b, c, d], the for loop adds c and d.
        // The while loop then adds a and b, giving [c, d, a, b] with the local player first.
        for ( int i = seatIndex; i < scoreData.Count; i++ )
        {
            flyScore.deltaScores.Add(scoreData[i].ToInt32());
        }
        while ( flyScore.deltaScores.Count < scoreData.Count )
        {
            flyScore.deltaScores.Add(scoreData[j].ToInt32() );
            j++;
        }
        j = 0;
        // tableCoin is rotated the same way, so index 0 of both lists is the local seat.
        for ( int i = seatIndex; i < tableCoin.Count; i++ )
        {
            flyScore.tableCoins.Add(tableCoin[i].ToLong());
        }
        while ( flyScore.tableCoins.Count < tableCoin.Count )
        {
            flyScore.tableCoins.Add(tableCoin[j].ToLong());
            j++;
        }

        seatIndex = gameTableProxy.GetGameTableData.selfSeatId;
        /// 输家ID
        List<int> opSeatId = new List<int>();
        // opSeatIds is optional; without it, loserSeatId is an empty list.
        if (result["opSeatIds"] != null)
        {
            for (int i = 0; i < result["opSeatIds"].Count; i++)
            {
                opSeatId.Add(result["opSeatIds"][i].ToInt32());
            }
        }
        if ( (scoreChangeReason2 != null) && (scoreChangeReason2.ToString() == "chahuazhu_score") )
        {
            DetailChangeData huaZhuData = new DetailChangeData();
            // These DetailChangeData entries hold the same rotated lists as flyScore rather than
            // new copies.
            huaZhuData.deltaScore = flyScore.deltaScores;
            huaZhuData.tableCoin = flyScore.tableCoins;
            huaZhuData.type = "HuaZhu";
            huaZhuData.loserSeatId = opSeatId;
            gameTableProxy.GetGameTableData.huaZhuData = huaZhuData;
        }
        else if ( (scoreChangeReason2 != null) && (scoreChangeReason2.ToString() == "chadajiao_score") )
        {
            DetailChangeData chaDaJiaoData = new DetailChangeData();
            chaDaJiaoData.deltaScore = flyScore.deltaScores;
            chaDaJiaoData.tableCoin = flyScore.tableCoins;
            chaDaJiaoData.type = "ChaDaJiao";
            chaDaJiaoData.loserSeatId = opSeatId;
            gameTableProxy.GetGameTableData.chaDaJiaoData = chaDaJiaoData;
        }
        else if ((scoreChangeReason2 != null) && (scoreChangeReason2.ToString() == "tuishui_score"))
        {
            DetailChangeData tuiShuiData = new DetailChangeData();
            tuiShuiData.deltaScore = flyScore.deltaScores;
            tuiShuiData.tableCoin = flyScore.tableCoins;
            tuiShuiData.type = "TuiShui";
            tuiShuiData.loserSeatId = opSeatId;
            gameTableProxy.GetGameTableData.tuiShuiData = tuiShuiData;
        }
        else if ((scoreChangeReason2 != null) && (scoreChangeReason2.ToString() == "hujiaozhuanyi_score"))//呼叫转移分数提存
        {
            // hujiaozhuanyi scores go to their own slot and leave flyScoreData unchanged.
            gameTableProxy.GetGameTableData.flyScoreDataHJZY = flyScore;
        }
        else
        {
            gameTableProxy.GetGameTableData.flyScoreData = flyScore;
        }
        // tableCoins is stored for every reason, including the special ones above.
        gameTableProxy.GetGameTableData.tableCoins = flyScore.tableCoins;
        
        //当前桌面是否是带换三张
        HuanSanZhangProxy huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
        // When a HuanSanZhangProxy exists and either its Color is -1 or the result has no "score"
        // field, the money text is refreshed and the reason branches below are skipped.
        if (huanSanZhangProxy != null && (huanSanZhangProxy.GetData.Color == -1 || result["score"] == null))
        {
            TxMoneyData tx = new TxMoneyData();
            tx.moneys = flyScore.tableCoins;
            SendNotification(EventDefine.RefreshTextMoney, tx);
        }
        else if (scoreChangeReason2 != null && scoreChangeReason2.ToString() == "gang_score" && scoreData[seatIndex].ToInt32() > 0)
        {
            // For gang_score with a positive delta for the local seat, flying scores are shown
            // after 0.8 seconds. The check indexes the unrotated delta by selfSeatId, while the
            // data shown is the rotated list.
            TimerHandle th = Timer.Register(0.8f, () =>
            {
                SendNotification(EventDefine.ShowFlyScore, flyScore);
            }
            );
        }
        else if(scoreChangeReason2 != null && scoreChangeReason2.ToString() == "service_fee_score" && tableCoin[seatIndex].ToLong() > 0)//手续费，有的房间没有手续费
        {
            // For service_fee_score and expression_score, the money text is refreshed only when
            // the local seat's unrotated tableCoin is above zero; getreward_score also accepts
            // zero.
            TxMoneyData tx = new TxMoneyData();
            tx.moneys = flyScore.tableCoins;
            SendNotification(EventDefine.RefreshTextMoney, tx);
        }
        else if (scoreChangeReason2 != null && scoreChangeReason2.ToString() == "expression_score" && tableCoin[seatIndex].ToLong() > 0)
        {
            TxMoneyData tx = new TxMoneyData();
            tx.moneys = flyScore.tableCoins;
            SendNotification(EventDefine.RefreshTextMoney, tx);
        }
        else if (scoreChangeReason2 != null && scoreChangeReason2.ToString() == "getreward_score" && tableCoin[seatIndex].ToLong() >= 0)//比赛场获得奖励
        {
            TxMoneyData tx = new TxMoneyData();
            tx.moneys = flyScore.tableCoins;
            SendNotification(EventDefine.RefreshTextMoney, tx);
        }

        // Friend-room reward scores stop here, so no score refresh is sent for them.
        if (roomProxy.GetData.IsFriendRoomType() && scoreChangeReason2 != null && scoreChangeReason2.ToString() == "getreward_score")
        {
            return;
        }

        JsonData scoreDetails = data["result"]["score"];
        if (scoreDetails != null)
        {
            TxScoreData txScoreData = new TxScoreData();
            txScoreData.scores = new List<ScoreItem>();
            for (int i = 0; i < scoreDetails.Count; i++)
            {
                ScoreItem scoreItem = new ScoreItem();

                // The score array is not rotated: index i is the server seat, mapped here to its
                // view position.
                scoreItem.localSeat = gameTableProxy.GetViewPos(i);
                scoreItem.score = scoreDetails[i].ToInt32();

                txScoreData.scores.Add(scoreItem);
            }
            // The total-score and text-score displays both receive the same TxScoreData.
            SendNotification(EventDefine.RefreshTotalScore, txScoreData);
            SendNotification(EventDefine.RefreshTextScore, txScoreData);
        }
    }
}
