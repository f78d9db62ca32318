/*
 * Builds round-result data from the server reply and drives the end-of-round display. ExecuteStep
 * first parses mResult into m_data. It then sends SendTuoGuan while the table is in trustee, and
 * plays the special settlement animations whose data scoreSvrCmd stored on the table data. Next it
 * stores m_data in the RoundResultProxy, and finally issues RoundResult with m_data. If the reply
 * has no "infos" field, m_data stays null, and that null is what the proxy and the notification
 * receive.
 */
using UnityEngine;
using PureMVC.Patterns.Command;
using PureMVC.Interfaces;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 小局结算返回处理
/// </summary>
public class round_resultSvrCmd : BaseGameSvrCmd {

    /// <summary>
    /// 小局结算数据
    /// </summary>
	protected RoundResultData m_data = null;

	protected override void ClearData ()
	{
		base.ClearData ();
		// Reset so that a reused command does not show the previous round's data.
		m_data = null;
	}

    protected override void ExecuteStep ()
    {
        SetData () ;
        CancelTrustee () ;
        PlayRoundOverAnim () ;
        RefreshRoundInfo () ;

		NotifyRoundResult ();
    }

	protected virtual void SetData()
	{
		JsonData infos =mResult["infos"];

        // Without "infos" nothing is built, and m_data remains null.
        if (infos != null)
        {
            m_data = new RoundResultData()
            {
                playMode = mResult["playMode"].ToString(),
                gameId = mResult["gameId"].ToInt32(),
                roomId = mResult["roomId"].ToLong(),
                tableId = mResult["tableId"].ToLong(),
                gameFlow = mResult["gameFlow"].ToBool(),
                timestamp = mResult["timestamp"].ToLong(),
                create_final = mResult["create_final"].ToInt32(),
                recordUrl = mResult["recordUrl"].ToString(),
                infos = new List<ResultInfo>()
            };
            // One ResultInfo is built for each entry in infos, in the server's order.
            for (int i = 0; i < infos.Count; i++)
            {
                JsonData tilesInfo = infos[i]["tilesInfo"];

                ResultInfo resultInfo = new ResultInfo()
                {
                    userId = infos[i]["userId"].ToInt32(),
                    seatId = infos[i]["seatId"].ToInt32(),
                    totalFan = infos[i]["totalFan"].ToInt32(),
                    totalRankScore = infos[i]["totalRankScore"].ToInt32(),
                    totalScore = infos[i]["totalScore"].ToInt32(),
                    bankrupt = infos[i]["bankrupt"].ToBool(),
                    tiles = new List<int>(),
                    tile = new List<int>(),
                    gang = new List<ResultGang>(),
                    chi = new List<ResultChi>(),
                    peng = new List<ResultPeng>()
                };

                // daHuFan, daHuTile, patternInfo and baozhuang are optional and keep their
                // defaults when absent.
                if (infos[i]["daHuFan"] != null)
                {
                    resultInfo.daHuFan = infos[i]["daHuFan"].ToInt32();
                }

                if (infos[i]["daHuTile"] != null)
                {
                    resultInfo.daHuTile = infos[i]["daHuTile"].ToInt32();
                }

                if (infos[i]["patternInfo"] != null)
                {
                    resultInfo.patternInfo = new List<string>();
                    for (int patternInfoIndex = 0; patternInfoIndex < infos[i]["patternInfo"].Count; patternInfoIndex++)
                    {
                        resultInfo.patternInfo.Add(infos[i]["patternInfo"][patternInfoIndex].ToString());
                    }
                }

                // Converts the server seat into the seat position used by the view.
                resultInfo.localSeatId = mGameTableProxy.GetViewPos(resultInfo.seatId);

                if (infos[i]["baozhuang"] != null)
                {
                    resultInfo.isContractAll = infos[i]["baozhuang"].ToBool();
                }

                for (int j = 0; j < tilesInfo["tiles"].Count; j++)
                {
                    resultInfo.tiles.Add(tilesInfo["tiles"][j].ToInt32());
                }
                for (int j = 0; j < tilesInfo["gang"].Count; j++)
                {
                    JsonData jGang = tilesInfo["gang"][j];
                    // Empty gang entries are skipped, so they add no ResultGang.
                    if (jGang.Count == 0) continue;
                    ResultGang gang = new ResultGang()
                    {
                        tile = jGang["tile"].ToInt32(),
                        playerSeatId = jGang["playerSeatId"].ToInt32(),
                        pattern = new List<int>(),
                        style = jGang["style"].ToInt32(),
                        actionID = jGang["actionID"].ToInt32()
                    };
                    // styleScore is read only when the key is present; otherwise it keeps its
                    // default.
                    if (jGang.Contains("styleScore"))
                    {
                        gang.styleScore = jGang["styleScore"].ToInt32();
                    }

                    JsonData jGangPattern = jGang["pattern"];
                    for (int k = 0; k < jGangPattern.Count; k++)
                    {
                        gang.pattern.Add(jGangPattern[k].ToInt32());
                    }
                    resultInfo.gang.Add(gang);
                }

                // A missing chi list leaves resultInfo.chi empty.
                if (tilesInfo["chi"] != null)
                {
                    for (int j = 0; j < tilesInfo["chi"].Count; j++)
                    {
                        JsonData jChi = tilesInfo["chi"][j];
                        ResultChi chi = new ResultChi();
                        chi.pattern = new List<int>();
                        for (int k = 0; k < jChi.Count; k++)
                        {
                            chi.pattern.Add(jChi[k].ToInt32());
                            // The first tile of each chi pattern becomes its tile, so pattern [3,
                            // 4, 5] gives tile 3.
                            if (k == 0)
                            {
                                chi.tile = chi.pattern[k];
                            }
                        }
                        resultInfo.chi.Add(chi);
                    }
                }

                // The "tile" list fills resultInfo.tile, which becomes winTiles for the local
                // winner below.
                for (int j = 0; j < tilesInfo["tile"].Count; j++)
                {
                    resultInfo.tile.Add(tilesInfo["tile"][j].ToInt32());
                }

                for (int j = 0; j < tilesInfo["peng"].Count; j++)
                {
                    JsonData jPeng = tilesInfo["peng"][j];
                    ResultPeng peng = new ResultPeng();
                    peng.pattern = new List<int>();
                    for (int k = 0; k < jPeng.Count; k++)
                    {
                        peng.pattern.Add(jPeng[k].ToInt32());
                    }
                    resultInfo.peng.Add(peng);
                }

                // Only the local player's entry with a positive totalScore gets a
                // MaxBeishuTilesData; the other entries leave it unset.
                if (resultInfo.totalScore > 0 && resultInfo.userId == mGameTableProxy.GetSelfPlayerData.userId)
                {
                    MaxBeishuTilesData maxBeishuTilesData = new MaxBeishuTilesData();
                    maxBeishuTilesData.tiles = new List<int>();
                    // tiles and each gang pattern refer to the same lists as resultInfo. The chi,
                    // peng and win tile lists are instead filled element by element into new
                    // lists.
                    maxBeishuTilesData.tiles = resultInfo.tiles;

                    maxBeishuTilesData.gang = new List<GangData>();
                    for (int j = 0; j < resultInfo.gang.Count; j++)
                    {
                        ResultGang tempResGang = resultInfo.gang[j];
                        GangData tempGang = new GangData();
                        tempGang.pattern = tempResGang.pattern;
                        tempGang.style = tempResGang.style;
                        maxBeishuTilesData.gang.Add(tempGang);
                    }
                    maxBeishuTilesData.chi = new List<ChiData>();
                    for (int j = 0; j < resultInfo.chi.Count; j++)
                    {
                        ResultChi tempResChi = resultInfo.chi[j];
                        ChiData tempChi = new ChiData();
                        tempChi.chiTiles = new List<int>();
                        for (int k = 0; k < tempResChi.pattern.Count; k++)
                        {
                            tempChi.chiTiles.Add(tempResChi.pattern[k]);
                        }
                        maxBeishuTilesData.chi.Add(tempChi);
                    }

                    maxBeishuTilesData.peng = new List<PengData>();
                    for (int j = 0; j < resultInfo.peng.Count; j++)
                    {
                        ResultPeng tempResPeng = resultInfo.peng[j];
                        PengData tempPeng = new PengData();
                        tempPeng.pengTiles = new List<int>();
                        for (int k = 0; k < tempResPeng.pattern.Count; k++)
                        {
                            tempPeng.pengTiles.Add(tempResPeng.pattern[k]);
                        }
                        maxBeishuTilesData.peng.Add(tempPeng);
                    }
                    maxBeishuTilesData.winTiles = new List<int>();
                    for (int j = 0; j < resultInfo.tile.Count; j++)
                    {
                        maxBeishuTilesData.winTiles.Add(resultInfo.tile[j]);
                    }
                    resultInfo.maxBeishuTilesData = maxBeishuTilesData;

                    // isShowDaHu is set only from the local winner's entry, and it is true when
                    // that entry has daHuFan.
                    m_data.isShowDaHu = (infos[i]["daHuFan"] != null);
                }
                m_data.infos.Add(resultInfo);
            }
        }
	}

