/*
 * Handles a win for this variant. SetData parses the result into the table's existing
 * tableWinData, creating it if missing, and keeps that object in mWinData. ExecuteStep runs the
 * base step and then marks each winning and losing seat's state. PlayHuHand queues the hu hand
 * gesture for every winning seat, the hand-tile removal, the hu effect and the fly score, and for
 * the local player in their first few games it also plays the like action. Unlike a fresh-record
 * approach, one WinData object is reused and refilled, no history list is kept and localSeatId is
 * not set.
 */
using System.Collections.Generic;
using PureMVC;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Extensions;
using LitJson;
using DG.Tweening;
using UnityEngine;

public class huaibei_winSvrCmd : winSvrCmd
{
    /// <summary>
    /// Set in SetData to the table's current WinData. RefreshUserState does nothing while it is
    /// null.
    /// </summary>
    protected WinData mWinData;
    protected override void ExecuteStep()
    {
        base.ExecuteStep();
        
        RefreshUserState();
    }

    protected override void SetData()
    {
        base.SetData();

        if (mHandMJData != null)
        {
            mHandMJData.localSeatList = new List<int>();
            mHandMJData.localSeatList.Add(mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()));
        }
        
        if (mGameTableProxy.GetGameTableData.tableWinData == null)
        {
            mGameTableProxy.GetGameTableData.tableWinData = new WinData();
        }
        // The same object is refilled in place. Its seat lists, tilesInfoData and detail are
        // replaced, but moreUserDetials is reassigned only for the local player, so a win by
        // another player leaves the earlier value in place.
        mWinData = mGameTableProxy.GetGameTableData.tableWinData;
        ParseWinData(mWinData);
    }
    
    /// <summary>
    /// Maps the win mode to seat states. For example, mWinMode 1 with winSeats [2] and loseSeats
    /// [0] marks seat 2's view position ChiHu and seat 0's DianPao. Any mode other than 1, 3, 13 or
    /// -1 marks only the winners, as Zimo, and gives losers no state.
    /// </summary>
    protected virtual void RefreshUserState()
    {
      

        if (mWinData != null)
        {
            // The branch is chosen by the mWinMode field, not by the winMode just parsed into
            // mWinData.
            if (mWinMode == 1 || mWinMode == 3 || mWinMode == 13 || mWinMode == -1)
            {
                for (int i = 0; i < mWinData.winSeats.Count; ++i)
                {
                    SetUserGameState(mGameTableProxy.GetViewPos(mWinData.winSeats[i]), UserState.ChiHu);
                }

                for (int i = 0; i < mWinData.loseSeats.Count; ++i)
                {
                    SetUserGameState(mGameTableProxy.GetViewPos(mWinData.loseSeats[i]), UserState.DianPao);
                }
            }
            else
            {
                for (int i = 0; i < mWinData.winSeats.Count; ++i)
                {
                    SetUserGameState(mGameTableProxy.GetViewPos(mWinData.winSeats[i]), UserState.Zimo);
                }
            }
        }
    }
    
    
    protected override void PlayHuHand()
    {
        HandGesData hData = new HandGesData();
            // Every winning seat's view position is added to a single gesture. Tile, action type
            // and completion notification get the same values on each pass. From the second winner
            // onwards IsSetAlpha is set, so with two winners the list holds two positions and
            // IsSetAlpha is true.
            for (int i = 0; i < mResult["win_seatIds"].Count; ++i)
            {
                int nLocalSeatId = mGameTableProxy.GetViewPos(mResult["win_seatIds"][i].ToInt32());
                hData.localSeatList.Add(nLocalSeatId);
                
                hData.MjData = mResult["tile"].ToInt32();
                hData.ActionType = HandActionType.HuPai;
                hData.CompleteNotify = NotifyName.PlayHandHuPos;
                if(i != 0)
                {
                    hData.IsSetAlpha=true;
                }
            }

        {
            //播放胡动画
            AddTransNotify(NotifyName.PlayHandMultiHuPos, hData);

            //从手牌中取出牌
            AddTransNotify(NotifyName.HuPos, mHandMJData);

            //角色身上播放胡特效
            AddTransNotify(NotifyName.HuPosiFX, null);
            
          
            // The existing fly score data is flagged as a hu score before it is shown. Nothing is
            // queued when there is no fly score data.
            FlyScoreData data = mGameTableProxy.GetGameTableData.flyScoreData;
            if(data != null)
            {
                data.isHuScore=true;
                AddTransNotify(NotifyName.Huaibei.ShowFlyScore, data);
            }

            // The like action plays only when the local player is the winner and has played at
            // most 3 games.
            if(mIsSelf && mGameTableProxy.GetSelfPlayerData.play_game_count<=3)
            {
                PlayDianZanAction();
            }
        }
    }
    
   //-------------------------tool function----------------
    
    private void SetUserGameState(int localSeatId, UserState state)
    {
        // Wraps a view position and a state into UserStateData and queues ShowUserGameState for
        // that seat.
        UserStateData data = new UserStateData();
        data.localSeatId = localSeatId;
        data.state = state;
        AddTransNotify(NotifyName.MultiGame.ShowUserGameState, data);
    }
    
    /// <summary>
    /// Fills winData from mResult: seat, mode, userId, the winning and losing seats, the tile
    /// groups and the fan patterns. The seat lists and the tilesInfo subkeys are read without null
    /// checks, so they must be present. Tile-group lists stay unset when tilesInfo is absent.
    /// </summary>
    private void ParseWinData(WinData winData)
    {
        winData.seatId = mResult["seatId"].ToInt32();
        winData.winMode = mResult["winMode"].ToInt32();
        winData.userId = mResult["userId"].ToInt32();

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
        // detail and patterns may be absent; patterns is then left null.
        JsonData patterns = detailData != null ? detailData["patterns"] : null;
        // The null test sits in the loop condition, so a missing patterns array leaves fanPatterns
        // as an empty list.
        for (int i = 0; patterns != null && i < patterns.Count; ++i)
        {
            JsonData pattern = patterns[i];
            Patterns fanPatterns = new Patterns();
            // Pattern entries are read by position: element 0 is the fan text and element 1 the
            // integer score, and any further elements are ignored.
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

        // Display strings are built only for the local player's win.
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
                            // Hu scores go through ToInt32 before becoming strings. Gang scores
                            // below keep the JSON value's own text.
                            fanPatterns.scoreDesc = pattern[j].ToInt32().ToString();
                        }
                    }

                    info.huInfos.Add(fanPatterns);
                }
            }


            // gangPatterns is optional. When it is absent, gangInfos stays unset on the new info
            // object.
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
