/*
 * Applies a server peng result to the table view by issuing notifications in a fixed order. It
 * records the action id, timer and current direction, removes the claimed tile from the
 * discarder's open area, and removes two matching tiles from the claimant's hand. It then shows
 * the meld and its effect, and refreshes click permission, the ting hook and the ting arrows. A
 * reconnect result skips all tile changes and runs only the last three steps. Every step reads the
 * same mResult, where "seatId" is the claimant and "player_seat_id" is the player whose discard
 * was taken.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// 碰牌返回处理
/// </summary>
public class pengSvrCmd : BaseGameSvrCmd {

    protected override void ExecuteStep ()
    {
        // When ReconnectExe reports a reconnect, it has already run the final refresh steps, so
        // returning here keeps the tile removals and animations from being applied.
        if (ReconnectExe()) return;

        SetData() ;
        SetTableState () ;
        DeleteOpenlyMJ () ;
        DeleteOwnTwoMJ () ;

        PlayPengMJ () ;
        PlayPengFx () ;
        SetSelfClickStatus();
        DoTingOperate ();
        ShowTingArrows () ;
    }

    /// <summary>
    /// Empty hook that runs before any notification is issued, so an override can prepare data that
    /// the later steps read.
    /// </summary>
    protected virtual void SetData()
    {

    }

    /// <summary>
    /// 重连执行
    /// </summary>
    protected virtual bool ReconnectExe()
    {
        // The "reconnect" field is optional, and a missing field counts as a normal result.
        if(mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            Debug.LogWarning("重连 pengSvrCmd~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            
            SetSelfClickStatus();
            DoTingOperate () ;
            ShowTingArrows () ;

            return true;
        }
        return false;
    }

    /// <summary>
    /// 设置桌面状态
    /// </summary>
    protected virtual void SetTableState()
    {
        mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();
        AddTransNotify(EventDefine.HideOption);
        CountDownData timeData = new CountDownData();
        timeData.time = mResult["timeout"].ToInt32();
        AddTransNotify(EventDefine.CountTimeDown, timeData);

        DirectionInfo directionInfo = new DirectionInfo();
        directionInfo.currDirect = mResult["seatId"].ToInt32();
        AddTransNotify(EventDefine.SetCurDiretion, directionInfo);
    }

    /// <summary>
    /// 删除玩家明牌
    /// </summary>
    protected virtual void DeleteOpenlyMJ()
    {
        HandMJData handData = new HandMJData();

        // The open tile belongs to player_seat_id, the discarder, not to seatId, the claimant.
        handData.localSeat = mGameTableProxy.GetViewPos(mResult["player_seat_id"].ToInt32());

        int mjV = mResult["pattern"][0].ToInt32();
        handData.mjV = mjV;
        AddTransNotify(EventDefine.DeleteMJOpenly,handData);
    }

    /// <summary>
    /// 删除自己两张手牌
    /// </summary>
    protected virtual void DeleteOwnTwoMJ()
    {
        // Only pattern[0] is used. With pattern [5, 5, 5] the claimant's hand loses the list [5,
        // 5], and the third tile is the discard that DeleteOpenlyMJ removes.
        int mjV = mResult["pattern"][0].ToInt32();

        DisCardsOwnData disCardsOwnData = new DisCardsOwnData();
        disCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        disCardsOwnData.mjIndexList = new List<int>();
        disCardsOwnData.mjIndexList.Add(mjV);
        disCardsOwnData.mjIndexList.Add(mjV);

        AddTransNotify (EventDefine.DeleteOwnOneCard, disCardsOwnData) ;
    }

    /// <summary>
    /// 播放碰牌动画
    /// </summary>
    protected virtual void PlayPengMJ ()
    {
        PengMJData data = new PengMJData () ;
        ///碰牌位置
        data.localSeatId = mGameTableProxy.GetViewPos (mResult["seatId"].ToInt32()) ;
        /// 翻牌动画
        data.flipIndex = GameTableProxy.GetFlipId(mResult["seatId"].ToInt32(),mResult["player_seat_id"].ToInt32(),FlipType.peng);
        /// 被碰牌
        data.mjList = new List<int> () ;
        // The whole pattern goes into the meld, so [5, 5, 5] gives a three-tile meld.
        for ( int i = 0 ; i < mResult["pattern"].Count ; i++ )
        {
            data.mjList.Add(mResult["pattern"][i].ToInt32());
        }

        AddTransNotify (EventDefine.PengMJ, data) ;

        /// 整理剩余牌面，摆正
        DisCardsOwnData disCardsOwnData = new DisCardsOwnData();
        disCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        // A null index list with isRecommendSort set asks for the claimant's remaining hand to be
        // re-sorted, rather than naming particular tiles.
        disCardsOwnData.mjIndexList = null;
        disCardsOwnData.isRecommendSort = true;
        AddTransNotify(EventDefine.ArrangeMJ, disCardsOwnData);
    }

    /// <summary>
    /// 碰牌 玩家自己的播放动画
    /// </summary>
    protected virtual void PlayPengFx()
    {
        OptionAnimateData optionAnimateData = new OptionAnimateData();
        optionAnimateData.optionType = "peng";
        optionAnimateData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        AddImmediateNotify(EventDefine.OptionComplete, optionAnimateData);
    }

    /// <summary>
    /// 设置自摸是否可以点击出牌
    /// </summary>
    protected virtual void SetSelfClickStatus()
    {
        // Tile clicking is enabled only when the peng was the local player's own; for other seats
        // nothing is sent.
        if(mGameTableProxy.GetGameTableData.selfSeatId == mResult["seatId"].ToInt32())
        {
            AddImmediateNotify(EventDefine.SetCanClickMJ, true);
        }
    }

    /// <summary>
    /// 听牌缺省 hook
    /// </summary>
    protected virtual void DoTingOperate() { }

    protected virtual void ShowTingArrows()
    {
        int maxFan = this.mGameTableProxy.GetGameTableData.max_fan;
        var tingActionDatas = SvrFieldUtility.GetTingActionDatas(this.mResult, maxFan);
        // Arrows are sent for any non-null result, including an empty list.
        if (tingActionDatas != null)
        {
            AddTransNotify(EventDefine.RefreshArrow, tingActionDatas);
        }
    }

}