    /// <summary>
    /// 取消托管
    /// </summary>
    protected virtual void CancelTrustee()
    {
        // SendTuoGuan is sent only while the table data still has isTrustee set.
        if ( mGameTableProxy.GetGameTableData.isTrustee )
        {
            AddImmediateNotify(EventDefine.SendTuoGuan);
        }
    }

    /// <summary>
    /// 播放特殊结算动画
    /// </summary>
    protected virtual void PlayRoundOverAnim()
    {
        var huaZhuData = mGameTableProxy.GetGameTableData.huaZhuData;
        // Each animate and score pair is issued only when its data, deltaScore and type are all
        // non-null. scoreSvrCmd fills these from scoreChangeReason2, so several can play, in the
        // order huaZhuData, chaDaJiaoData, tuiShuiData.
        if (huaZhuData != null && huaZhuData.deltaScore != null && huaZhuData.type != null)
        {
            AddTransNotify(EventDefine.HuaZhuAnimate, mGameTableProxy.GetGameTableData.huaZhuData);
            AddTransNotify(EventDefine.HuaZhuScore, mGameTableProxy.GetGameTableData.huaZhuData);
        }

        var chaDaJiaoData = mGameTableProxy.GetGameTableData.chaDaJiaoData;
        if (chaDaJiaoData != null && chaDaJiaoData.deltaScore != null && chaDaJiaoData.type != null)
        {
            AddTransNotify(EventDefine.ChaDaJiaoAnimate, mGameTableProxy.GetGameTableData.chaDaJiaoData);
            AddTransNotify(EventDefine.ChaDaJiaoScore, mGameTableProxy.GetGameTableData.chaDaJiaoData);
        }

        var tuiShuiData = mGameTableProxy.GetGameTableData.tuiShuiData;
        if (tuiShuiData != null && tuiShuiData.deltaScore!= null && tuiShuiData.type != null)
        {
            AddTransNotify(EventDefine.TuiShuiAnimate, mGameTableProxy.GetGameTableData.tuiShuiData);
            AddTransNotify(EventDefine.TuiShuiScore, mGameTableProxy.GetGameTableData.tuiShuiData);
        }
    }

	/// <summary>
	/// 刷新小局结算数据
	/// </summary>
	protected virtual void RefreshRoundInfo()
	{
        // After the update, isRoundResultShow is set on the proxy's Data. A missing proxy only
        // logs an error and skips both steps.
        RoundResultProxy roundResultProxy = Facade.RetrieveProxy(RoundResultProxy.NAME) as RoundResultProxy;
        if (roundResultProxy != null)
        {
            roundResultProxy.UpdateRoundResultData (m_data);
            (roundResultProxy.Data as RoundResultData).isRoundResultShow = true;
        }
        else
        {
            Debug.LogError ("RoundResultProxy = NULL");
        }
	}

	/// <summary>
	/// 通知小局结算显示
	/// </summary>
	protected virtual void NotifyRoundResult()
	{
		// Issued last, after the animations and the proxy update.
		AddTransNotify (EventDefine.RoundResult, m_data);
	}

}
