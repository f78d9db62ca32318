/*
 * Parses a win result from the server into a fresh WinData record, then files it on the table
 * data. Before parsing, the base setup runs and the winner's seat is recorded for the hand
 * animation. Each parsed record is appended to the table's winDatas list and also becomes the
 * current tableWinData. Several wins in one round therefore build up a history, and the latest win
 * is the one read as current. ParseWinData reads the winner's seat, winMode and userId, the
 * winning and losing seats, the tile groups, and the fan patterns. For the local player only, it
 * also builds display strings for the fan patterns and gang patterns.
 */
using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;


public class Gyzj_WinSvrCmd : winSvrCmd
{
    

    /// <summary>
    /// Base setup runs first, then this variant's parsing. When mHandMJData is null, the seat-list
    /// step is skipped and parsing still goes ahead.
    /// </summary>
    protected override void SetData()
    {
        base.SetData();

        if (mHandMJData != null)
        {
            // The seat list is replaced with a single entry: the winner's server seatId converted
            // by GetViewPos to its on-screen position.
            mHandMJData.localSeatList = new List<int>();
            mHandMJData.localSeatList.Add(mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()));
        }
        
        if (mGameTableProxy.GetGameTableData.tableWinData == null)
        {
            mGameTableProxy.GetGameTableData.tableWinData = new WinData();
        }

        // A new WinData is built on every call so that records already stored in winDatas are not
        // overwritten by a later win in the same round.
        var winData = new WinData();
        ParseWinData(winData);

        // The history list is created on the first win recorded for this table, and appended to
        // after that.
        if(mGameTableProxy.GetGameTableData.winDatas == null)
			mGameTableProxy.GetGameTableData.winDatas = new List<WinData>();
		
