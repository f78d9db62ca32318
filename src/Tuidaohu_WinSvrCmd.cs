/*
 * Extends win handling to record and display the win. SetData tags the hand data with the winner's
 * view seat, parses the result into a WinData, appends it to the table's winDatas and makes it the
 * current tableWinData. ExecuteStep then runs RefreshUserState after the base step, which queues a
 * ShowUserGameState for each affected seat. RefreshUserState reads mWinData, and only SetData
 * assigns it.
 */
using System.Collections.Generic;
using LitJson;

public class Tuidaohu_WinSvrCmd : winSvrCmd
{
    /// <summary>
    /// Holds the parsed win for this command. The same object is also added to the table's shared
    /// winDatas list.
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
            // Replaces any existing localSeatList with a list holding just the winner's view seat.
            mHandMJData.localSeatList = new List<int>();
            mHandMJData.localSeatList.Add(mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()));
        }

        mWinData = new WinData();
        ParseWinData(mWinData);

        //记录胡牌胜利的结果
        if (mGameTableProxy.GetGameTableData.winDatas == null)
        {
            mGameTableProxy.GetGameTableData.winDatas = new List<WinData>();
        }

        mGameTableProxy.GetGameTableData.winDatas.Add(mWinData);
        // winDatas accumulates every recorded win of the table, while tableWinData points at the
        // most recent one.
        mGameTableProxy.GetGameTableData.tableWinData = mWinData;
    }

    protected virtual void RefreshUserState()
    {
        if (mWinData != null)
        {
            // Modes 1, 3, 13 and -1 mark winners ChiHu and losers DianPao, and any other mode
            // marks only the winners Zimo. For example, mWinMode 13 with winSeats [2] and
            // loseSeats [0] queues ChiHu at seat 2's view position and DianPao at seat 0's.
            if (mWinMode == 1 || mWinMode == 3 || mWinMode == 13
                || mWinMode == -1)
            {
                for (int i = 0; i < mWinData.winSeats.Count; i++)
                {
                    SetUserGameState(mGameTableProxy.GetViewPos(mWinData.winSeats[i]), UserState.ChiHu);
                }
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


    /// <summary>
    /// Expects a seat that is already converted to a view position. Each call queues one
    /// ShowUserGameState.
    /// </summary>
    private void SetUserGameState(int localSeatId, UserState state)
    {
        UserStateData data = new UserStateData();
        data.localSeatId = localSeatId;
        data.state = state;
        AddTransNotify("ShowUserGameState", data);
    }
    private void ParseWinData(WinData winData)
    {
        winData.seatId = mResult["seatId"].ToInt32();
        winData.winMode = mResult["winMode"].ToInt32();
        winData.userId = mResult["userId"].ToInt32();
        winData.localSeatId = mGameTableProxy.GetViewPos(winData.seatId);
        winData.winSeats = new List<int>();
        for (int i = 0; i < mResult["win_seatIds"].Count; i++)
        {
            winData.winSeats.Add(mResult["win_seatIds"][i].ToInt32());
        }

        winData.loseSeats = new List<int>();
        // The server key is spelled loose_seatIds, and it fills loseSeats.
        for (int i = 0; i < mResult["loose_seatIds"].Count; i++)
        {
            winData.loseSeats.Add(mResult["loose_seatIds"][i].ToInt32());
        }

        winData.tilesInfoData = new TilesInfoData();

        JsonData tilesInfo = mResult["tilesInfo"];
        // Without tilesInfo, the TilesInfoData keeps null lists. When tilesInfo is present, tiles,
        // gang, chi, peng and win_tiles are all read without checks.
        if (tilesInfo != null)
        {
            //明牌还原手牌
            List<int> tiles = new List<int>();
            for (int i = 0; i < tilesInfo["tiles"].Count; i++)
            {
                tiles.Add(tilesInfo["tiles"][i].ToInt32());
            }
            winData.tilesInfoData.tiles = tiles;

            //解析杠牌展示
            winData.tilesInfoData.gang = new List<GangData>();
            GangData gangData = null;
            for (int i = 0; i < tilesInfo["gang"].Count; i++)
            {
                gangData = new GangData();
                gangData.pattern = new List<int>();
                // Each gang entry is an object holding a pattern array and a style number.
                for (int j = 0; j < tilesInfo["gang"][i]["pattern"].Count; j++)
                {
                    gangData.pattern.Add(tilesInfo["gang"][i]["pattern"][j].ToInt32());
                }
                gangData.style = tilesInfo["gang"][i]["style"].ToInt32();
                winData.tilesInfoData.gang.Add(gangData);
            }

            //解析吃牌展示
            winData.tilesInfoData.chi = new List<ChiData>();
            ChiData chiData = null;
            for (int i = 0; i < tilesInfo["chi"].Count; i++)
            {
                chiData = new ChiData();
                chiData.chiTiles = new List<int>();
                // Chi and peng entries are plain arrays of tiles, unlike the gang objects.
                for (int j = 0; j < tilesInfo["chi"][i].Count; j++)
                {
                    chiData.chiTiles.Add(tilesInfo["chi"][i][j].ToInt32());
                }
                winData.tilesInfoData.chi.Add(chiData);
            }

            //解析碰牌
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

            //胡牌单牌
            List<int> winTiles = new List<int>();
            for (int i = 0; i < tilesInfo["win_tiles"].Count; i++)
            {
                winTiles.Add(tilesInfo["win_tiles"][i].ToInt32());
            }
            winData.tilesInfoData.winTiles = winTiles;
        }


        winData.detail = new Detail();
        JsonData detail = mResult["detail"];
        winData.detail.fanPatterns = new List<Patterns>();
        // detail and detail.patterns are read without checks. Each pattern is [fan, score]; for
        // example, ["X", 4] gives fan X and score 4, and extra items are ignored.
        for (int i = 0; i < detail["patterns"].Count; i++)
        {
            JsonData pattenInfo = detail["patterns"][i];
            Patterns pattern = new Patterns();
            for (int j = 0; j < pattenInfo.Count; j++)
            {
                if (j == 0)
                    pattern.fan = pattenInfo[j].ToString();
                else if (j == 1)
                    pattern.score = pattenInfo[j].ToInt32();
            }

            winData.detail.fanPatterns.Add(pattern);
        }
    }

}
