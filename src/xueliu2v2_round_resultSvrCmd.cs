/*
 * Parses a 2v2 round-result message into m_data, building one ResultInfo per entry of infos. Each
 * ResultInfo holds scores, flags, optional details and the hand's tiles, gangs, chis and pengs.
 * For the own player's entry that has daHuFan and a positive totalScore, it also builds a
 * MaxBeishuTilesData from the parsed melds and sets isShowDaHu. Required fields are read directly
 * and optional ones only after a presence check. Local seats come from GetViewPos, so the table
 * proxy's seat mapping must be current when this runs.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using LitJson;
using PureMVC.Patterns;

public class xueliu2v2_round_resultSvrCmd : round_resultSvrCmd {

    protected override void SetData()
    {
        JsonData jsInfos = mResult["infos"];

        // Without infos, m_data is not rebuilt and keeps whatever it held before.
        if (jsInfos != null)
        {
            m_data = new RoundResultData()
            {
                playMode = mResult["playMode"].ToString(),
                gameId = mResult["gameId"].ToInt32(),
                roomId = mResult["roomId"].ToLong(),
                tableId = mResult["tableId"].ToLong(),
                gameFlow = mResult["gameFlow"].ToBool(),//	游戏是否结束	boolean use：true 结束 false 未结束			
                timestamp = mResult["timestamp"].ToLong(), // 时间		
                create_final = mResult["create_final"].ToInt32(),
                recordUrl = mResult["recordUrl"].ToString(), // 	回放地址	
                infos = new List<ResultInfo>(), // 游戏结果		
            };

            // InfosInfo
            for (int i = 0; i < jsInfos.Count; i++)
            {
                // tilesInfo is read for every entry. Its tiles, gang, tile and peng arrays are
                // read without checks, while chi is optional.
                JsonData js_tilesInfo = jsInfos[i]["tilesInfo"];
                ResultInfo info = new ResultInfo()
                {
                    userId = jsInfos[i]["userId"].ToInt32(),
                    seatId = jsInfos[i]["seatId"].ToInt32(),
                    totalFan = jsInfos[i]["totalFan"].ToInt32(),
                    totalRankScore = jsInfos[i]["totalRankScore"].ToInt32(), // 排位赛分数
                    totalScore = jsInfos[i]["totalScore"].ToInt32(),
                    bankrupt = jsInfos[i]["bankrupt"].ToBool(),// 是否破产
                    tiles = new List<int>(),
                    tile = new List<int>(),
                    gang = new List<ResultGang>(),
                    chi = new List<ResultChi>(),// 吃牌
                    peng = new List<ResultPeng>(),// 碰牌
                };
                // Optional fields keep their defaults when absent. The presence of daHuFan also
                // gates the da-hu block below.
                if (jsInfos[i]["daHuFan"] != null)
                {
                    info.daHuFan = jsInfos[i]["daHuFan"].ToInt32();
                }
                if (jsInfos[i]["daHuTile"] != null)
                {
                    info.daHuTile = jsInfos[i]["daHuTile"].ToInt32();
                }
                if (jsInfos[i]["patternInfo"] != null)
                {
                    info.patternInfo = new List<string>();
                    for (int j = 0; j < jsInfos[i]["patternInfo"].Count; j++)
                    {
                        info.patternInfo.Add(jsInfos[i]["patternInfo"][j].ToString());
                    }
                }
                // Converts the server seatId to the local seat the views use.
                info.localSeatId = mGameTableProxy.GetViewPos(info.seatId);
                if (jsInfos[i]["baozhuang"] != null)
                {
                    info.isContractAll = jsInfos[i]["baozhuang"].ToBool();
                }
                if (jsInfos[i]["total2v2DeltaCoin"] != null)
                {
                    info.total2v2DeltaCoin = jsInfos[i]["total2v2DeltaCoin"].ToLong();
                }

                if (jsInfos[i]["isMaxScoreWinner"] != null)
                {
                    // Only the value 1 counts as true; 0, 2 or any other number gives false.
                    info.isMaxScoreWinner = jsInfos[i]["isMaxScoreWinner"].ToInt32() == 1;
                }

                if (jsInfos[i]["detailDescList"] != null)
                {
                    info.moreDetailInfo = new List<MorePatterns>();

                    // Each entry is positional: element 0 becomes desc, element 2 becomes
                    // scoreDesc as its decimal string, and element 1 is not read. Example: ["x",
                    // y, 8] gives desc "x" and scoreDesc "8".
                    for (int j = 0; j < jsInfos[i]["detailDescList"].Count; j++)
                    {
                        MorePatterns morePatterns = new MorePatterns();
                        JsonData moreInfo =  jsInfos[i]["detailDescList"][j];
                        morePatterns.desc = moreInfo[0].ToString();
                        morePatterns.scoreDesc = moreInfo[2].ToInt32().ToString();
                        info.moreDetailInfo.Add(morePatterns);
                    }

                }

                for (int j = 0; j < js_tilesInfo["tiles"].Count; j++)
                {
                    info.tiles.Add(js_tilesInfo["tiles"][j].ToInt32());
                }
                for (int j = 0; j < js_tilesInfo["gang"].Count; j++)
                {
                    JsonData js_gang = js_tilesInfo["gang"][j];
                    // Empty gang entries are skipped, so info.gang can be shorter than the array.
                    if (js_gang.Count != 0)
                    {
                        ResultGang resultGang = new ResultGang()
                        {
                            tile = js_gang["tile"].ToInt32(),
                            playerSeatId = js_gang["playerSeatId"].ToInt32(),// 吃进接杠 --播放出牌动画
                            pattern = new List<int>(),
                            style = js_gang["style"].ToInt32(),
                            actionID = js_gang["actionID"].ToInt32()
                        };
                        // styleScore keeps its default when the key is missing.
                        if (js_gang.Contains("styleScore"))
                        {
                            resultGang.styleScore = js_gang["styleScore"].ToInt32();
                        }
                        JsonData pattern = js_gang["pattern"];
                        for (int k = 0; k < pattern.Count; k++)
                        {
                            resultGang.pattern.Add(pattern[k].ToInt32());
                        }

                        info.gang.Add(resultGang);
                    }

                }

                if (js_tilesInfo["chi"] != null)
                {
                    for (int j = 0; j < js_tilesInfo["chi"].Count; j++)
                    {
                        JsonData js_chi = js_tilesInfo["chi"][j];
                        ResultChi resch = new ResultChi()
                        {
                            pattern = new List<int>()
                        };

                        for (int k = 0; k < js_chi.Count; k++)
                        {
                            resch.pattern.Add(js_chi[k].ToInt32());
                            // The first value of each chi pattern is also kept as its tile. An
                            // empty pattern leaves tile at its default.
                            if(k == 0)
                            {
                                resch.tile = resch.pattern[k];
                            }
                        }

                        info.chi.Add(resch);
                    }

                }
                // These values are later copied into winTiles of the da-hu data.
                for (int j = 0; j < js_tilesInfo["tile"].Count; j++)
                {
                    info.tile.Add(js_tilesInfo["tile"][j].ToInt32());
                }
                for (int j = 0; j < js_tilesInfo["peng"].Count; j++)
                {
                    JsonData js_peng = js_tilesInfo["peng"][j];
                    ResultPeng respeng = new ResultPeng()
                    {
                        pattern = new List<int>()
                    };

                    for (int k = 0; k < js_peng.Count; k++)
                    {
                        respeng.pattern.Add(js_peng[k].ToInt32());
                    }

                    info.peng.Add(respeng);
                }

                // Built only when daHuFan is present, totalScore is positive and userId matches
                // the own player. For example, a totalScore of 0 skips this block even when
                // daHuFan is set.
                if (jsInfos[i]["daHuFan"] != null && info.totalScore > 0 && info.userId == mGameTableProxy.GetSelfPlayerData.userId)
                {
                    MaxBeishuTilesData tilesData = new MaxBeishuTilesData();
                    tilesData.tiles = new List<int>();
                    // tiles becomes the same list as info.tiles, so a change to either shows in
                    // both. Gang patterns below are shared the same way, while chi, peng and win
                    // tiles are copied value by value.
                    tilesData.tiles = info.tiles;
                    tilesData.gang = new List<GangData>();
                    for (int j = 0; j < info.gang.Count; j++)
                    {
                        ResultGang resultGang = info.gang[j];
                        GangData gang = new GangData();
                        gang.pattern = resultGang.pattern;
                        gang.style = resultGang.style;
                        tilesData.gang.Add(gang);
                    }

                    tilesData.chi = new List<ChiData>();

                    for (int j = 0; j < info.chi.Count; j++)
                    {
                        ResultChi resultChi = info.chi[j];
                        ChiData chi = new ChiData();
                        chi.chiTiles = new List<int>();
                        for (int k = 0; k < resultChi.pattern.Count; k++)
                        {
                            chi.chiTiles.Add(resultChi.pattern[k]);
                        }
                        tilesData.chi.Add(chi);
                    }

                    tilesData.peng = new List<PengData>();

                    for (int j = 0; j < info.peng.Count; j++)
                    {
                        ResultPeng resultPeng = info.peng[j];
                        PengData peng = new PengData();
                        peng.pengTiles = new List<int>();
                        for (int k = 0; k < resultPeng.pattern.Count; k++)
                        {
                            peng.pengTiles.Add(resultPeng.pattern[k]);
                        }
                        tilesData.peng.Add(peng);
                    }

                    tilesData.winTiles = new List<int>();

                    for (int j = 0; j < info.tile.Count; j++)
                    {
                        tilesData.winTiles.Add(info.tile[j]);
                    }

                    info.maxBeishuTilesData = tilesData;
                    // Any qualifying entry sets this flag, and nothing here clears it.
                    m_data.isShowDaHu = true;
                }

                // Entries are added in the server's order.
                m_data.infos.Add(info);
            }
        }
    }
}
