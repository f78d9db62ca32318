/*
 * Handles a win in the two-player variant, where JudgeMutileWin always returns false so only one
 * winner is expected. SetData builds a new WinData from the server result and stores it as the
 * table's tableWinData, and ClearData drops the reference. For the local winner, the status step
 * disables tile clicks, records the Win state and clears focus. The fan animation is chosen from
 * the win mode. PlayHuHand queues the hand gesture, the raised hand, the unganged tile display and
 * the hu effect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class erren_winSvrCmd : winSvrCmd
{
    /// <summary>
    /// Holds the WinData parsed for the current message until ClearData sets it to null.
    /// </summary>
    protected WinData mWinData;

    protected override void ClearData()
    {
        base.ClearData();
        mWinData = null;
    }

    protected override void SetData()
    {
        base.SetData();
        if (mHandMJData != null)
        {
            mHandMJData.localSeatList = new List<int>();
            mHandMJData.localSeatList.Add(mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32()));
        }
        // ParseWinData always returns a new object, so the table's WinData is replaced rather than
        // edited in place.
        mWinData = ParseWinData();
        if (mWinData != null)
        {
            mGameTableProxy.GetGameTableData.tableWinData = mWinData;
        }
    }

    protected override bool JudgeMutileWin()
    {
        return false;
    }

    protected override void HandlePlaysWinStatus()
    {
        if (mIsSelf)
        {
            AddImmediateNotify("SetCanClickMJ", false);
            int seatId = mResult["seatId"].ToInt32();
            // The Win state update is queued as an immediate action, using the seat id read before
            // the closure.
            AddImmediateNotify(() =>
            {
                mGameTableProxy.UpdatePlayerState(seatId, PlayerState.Win);
            });
            //置灰箭头
            AddImmediateNotify("DisableUIArrow");
            ReFreshMJState data = new ReFreshMJState();
            data.mjV = -1;
            data.focus = false;
            AddImmediateNotify("ReFreshFocusState", data);
        }
    }

    protected override void HandleFanXingAnim()
    {
        OptionAnimateData data = new OptionAnimateData();
        // Modes 1, 3 and 13 play the hu effect and 14 plays the haiDiLaoYue effect. Mode 2 sets
        // gangKai without an effect here, mode 15 is handled below, and any other mode becomes
        // ziMo.
        if (mWinMode == 1 || mWinMode == 3 || mWinMode == 13)
        {
            data.optionType = "hu";
            AddTransNotify("HuFX");
        }
        else if (mWinMode == 14)
        {
            data.optionType = "haiDiLaoYue";
            AddTransNotify("HaiDiLaoYueFX");
        }
        else if (mWinMode == 2)
        {
            data.optionType = "gangKai";
        }
        else if (mWinMode == 15)
        {
            data.optionType = "gangKaiHaiDiLaoYue";
        }
        else
        {
            data.optionType = "ziMo";
        }

        data.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // Mode 15 sends two OptionComplete notices, gangKai and then haiDiLaoYue, with the
        // combined effect queued between them. The gangKaiHaiDiLaoYue type set on data above is
        // never sent.
        if (mWinMode == 15)
        {
            OptionAnimateData gangKai = new OptionAnimateData();
            gangKai.localSeatId = data.localSeatId;
            gangKai.localSeatIdList = data.localSeatIdList;
            gangKai.optionType = "gangKai";
            AddTransNotify("OptionComplete", gangKai);
            AddTransNotify("GangKaiHaiDiLaoYueFX");

            OptionAnimateData data1 = new OptionAnimateData();
            data1.localSeatId = data.localSeatId;
            data1.localSeatIdList = data.localSeatIdList;
            data1.optionType = "haiDiLaoYue";
            AddTransNotify("OptionComplete", data1);
        }
        else
            AddTransNotify("OptionComplete", data);
    }

    protected override void PlayHuHand()
    {
        HandGesData hgd = new HandGesData();
        // Only the message's seatId goes into the gesture list, matching the single-winner rule.
        int viewSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        hgd.localSeatList.Add(viewSeatId);
        hgd.MjData = mResult["tile"].ToInt32();
        hgd.ActionType = HandActionType.HuPai;
        hgd.CompleteNotify = "PlayHandHuPos";
        AddTransNotify("PlayHandMultiHuPos", hgd);

        //手牌底图上移
        AddTransNotify("HuPos", mHandMJData);
        AddTransNotify("AllShowUnGangMJ");
        AddTransNotify("HuPosiFX");
    }

    /// <summary>
    /// Builds a new WinData with no winner or loser seat lists. tilesInfoData stays an empty object
    /// when tilesInfo is missing, while detail, detail.patterns and detail.multi must all be
    /// present.
    /// </summary>
    private WinData ParseWinData()
    {
        WinData winData = new WinData();
        winData.seatId = mResult["seatId"].ToInt32();
        winData.winMode = mResult["winMode"].ToInt32();
        winData.userId = mResult["userId"].ToInt32();

        winData.tilesInfoData = new TilesInfoData();
        var tilesInfo = mResult["tilesInfo"];
        if (tilesInfo != null)
        {
            List<int> tilesData = new List<int>(tilesInfo["tiles"].Count);
            for (int i = 0; i < tilesInfo["tiles"].Count; i++)
            {
                tilesData.Add(tilesInfo["tiles"][i].ToInt32());
            }

            winData.tilesInfoData.tiles = tilesData;

            winData.tilesInfoData.gang = new List<GangData>();
            GangData gd = null;
            // Each gang entry is an object with a pattern tile array and a style number. The chi
            // and peng entries are bare tile arrays.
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
        var detail = mResult["detail"];
        winData.detail.fanPatterns = new List<Patterns>();
        winData.detail.guohuPatterns = new List<Patterns>();
        var patterns = detail["patterns"];
        //整副牌型
        for (int j = 0; j < patterns.Count; j++)
        {
            var dataJs = patterns[j];
            Patterns pl = new Patterns();
            // Each entry is read as [name, score] and extra elements are ignored. A one-element
            // entry leaves score at its default.
            for (int k = 0; k < dataJs.Count; k++)
            {
                if (k == 0)
                    pl.fan = dataJs[k].ToString();
                else if (k == 1)
                    pl.score = dataJs[k].ToInt32();
            }
            winData.detail.fanPatterns.Add(pl);
        }
        // multi entries use the same [name, score] layout but are stored in guohuPatterns. An
        // entry whose second element is 2 gives score 2.
        var multi = detail["multi"];
        for (int i = 0; i < multi.Count; i++)
        {
            Patterns mpl = new Patterns();
            for (int j = 0; j < multi[i].Count; j++)
            {
                if (j == 0)
                    mpl.fan = multi[i][j].ToString();
                else if (j == 1)
                    mpl.score = multi[i][j].ToInt32();
            }
            winData.detail.guohuPatterns.Add(mpl);
        }
        return winData;
    }
}