        mGameTableProxy.GetGameTableData.winDatas.Add(winData);
        // The newly parsed record becomes the current win, replacing whatever tableWinData held,
        // including the placeholder created above.
        mGameTableProxy.GetGameTableData.tableWinData = winData;
    }

    /// <summary>
    /// Fills winData section by section from mResult. The keys win_seatIds and loose_seatIds are
    /// read without null checks, and so are tiles, gang, chi, peng and win_tiles inside tilesInfo,
    /// so they must be present whenever their parent is.
    /// </summary>
    private void ParseWinData(WinData winData)
    {
        winData.seatId = mResult["seatId"].ToInt32();
        winData.winMode = mResult["winMode"].ToInt32();
        winData.userId = mResult["userId"].ToInt32();
        // localSeatId is the winner's view position derived from the server seat. The winSeats and
        // loseSeats lists below stay in server seat numbers.
        winData.localSeatId = mGameTableProxy.GetViewPos(winData.seatId);

        winData.winSeats = new List<int>();
        for (int i = 0; i < mResult["win_seatIds"].Count; ++i)
        {
            winData.winSeats.Add(mResult["win_seatIds"][i].ToInt32());
        }

        winData.loseSeats = new List<int>();
        for (int i = 0; i < mResult["loose_seatIds"].Count; ++i)
        {
            winData.loseSeats.Add(mResult["loose_seatIds"][i].ToInt32());
        }

        // tilesInfoData is always created, so readers get a non-null object. When tilesInfo is
        // absent, its lists are left unset.
        winData.tilesInfoData = new TilesInfoData();

        JsonData tileInfo = mResult["tilesInfo"];
        if (tileInfo != null)
        {
            List<int> tiles = new List<int>();
            for (int i = 0; i < tileInfo["tiles"].Count; ++i)
            {
                tiles.Add(tileInfo["tiles"][i].ToInt32());
            }
            winData.tilesInfoData.tiles = tiles;

            winData.tilesInfoData.gang = new List<GangData>();
            GangData gangData = null;
            // Each gang entry is an object holding a pattern tile array and an integer style. Chi
            // and peng entries below are plain tile arrays.
            for (int i = 0; i < tileInfo["gang"].Count; ++i)
            {
                gangData = new GangData();
                gangData.pattern = new List<int>();
                for (int j = 0; j < tileInfo["gang"][i]["pattern"].Count; ++j)
                {
                    gangData.pattern.Add(tileInfo["gang"][i]["pattern"][j].ToInt32());
                }
                gangData.style = tileInfo["gang"][i]["style"].ToInt32();
                winData.tilesInfoData.gang.Add(gangData);
            }

            winData.tilesInfoData.chi = new List<ChiData>();
            ChiData chiData = null;
            for (int i = 0; i < tileInfo["chi"].Count; ++i)
            {
                chiData = new ChiData();
                chiData.chiTiles = new List<int>();
                for (int j = 0; j < tileInfo["chi"][i].Count; ++j)
                {
                    chiData.chiTiles.Add(tileInfo["chi"][i][j].ToInt32());
                }
                winData.tilesInfoData.chi.Add(chiData);
            }


            winData.tilesInfoData.peng = new List<PengData>();
            PengData pengData = null;
            for (int i = 0; i < tileInfo["peng"].Count; ++i)
            {
                pengData = new PengData();
                pengData.pengTiles = new List<int>();
                for (int j = 0; j < tileInfo["peng"][i].Count; ++j)
                {
                    pengData.pengTiles.Add(tileInfo["peng"][i][j].ToInt32());
                }
                winData.tilesInfoData.peng.Add(pengData);
            }


            List<int> huTiles = new List<int>();
            for (int i = 0; i < tileInfo["win_tiles"].Count; ++i)
            {
                huTiles.Add(tileInfo["win_tiles"][i].ToInt32());
            }
            winData.tilesInfoData.winTiles = huTiles;
        }

        winData.detail = new Detail();
        JsonData detailData = mResult["detail"];
        winData.detail.fanPatterns = new List<Patterns>();
        // When detail or its patterns key is missing, patterns stays null, the loop body never
        // runs and fanPatterns remains an empty list.
        JsonData patterns = detailData != null ? detailData["patterns"] : null;
        for (int i = 0; patterns != null && i < patterns.Count; ++i)
        {
            JsonData pattern = patterns[i];
            Patterns fanPatterns = new Patterns();
            // Each pattern entry is read by position: element 0 is the fan text and element 1 the
            // score, and any further elements are ignored. For example, a two-element entry whose
            // second element is 8 yields score 8.
            for (int j = 0; j < pattern.Count; ++j)
            {
                if (j == 0)
                {
                    fanPatterns.fan = pattern[j].ToString();
                }
                else if (j == 1)
                {
                    fanPatterns.score = pattern[j].ToInt32();
                }
            }

            winData.detail.fanPatterns.Add(fanPatterns);
        }



        // Display strings are built only when the result belongs to the local player. For other
        // players, moreUserDetials is not assigned here.
        if (mIsSelf)
        {

            MoreUserDetailInfo info = new MoreUserDetailInfo();
            if (patterns != null)
            {
                info.huInfos = new List<MorePatterns>();
                for (int i = 0; i < patterns.Count; ++i)
                {
                    JsonData pattern = patterns[i];
                    MorePatterns fanPatterns = new MorePatterns();
                    for (int j = 0; j < pattern.Count; ++j)
                    {
                        if (j == 0)
                        {
                            fanPatterns.desc = pattern[j].ToString();
                        }
                        else if (j == 1)
                        {
                            // The fan score goes through ToInt32 before ToString, so it always
                            // ends up as a plain decimal string. The gang score below uses the
                            // JSON value's own ToString.
                            fanPatterns.scoreDesc = pattern[j].ToInt32().ToString();
                        }
                    }

                    info.huInfos.Add(fanPatterns);
                }
            }


            // gangPatterns is optional. When it is absent, info.gangInfos stays unset, just as
            // huInfos does when patterns is null.
            JsonData gangPatterns = mResult["gangPatterns"];
            if (gangPatterns != null)
            {
                info.gangInfos = new List<MorePatterns>();
                for (int i = 0; i < gangPatterns.Count; ++i)
                {
                    MorePatterns fanPatterns = new MorePatterns();
                    for (int j = 0; j < gangPatterns[i].Count; ++j)
                    {
                        if (j == 0)
                        {
                            fanPatterns.desc = gangPatterns[i][j].ToString();
                        }
                        if (j == 1)
                        {
                            fanPatterns.scoreDesc = gangPatterns[i][j].ToString();
                        }
                    }
                    info.gangInfos.Add(fanPatterns);
                }
            }

            winData.moreUserDetials = info;
        }
    }
}
