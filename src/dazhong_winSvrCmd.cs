/*
 * Handles a win message for this variant. SetData runs the base setup, points the hand data at the
 * winner's view seat, and fills the table's shared WinData from the server result. That data
 * covers winners, losers, meld tiles, fan patterns and an optional zhaniao bird result. After the
 * base ExecuteStep, RefreshUserState reads the WinData to give each winner and loser seat a state
 * badge. PlayHuHand queues a gesture covering every winner, and for the local player ParseWinData
 * also builds text lines for the hu, bird and gang breakdowns.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using LitJson;

public class dazhong_winSvrCmd : winSvrCmd
{
    /// <summary>
    /// Points at the table's own tableWinData, so each parse overwrites that object's fields in
    /// place.
    /// </summary>
    protected WinData mWinData;

    protected override void ExecuteStep()
    {
        // RefreshUserState runs after the base step and reads mWinData, which stays null until
        // SetData has filled it.
        base.ExecuteStep();
        RefreshUserState();
    }

    protected override void SetData()
    {
        base.SetData();

        if (mHandMJData != null)
        {
            mHandMJData.localSeatList = new List<int>();
            // The hand data lists only the message's seatId as its view seat, even when
            // win_seatIds names several winners.
            mHandMJData.localSeatList.Add(mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()));
        }


        // The shared WinData is created only when the table has none; later wins reuse and
        // overwrite it.
        if (mGameTableProxy.GetGameTableData.tableWinData == null)
            mGameTableProxy.GetGameTableData.tableWinData = new WinData();
        mWinData = mGameTableProxy.GetGameTableData.tableWinData;


        ParseWinData(mWinData);
    }

    //刷新玩家状态（胡，自摸，热炮）
    protected virtual void RefreshUserState()
    {
        // In modes 1, 3, 13 and -1, winners show ChiHu and each losing seat shows DianPao. Every
        // other mode shows winners as Zimo and leaves losers unmarked. Each server seat is mapped
        // to its view seat before the badge is queued.
        if (mWinData != null)
        {
            //如果是热炮或者抢杠胡（抢杠胡服务器传1）
            if (mWinMode == 1 || mWinMode == 3 || mWinMode == 13 || mWinMode == -1)
            {
                //胡牌的玩家展示胡状态
                for (int i = 0; i < mWinData.winSeats.Count; i++)
                {
                    SetUserGameState(mGameTableProxy.GetViewPos(mWinData.winSeats[i]), UserState.ChiHu);
                }
                //热炮玩家
                for (int i = 0; i < mWinData.loseSeats.Count; i++)
                {
                    SetUserGameState(mGameTableProxy.GetViewPos(mWinData.loseSeats[i]), UserState.DianPao);
                }
            }
            else
            {
                for (int i = 0; i < mWinData.winSeats.Count; i++)
                {
                    SetUserGameState(mGameTableProxy.GetViewPos(mWinData.winSeats[i]), UserState.Zimo);
                }
            }
        }
    }

    protected override void PlayHuHand()
    {
        HandGesData hgd = new HandGesData();

        // Each winner's view seat is appended, and tile, action type and completion notice are set
        // again with the same values on every pass. IsSetAlpha turns on from the second winner:
        // two winners give a list of two seats with IsSetAlpha true, and one winner leaves it
        // unset.
        for (int i = 0; i < mResult["win_seatIds"].Count; i++)
        {
            int viewSeatId = mGameTableProxy.GetViewPos(mResult["win_seatIds"][i].ToInt32());
            hgd.localSeatList.Add(viewSeatId);

            hgd.MjData = mResult["tile"].ToInt32();
            hgd.ActionType = HandActionType.HuPai;
            hgd.CompleteNotify = "PlayHandHuPos";
            if (i != 0)
                hgd.IsSetAlpha = true;
        }

        AddTransNotify("PlayHandMultiHuPos", hgd);
        //手牌底图上移
        AddTransNotify("HuPos", mHandMJData);
        AddTransNotify("HuPosiFX");
        // The like action plays only for the local winner while play_game_count is 3 or less.
        if (mIsSelf && mGameTableProxy.GetSelfPlayerData.play_game_count <= 3)
        {
            PlayDianZanAction();
        }
    }

    /// <summary>
    /// Queues one ShowUserGameState notice that pairs a view seat with a badge.
    /// </summary>
    private void SetUserGameState(int localSeatId, UserState state)
    {
        UserStateData data = new UserStateData();
        data.localSeatId = localSeatId;
        data.state = state;
        AddTransNotify("ShowUserGameState", data);
    }

    /// <summary>
    /// Reads the seat, mode and user, then the winner and loser lists from win_seatIds and
    /// loose_seatIds. Meld and tile lists follow when tilesInfo exists, then the fan patterns from
    /// detail, then bird data when zhaniao exists. win_seatIds, loose_seatIds and detail.patterns
    /// must be present, because their Count is read without a null check.
    /// </summary>
    private void ParseWinData(WinData winData)
    {
        winData.seatId = mResult["seatId"].ToInt32();
        winData.winMode = mResult["winMode"].ToInt32();
        winData.userId = mResult["userId"].ToInt32();
        winData.winSeats = new List<int>();
        for (int i = 0; i < mResult["win_seatIds"].Count; i++)
        {
            winData.winSeats.Add(mResult["win_seatIds"][i].ToInt32());
        }
        winData.loseSeats = new List<int>();
        for (int i = 0; i < mResult["loose_seatIds"].Count; i++)
        {
            winData.loseSeats.Add(mResult["loose_seatIds"][i].ToInt32());
        }
        // tilesInfoData is always replaced, so without tilesInfo it stays an empty object instead
        // of keeping the previous win's tiles.
        winData.tilesInfoData = new TilesInfoData();
        JsonData tilesInfo = mResult["tilesInfo"];
        if (tilesInfo != null)
        {
            List<int> tilesData = new List<int>();
            for (int i = 0; i < tilesInfo["tiles"].Count; i++)
            {
                tilesData.Add(tilesInfo["tiles"][i].ToInt32());
            }
            winData.tilesInfoData.tiles = tilesData;

            winData.tilesInfoData.gang = new List<GangData>();
            GangData gd = null;
            // Each gang entry is an object with a pattern tile array and a style number. The chi
            // and peng entries below are bare tile arrays.
            for (int i = 0; i < tilesInfo["gang"].Count; i++)
            {
                gd = new GangData();
                gd.pattern = new List<int>();
                for (int j = 0; j < tilesInfo["gang"][i]["pattern"].Count; j++)
                {
                    gd.pattern.Add(tilesInfo["gang"][i]["pattern"][j].ToInt32());
                }
                gd.style = tilesInfo["gang"][i]["style"].ToInt32();
                winData.tilesInfoData.gang.Add(gd);
            }

            winData.tilesInfoData.chi = new List<ChiData>();
            ChiData chiData = null;
            for (int i = 0; i < tilesInfo["chi"].Count; i++)
            {
                chiData = new ChiData();
                chiData.chiTiles = new List<int>();
                for (int j = 0; j < tilesInfo["chi"][i].Count; j++)
                {
                    chiData.chiTiles.Add(tilesInfo["chi"][i][j].ToInt32());
                }
                winData.tilesInfoData.chi.Add(chiData);
            }

            winData.tilesInfoData.peng = new List<PengData>();
            PengData pengData = null;
            for (int i = 0; i < tilesInfo["peng"].Count; i++)
            {
                pengData = new PengData();
                pengData.pengTiles = new List<int>();
                for (int j = 0; j < tilesInfo["peng"][i].Count; j++)
                {
                    pengData.pengTiles.Add(tilesInfo["peng"][i][j].ToInt32());
                }
                winData.tilesInfoData.peng.Add(pengData);
            }

            List<int> winTils = new List<int>();
            for (int i = 0; i < tilesInfo["win_tiles"].Count; i++)
            {
                winTils.Add(tilesInfo["win_tiles"][i].ToInt32());
            }
            winData.tilesInfoData.winTiles = winTils;
        }

        winData.detail = new Detail();
        JsonData detail = mResult["detail"];
        winData.detail.fanPatterns = new List<Patterns>();
        JsonData patterns = detail["patterns"];
        //整副牌型
        for (int j = 0; j < patterns.Count; j++)
        {
            JsonData dataJs = patterns[j];
            Patterns pl = new Patterns();
            // Each pattern is read as [name, score] and any extra elements are ignored. An entry
            // whose second element is 8 gives score 8; a one-element entry leaves score at its
            // default.
            for (int k = 0; k < dataJs.Count; k++)
            {
                if (k == 0)
                    pl.fan = dataJs[k].ToString();
                else if (k == 1)
                    pl.score = dataJs[k].ToInt32();
            }
            winData.detail.fanPatterns.Add(pl);
        }

        JsonData birdResultJs = mResult["zhaniao"];
        // Cleared first, so a win without zhaniao carries no bird result over from an earlier
        // round.
        winData.birdResultData = null;
        if (birdResultJs != null)
        {
            int birdCount = 0;
            //战鸟
            BirdResultData birdResultData = new BirdResultData();
            birdResultData.birdStartSeatId = birdResultJs["birdStartSeatId"].ToInt32();
            // hasBird depends only on the start seat: -1 gives false and any other value gives
            // true.
            birdResultData.hasBird = birdResultData.birdStartSeatId != -1;
            birdResultData.birdTiles = new List<int>();
            for(int ii = 0; ii < birdResultJs["bird"].Count; ii++)
            {
                birdResultData.birdTiles.Add(birdResultJs["bird"][ii].ToInt32());
            }
            birdResultData.birdEndSeatIds = new List<int>();
            for(int ii = 0; ii < birdResultJs["birdEndSeatIds"].Count; ii++)
            {
                int seatId = birdResultJs["birdEndSeatIds"][ii].ToInt32();
                birdResultData.birdEndSeatIds.Add(seatId);
            }
            birdResultData.birdResult = new List<int>();
            for(int ii = 0; ii < birdResultJs["birdResult"].Count; ii++)
            {
                birdResultData.birdResult.Add(birdResultJs["birdResult"][ii].ToInt32());
            }
            winData.birdResultData = birdResultData;

            //算出4人的服务器数据里的中鸟个数
            birdCount = CountBirdCount(winData);

            // Text breakdowns are built only for the local player, and only inside a zhaniao
            // result. Otherwise moreUserDetials is not assigned here.
            if (mIsSelf)
            {
                MoreUserDetailInfo moreUserDetails = new MoreUserDetailInfo();
                
                //胡牌
                JsonData huJs = birdResultJs["huDesc"];
                moreUserDetails.huInfos = new List<MorePatterns>();
                for (int i = 0; i < huJs.Count; i++)
                {
                    // Null entries are skipped, and each remaining entry is read as [description,
                    // score].
                    if (huJs[i] != null)
                    {
                        MorePatterns mpl = new MorePatterns();
                        for (int j = 0; j < huJs[i].Count; j++)
                        {
                            if (j == 0)
                                mpl.desc = huJs[i][j].ToString();
                            if (j == 1)
                            {
                                // The score gets a sign and the 倍 suffix: 2 becomes "+2倍", while 0
                                // and -1 become "0倍" and "-1倍".
                                if (huJs[i][j].ToInt32() > 0)
                                    mpl.scoreDesc = "+" + huJs[i][j].ToInt32() + "倍";
                                else
                                    mpl.scoreDesc = huJs[i][j].ToInt32() + "倍";
                            }
                        }
                        moreUserDetails.huInfos.Add(mpl);
                    }
                }

                //战鸟
                JsonData zhanNiaoJs = birdResultJs["zhaniaoDesc"];
                moreUserDetails.birdResultInfos = new List<MorePatterns>();
                for (int i = 0; i < zhanNiaoJs.Count; i++)
                {
                    //算出战鸟后中鸟的个数，比如普通打庄孤鸟10个，都不中鸟，战鸟结算这块不显示
                    if (zhanNiaoJs[i] != null && birdCount != 0)
                    {
                        MorePatterns mpl = new MorePatterns();
                        for (int j = 0; j < zhanNiaoJs[i].Count; j++)
                        {
                            if (j == 0)
                                mpl.desc = zhanNiaoJs[i][j].ToString();
                            if (j == 1)
                            {
                                if (zhanNiaoJs[i][j].ToInt32() > 0)
                                    mpl.scoreDesc = "+" + zhanNiaoJs[i][j].ToInt32() + "倍";
                                else
                                    mpl.scoreDesc = zhanNiaoJs[i][j].ToInt32() + "倍";
                            }
                        }
                        moreUserDetails.birdResultInfos.Add(mpl);
                    }
                }

                //杠的
                JsonData gangScoreJs = mResult["gangPatterns"];
                // Gang lines are built only when gangPatterns exists. Their second element is
                // shown as plain text, without the sign formatting used above.
                if (gangScoreJs != null)
                {
                    moreUserDetails.gangInfos = new List<MorePatterns>();
                    for (int i = 0; i < gangScoreJs.Count; i++)
                    {
                        MorePatterns mpl = new MorePatterns();
                        for (int j = 0; j < gangScoreJs[i].Count; j++)
                        {
                            if (j == 0)
                                mpl.desc = gangScoreJs[i][j].ToString();
                            if (j == 1)
                                mpl.scoreDesc = gangScoreJs[i][j].ToString();
                        }
                        moreUserDetails.gangInfos.Add(mpl);
                    }
                }

                winData.moreUserDetials = moreUserDetails;
            }
        }

    }

    //根据服务器数据算出中鸟的个数
    private int CountBirdCount(WinData winData)
    {
        // Counts bird end seats that matter to the local seat. A bird on the local seat counts if
        // that seat won or lost. Any other bird counts when the local seat won and the bird seat
        // lost, or the local seat lost and the bird seat won. Example: local seat 0 wins, seat 2
        // loses, and birds land on 0, 2 and 1, which gives 2, because seat 1 neither won nor lost.
        int birdCount = 0;
        List<int> BirdEndSeatIds = winData.birdResultData.birdEndSeatIds;
        List<int> winSeats = winData.winSeats;
        List<int> loseSeats = winData.loseSeats;
        int selfSeatId = mGameTableProxy.GetGameTableData.selfSeatId;

        // A repeated end seat counts once per occurrence.
        for (int i=0; i < BirdEndSeatIds.Count; i++)
        {
            if (BirdEndSeatIds[i] == selfSeatId && (winSeats.Contains(selfSeatId) || loseSeats.Contains(selfSeatId)))
            {
                birdCount += 1;
                continue;
            }
            if (winSeats.Contains(selfSeatId) && loseSeats.Contains(BirdEndSeatIds[i]))
                birdCount += 1;
            else if (loseSeats.Contains(selfSeatId) && winSeats.Contains(BirdEndSeatIds[i]))
                birdCount += 1;
        }

        return birdCount;
    }
}
