/*
 * Applies a server discard result to the table. It first records whether the discard is the local
 * player's, handles a reconnect refresh, updates the timer and table state, and stores win
 * information for the local player. For the local player it then reconciles the server's tile with
 * a tile already played ahead on this client, and may stop at that point. Otherwise it removes the
 * tile from the hand, plays the hand gesture, and places the tile in the discard area. It then
 * offers chi, peng, gang, ting and hu options and refreshes the ting arrows. The isSelf flag, set
 * first by SetFlag, steers several of the later steps.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;

/// <summary>
/// 出牌返回处理
/// </summary>
public class playSvrCmd : BaseGameSvrCmd {

    /// <summary>
    /// True when the result's seatId is the local player's seat. ClearData resets it to false so a
    /// reused command does not carry it over.
    /// </summary>
    protected bool isSelf;

    protected override void ClearData()
    {
        base.ClearData();
        isSelf = false;
    }

    protected override void ExecuteStep ()
    {
        SetFlag();
        // A reconnect does not end the step here, so the normal discard steps still run
        // afterwards.
        ReconnectExe();
        SetTableState();
        SaveWillHuInfo();

        // Returns true only when the local player's already-played tile matches the server tile.
        // In that case the hand, gesture, discard area, options and arrows are all left unchanged.
        if (DoErrorCorrectDrawMj()) return;

        DeleteOwnHandMJ () ;
        PlayOutHand () ;

        DiscardOpenlyMJ () ;
        ShowOperateAction () ;

        ShowTingArrows () ;
    }

    protected virtual void SetFlag()
    {
        // If seatId is missing, isSelf keeps its cleared value of false.
        if(mResult["seatId"] != null)
        {
            isSelf = (mResult["seatId"].ToInt32() == mGameTableProxy.GetGameTableData.selfSeatId);
        }
    }

    /// <summary>
    /// 重连指令处理
    /// </summary>
    protected virtual void ReconnectExe()
    {
        if(mResult["reconnect"] != null && mResult["reconnect"].ToBool())
        {
            Debug.Log("重连 play~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

            // On reconnect the tile is removed from the open area and the hand is rearranged. The
            // same tile is then drawn back without animation, with the remaining count stored on
            // the table data first.
            HandMJData data1 = new HandMJData();
            data1.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            int mjV = mResult["tile"].ToInt32();
            data1.mjV = mjV;
            AddTransNotify (EventDefine.DeleteMJOpenly, data1);

            DisCardsOwnData disCardsOwnData = new DisCardsOwnData();
            disCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            AddTransNotify(EventDefine.ArrangeMJ, disCardsOwnData);

            HandMJData data2 = new HandMJData();
            data2.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
            // When the result has no "tile" field, the fixed value 2 is drawn instead.
            data2.mjV = (mResult["tile"] == null) ? 2 : mResult["tile"].ToInt32();
            data2.isAnim = false;
            // remainedCount is written to the shared table data before it is copied into the draw
            // payload, so both hold the server value.
            mGameTableProxy.GetGameTableData.remainedCount = mResult["remained_count"].ToInt32();
            data2.remainCount = mGameTableProxy.GetGameTableData.remainedCount;

            AddTransNotify(EventDefine.DrawMJ, data2);
        }
    }

    /// <summary>
    /// 设置桌面状态
    /// </summary>
    protected virtual void SetTableState()
    {
        CountDownData timeData = new CountDownData();
        timeData.time = mResult["timeout"].ToInt32();
        AddTransNotify(EventDefine.CountTimeDown, timeData);

        AddTransNotify(EventDefine.HideOption);

        mGameTableProxy.GetGameTableData.AcitonId = mResult["action_id"].ToInt32();

        // The chi and gang selection panels are hidden only for the local player's own discard.
        if(isSelf)
        {
            AddImmediateNotify(EventDefine.HideChiChoose);
            AddImmediateNotify(EventDefine.HideGangChoose);
        }

        // The drag option is hidden for every discard, whoever made it.
        this.AddImmediateNotify(EventDefine.HideSelfDragFingerOption);
    }

    /// <summary>
    /// 保存自动胡牌信息
    /// </summary>
    protected virtual void SaveWillHuInfo()
    {
        // Win info is looked up only for the local player's discard.
        if (isSelf)
        {
            int maxFan = this.mGameTableProxy.GetGameTableData.max_fan;
            var huPaiInfo = SvrFieldUtility.GetTingResultData(this.mResult, maxFan);
            if (huPaiInfo != null)
            {
                // The assignment to the table data is passed to AddImmediateNotify as an action,
                // alongside the two notifications that follow, rather than made directly.
                AddImmediateNotify(() =>
                {
                    this.mGameTableProxy.GetGameTableData.huPaiInfo = huPaiInfo;
                });
                // HideHuInfoBtn carries true when win info exists and false otherwise.
                AddImmediateNotify(EventDefine.HideHuInfoBtn, true);
                AddImmediateNotify(EventDefine.RefreshHuInfo, huPaiInfo);
            }
            else
            {
                AddImmediateNotify(EventDefine.HideHuInfoBtn, false);
            }
        }
    }

    protected virtual bool DoErrorCorrectDrawMj()
    {
        /// 容错处理
        /// 容错判断上轮自动出的牌是否与这轮要求打出的牌面相同
        /// 相同则移除本次作弊
        /// 不相同，重修正所有牌面位置，移除上轮自动出的牌面，然后再执行本次出牌逻辑
        if (isSelf)
        {
            // Focus is cleared first, with mjV -1 and focus false, whichever branch follows.
            AddImmediateNotify(EventDefine.ReFreshFocusState, new ReFreshMJState() { mjV = -1, focus = false });

            int lastDropMJV = mGameTableProxy.GetGameTableData.lastDropMJV;
            // A lastDropMJV above zero marks a tile this client already played ahead of this
            // result; -1 means there is none.
            if (lastDropMJV > 0)
            {
                // Example: with lastDropMJV 5 and tile 5, the screen already shows this discard,
                // so only the marker is reset and the rest of ExecuteStep is skipped.
                if (mResult["tile"].ToInt32() == lastDropMJV)
                {
                    AddImmediateNotify(() => { mGameTableProxy.GetGameTableData.lastDropMJV = -1; });
                    return true;
                }
                else
                {
                    // Example: with lastDropMJV 5 but tile 7, pending animation callbacks are
                    // dropped and tile 5 is taken out of the open area. Tile 5 is returned to the
                    // hand without animation, the hand is re-sorted, and the method returns false
                    // so tile 7 is then discarded normally.
                    HandGesData gesData = new HandGesData();
                    gesData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                    AddTransNotify(EventDefine.UnRegisterAllAnimCallBack, gesData);
                    int mjV = lastDropMJV;
                    
                    HandMJData data = new HandMJData();
                    data.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                    data.mjV = mjV;
                    AddTransNotify(EventDefine.DeleteMJOpenly, data);

                    HandMJData data2 = new HandMJData();
                    data2.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                    data2.mjV = mjV;
                    data2.isAnim = false;
                    data2.remainCount = mResult["remained_count"].ToInt32();
                    AddTransNotify(EventDefine.DrawMJ, data2);

                    DisCardsOwnData disCardsOwnData = new DisCardsOwnData();
                    disCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
                    disCardsOwnData.isRecommendSort = true;
                    AddTransNotify(EventDefine.ArrangeMJ, disCardsOwnData);

                    AddImmediateNotify(() => { mGameTableProxy.GetGameTableData.lastDropMJV = -1; });
                }
            }
            else
            {
                // With no tile played ahead, clicking is turned off once the local player's
                // discard arrives.
                AddTransNotify(EventDefine.SetCanClickMJ, false);
            }
        }
        return false;
    }

    /// <summary>
    /// 删除自己手上某牌
    /// </summary>
    protected virtual void DeleteOwnHandMJ()
    {
        /// 删除已出牌
        DisCardsOwnData disCardsOwnData = new DisCardsOwnData();
        // Removes the single tile named in "tile" from the discarding seat's hand.
        disCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        disCardsOwnData.mjIndexList = new List<int>();
        disCardsOwnData.mjIndexList.Add(mResult["tile"].ToInt32());
        AddTransNotify (EventDefine.DeleteOwnOneCard, disCardsOwnData) ;
    }

    /// <summary>
    /// 出牌
    /// </summary>
    protected virtual void PlayOutHand()
    {
        DisCardsOwnData disCardsOwnData = new DisCardsOwnData();
        disCardsOwnData.localSeatId = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        disCardsOwnData.mjIndexList = new List<int>();
        disCardsOwnData.mjIndexList.Add(mResult["tile"].ToInt32());

        HandGesData gesData = new HandGesData();
        gesData.localSeat = mGameTableProxy.GetViewPos(mResult["seatId"].ToInt32());
        gesData.MjData = mResult["tile"].ToInt32();


        // A missing "gesture" counts as 0. A value of 0 selects TuiPai, 1 selects ChuPai, and any
        // other value leaves ActionType at its default.
        int ges = 0;
        if (mResult["gesture"] != null)
        {
            ges = mResult["gesture"].ToInt32();
        }

        if (ges == 0)
        {
            gesData.ActionType = HandActionType.TuiPai;
        }
        else if (ges == 1)
        {
            gesData.ActionType = HandActionType.ChuPai;
        }

        gesData.CompleteNotify = EventDefine.PlayHandChupai;
        // When the gesture reports completion, the callback sends ArrangeInsertMJ directly with
        // the same disCardsOwnData built above.
        gesData.onComplete = ()=> 
        {
            SendNotification(EventDefine.ArrangeInsertMJ, disCardsOwnData, null);
        };

        AddTransNotify(EventDefine.PlayHandChupai, gesData);
    }

    /// <summary>
    /// 将牌放入展示区域
    /// </summary>
    protected virtual void DiscardOpenlyMJ()
    {
        DisCardsOpenly data = new DisCardsOpenly () ;
        data.localSeatId = mGameTableProxy.GetViewPos (mResult["seatId"].ToInt32());
        data.mjList = new List<int> () ;
        data.mjList.Add(mResult["tile"].ToInt32());

        AddTransNotify(EventDefine.DisCardsOpenly, data) ;
    }

    /// <summary>
    /// 展现可操作选项
    /// </summary>
    protected virtual void ShowOperateAction()
    {
        // Each helper sends ShowOption only when its SvrFieldUtility lookup returns data, so
        // several options can appear together. They are checked in the order chi, peng, gang,
        // ting, hu.
        DoChiOperate();
        DoPengOperate();
        DoGangOperate();
        DoTingOperate();
        DoHuOperate();
    }

    protected virtual void DoGangOperate()
    {
        OptionData gangOptionData = SvrFieldUtility.GetGangActionData(this.mResult);
        if (gangOptionData != null)
            AddTransNotify(EventDefine.ShowOption, gangOptionData);
    }

    protected virtual void DoPengOperate()
    {
        var pengOptionData = SvrFieldUtility.GetPengActionData(this.mResult);
        if (pengOptionData != null)
            AddTransNotify(EventDefine.ShowOption, pengOptionData);
    }

    protected virtual void DoChiOperate()
    {
        var chiOptionData = SvrFieldUtility.GetChiActionData(this.mResult);
        if (chiOptionData != null)
            AddTransNotify(EventDefine.ShowOption, chiOptionData);
    }

    /// <summary>
    /// 听牌缺省 hook
    /// </summary>
    protected virtual void DoTingOperate() { }

    protected virtual void DoHuOperate()
    {
        // The hu lookup reads the result's "tile" field.
        var huOptionData = SvrFieldUtility.GetHuActionData(this.mResult, "tile");
        if (huOptionData != null)
            AddTransNotify(EventDefine.ShowOption, huOptionData);
    }

    protected virtual void ShowTingArrows()
    {
        var maxFan = this.mGameTableProxy.GetGameTableData.max_fan;
        var arrows = SvrFieldUtility.GetTingActionDatas(this.mResult, maxFan);
        // An empty arrow list is also skipped here, unlike in the peng command.
        if (arrows != null && arrows.Count > 0)
        {
            AddTransNotify(EventDefine.RefreshArrow, arrows);
        }
    }
}
