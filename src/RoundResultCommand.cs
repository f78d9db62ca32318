/*
 * Decides what to show after a round ends. After a 0.4-second timer it takes the player's own
 * score, marks the table as being in the round-result interface, and picks one follow-up. The
 * choices are the friend-room settlement, the settlement or share panel, the HaiDiLaoYue panel, a
 * ShuangBei or MianPei tutorial tip, the double panel, a diBao gift charge, a no-loss or anwei
 * panel, or a limited-time gift. Each branch ends with TransMgr.TransCompleted("RoundResult"),
 * either directly or through ShowJieSuan or ShowJieSuanInFriendRoom. The proxies are looked up in
 * Execute and read later inside the timer callback.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns.Command;

public class RoundResultCommand : SimpleCommand
{
    /// <summary>
    /// Cached in Execute so that the timer callback and ShowJieSuanInFriendRoom can read them.
    /// </summary>
    GameTableProxy gameTableProxy;
    RoomProxy roomProxy;
    public override void Execute(INotification notification)
    {
        base.Execute(notification);

        // resp is captured by the timer callback and handed to ShowJieSuan and
        // CheckUIDoubleIsShow.
        var resp = notification.Body as RoundResultData;
        ApplicationFacade.Instance.RetrieveProxyAndRegister<AccountProxy>();
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();

        RoundResultProxy roundResultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();
        GameDataProxy gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();
        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();

        //等待特效播放结束,显示赢取结算
        Timer.Register(0.4f, () =>
        {
            // Own score for this round is the 2v2 coin delta in 2v2 rooms and totalScore
            // otherwise. Its sign picks the ShuangBei branch (positive) or the MianPei branch
            // (negative), and zero falls through to the plain settlement.
            long totalScore = 0;
            if (roomProxy.GetData.gameTypeData.is2v2Type())
            {
                totalScore = roundResultProxy.GetSelfResultInfo.total2v2DeltaCoin;
            }
            else
            {
                totalScore = roundResultProxy.GetSelfResultInfo.totalScore;
            }



            // Set before any panel is chosen, so the table is in the RoundResultInterface state on
            // the friend-room path too.
            gameTableProxy.GetGameTableData.tableState = TableState.RoundResultInterface;
            // A pending ShuiPian reward is shown once: the refresh is sent and the reward is
            // cleared, so the next round does not repeat it.
            if (gameTableProxy.GetGameTableData.ShuiPianReward != null)
            {
                SendNotification("RefreshTableShuiPian");
                gameTableProxy.GetGameTableData.ShuiPianReward = null;
            }

            // gameCount stays 0 when userDetailInfo is missing, which sends a non-friend-room
            // player down the newcomer path.
            int gameCount = 0;
            if (roleProxy != null && roleProxy.GetData.userDetailInfo != null)
            {
                gameCount = roleProxy.GetData.userDetailInfo.totalGameCnt;
            }
            else
            {
                if (roleProxy == null)
                {
                    UnityEngine.Debug.LogError("roleProxy is null");
                }
                if (roleProxy.GetData.userDetailInfo == null)
                {
                    UnityEngine.Debug.LogError("roleProxy.userDetailInfo is null");
                }
            }

            //好友房结算处理
            if (roomProxy.GetData.IsFriendRoomType())
            {
                // Friend rooms skip every newcomer, tutorial and gift check below.
                ShowJieSuanInFriendRoom();
                return;
            }

            //新手奖励处理
            if (gameCount <= 0)
            {
                // Newcomer path. ShowJieSuan needs more than 10 games for the share panel, so a
                // gameCount of 0 or less always gets GameEndManager's panel here.
                ShowJieSuan(resp, gameCount);
            }
            else
            {
                //海底捞月界面
                if (gameTableProxy.GetGameTableData.showHaiDiLaoYue && gameTableProxy.GetGameTableData.hdlyData != null)
                {
                    // Shown only when the flag is set and hdlyData exists; the data is sent after
                    // the panel has been created.
                    ApplicationFacade.Instance.CreateUIHandle("UIHaiDiLaoYue");
                    SendNotification("RefreshBaseData", gameTableProxy.GetGameTableData.hdlyData);
                    TransMgr.Instance.TransCompleted("RoundResult");
                }
                else
                {
                    TeachGuideProxy teachGuideProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<TeachGuideProxy>();
                    // Each card kind is considered only while its videoRemainCount is above zero:
                    // doubleRemain for a win and mianpeiRemain for a loss.
                    if (totalScore > 0 && gameDataProxy.GetData.videoRemainCount.doubleRemain > 0)
                    {
                        //未完成双倍引导

                        if (!teachGuideProxy.CheackTeachFinish(TeachGuideViewType.ShuangBei))
                        {
                            //是否在引导阶段，玩法限制，16 番限制隐藏
                            if (roleProxy.GetData.ExistShuangBeiInBag && roundResultProxy.GetSelfResultInfo.totalFan >= 16)
                            {
                                // The ShuangBei tip appears only when the card is in the bag and
                                // the round reached at least 16 fan. For example, totalFan 12
                                // falls to the settlement instead.
                                SendNotification("ShowTeachTips", new DoubleAvoidCardTeachData() { viewType = TeachGuideViewType.ShuangBei, step = teachGuideProxy.GetCurStep(TeachGuideViewType.ShuangBei), score = totalScore });
                                TransMgr.Instance.TransCompleted("RoundResult");
                            }
                            else
                            {
                                ShowJieSuan(resp, gameCount);
                            }
                        }
                        else
                        {
                            // Tutorial already finished: CheckUIDoubleIsShow decides, and when it
                            // returns true it also records the pop time and count.
                            if (CheckUIDoubleIsShow(totalScore, resp))
                            {
                                ApplicationFacade.Instance.CreateUIHandle("UIDoublePanelName");
                                TransMgr.Instance.TransCompleted("RoundResult");
                            }
                            else
                            {
                                ShowJieSuan(resp, gameCount);
                            }
                        }
                    }
                    else if (totalScore < 0 && gameDataProxy.GetData.videoRemainCount.mianpeiRemain > 0)
                    {
                        //未完成免赔引导
                        if (!teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MianPei))
                        {
                            //是否在引导阶段，玩法限制，负16 番，免赔卡超命限制隐藏
                            if (roleProxy.GetData.ExistMianPeiInBag)
                            {
                                // The tip shows when any of these holds: totalFan at or below -16,
                                // chip equal to 0, or a loss above half the chip. For example,
                                // totalScore -600 with chip 1000 gives 0.6 > 0.5, so the tip
                                // shows; -400 gives 0.4 and leads to the settlement if fan is
                                // above -16. chip == 0 is tested before the division, so the ||
                                // stops before dividing by zero.
                                if (roundResultProxy.GetSelfResultInfo.totalFan <= -16 || roleProxy.GetData.chip == 0 || -totalScore * 1f / roleProxy.GetData.chip > 0.5f)
                                {
                                    SendNotification("ShowTeachTips", new DoubleAvoidCardTeachData() { viewType = TeachGuideViewType.MianPei, step = teachGuideProxy.GetCurStep(TeachGuideViewType.MianPei), score = totalScore });
                                    TransMgr.Instance.TransCompleted("RoundResult");
                                }
                                else
                                {
                                    ShowJieSuan(resp, gameCount);
                                }
                            }
                            else
                            {
                                ShowJieSuan(resp, gameCount);
                            }
                        }
                        else
                        {
                            // With the tutorial finished, offers are tried in this order: diBao
                            // gift, no-loss or anwei tips, limited-time gift, then the double
                            // panel. The first one present is shown.
                            var giftBagProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
                            //抵保
                            if (giftBagProxy.GetGiftBagData.diBaoGiftBag != null)
                            {
                                SendNotification("ChargeCommand", giftBagProxy.GetGiftBagData.diBaoGiftBag,"DiBaoGitfBagCharge");
                                // Cleared after sending so the gift is offered only once.
                                giftBagProxy.GetGiftBagData.diBaoGiftBag = null;
                                TransMgr.Instance.TransCompleted("RoundResult");
                            }
                            else
                            {
                                //无亏损
                                var noLossData = gameTableProxy.GetGameTableData.noLossAwardGiftShowTipsData as NoLossTipsData;
                                if (noLossData != null)
                                {
                                    // A present anweiGiftData selects UIFanbenPanel; without it
                                    // the plain no-loss panel opens with the same data.
                                    if (noLossData.anweiGiftData != null)
                                    {
                                        ApplicationFacade.Instance.CreateUIHandle("UIFanbenPanel", noLossData);
                                    }
                                    else
                                    {
                                        ApplicationFacade.Instance.CreateUIHandle("UINoLossPanel", noLossData);
                                    }
                                    gameTableProxy.GetGameTableData.noLossAwardGiftShowTipsData = null;
                                    TransMgr.Instance.TransCompleted("RoundResult");
                                }
                                //限时礼包展示
                                else if (giftBagProxy.GetGiftBagData.limitTimeGiftBagTips != null)
                                {
                                    // isShow is set before the charge is sent, and the tips are
                                    // cleared afterwards so they are offered only once.
                                    giftBagProxy.GetGiftBagData.limitTimeGiftBagTips.isShow = true;
                                    SendNotification("ChargeCommand", giftBagProxy.GetGiftBagData.limitTimeGiftBagTips, "LimitTimeGitfBagCharge");
                                    TransMgr.Instance.TransCompleted("RoundResult");
                                    giftBagProxy.GetGiftBagData.limitTimeGiftBagTips = null;
                                }
                                else
                                {
                                    // Reached only with a negative totalScore, so
                                    // CheckUIDoubleIsShow applies the MianPei pop limit here.
                                    if (CheckUIDoubleIsShow(totalScore, resp))
                                    {
                                        ApplicationFacade.Instance.CreateUIHandle("UIDoublePanelName");
                                        TransMgr.Instance.TransCompleted("RoundResult");
                                    }
                                    else
                                    {
                                        ShowJieSuan(resp, gameCount);
                                    }
                                }
                            }

                        }


                    }
                    else
                    {
                        // A zero score, or no remaining video count for the matching card, goes
                        // straight to the settlement.
                        ShowJieSuan(resp, gameCount);
                    }
                }
            }
        }, null, false);
    }

    /// <summary>
    /// Shows the share panel only for an isShowDaHu round outside "dazhong" mode when the player
    /// has more than 10 games; 11 games qualifies and 10 does not. Otherwise it shows the common
    /// end panel. Both paths then complete the RoundResult transition.
    /// </summary>
    private void ShowJieSuan(RoundResultData resp, int gameCount)
    {
        if (resp.isShowDaHu && resp.playMode != "dazhong" && gameCount > 10)
        {
            ApplicationFacade.Instance.CreateUIHandle("UIFenXiang");
        }
        else
        {
            GameEndManager.ShowPanel();
        }
        TransMgr.Instance.TransCompleted("RoundResult");
    }

    private void ShowJieSuanInFriendRoom()
    {
        // The end panel is skipped when showBudgetByVote is set, but the RoundResult transition is
        // completed either way.
        if (!roomProxy.GetData.friendRoomData.showBudgetByVote)
        {
            GameEndManager.ShowPanel();
        }
        TransMgr.Instance.TransCompleted("RoundResult");
    }


    /// <summary>
    /// Returns true when the double panel should pop, and records that pop. It needs at least 10
    /// total games, a room type listed in doubleRoomIdConfig, and either no earlier pop or one at
    /// least 15 minutes ago. After that, a positive score needs fewer than 2 ShuangBei pops and a
    /// negative score fewer than 2 MianPei pops. A score of 0 always returns false.
    /// </summary>
    private bool CheckUIDoubleIsShow(long score, RoundResultData roundResultData)
    {
        bool isEnoughGameCnt = false;
        bool isMatchRoomId = false;
        //三个条件都需要符合才会去请求是否有加倍礼包
        //1.玩家游戏局数大于等于10局
        RoleProxy roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        GameDataProxy gameDataProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameDataProxy>();

        // Each missing level is logged and leaves isEnoughGameCnt false instead of throwing.
        if (roleProxy != null)
        {
            if (roleProxy.GetData != null)
            {
                if (roleProxy.GetData.userDetailInfo != null)
                {
                    if (roleProxy.GetData.userDetailInfo.totalGameCnt >= 10)
                    {
                        isEnoughGameCnt = true;
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("roleProxy.GetData.userDetailInfo is null");
                }
            }
            else
            {
                UnityEngine.Debug.LogError("roleProxy.GetData is null");
            }
        }
        else
        {
            UnityEngine.Debug.LogError("roleProxy is null");
        }



        //2.房间匹配
        if (roundResultData != null)
        {
            // Room type is roomId divided by 10000 in integer division; for example, roomId
            // 1230045 gives 123.
            long RoomTypeID = roundResultData.roomId / 10000;
            if (GameConstDataMgr.doubleRoomIdConfig.Contains(RoomTypeID))
            {
                isMatchRoomId = true;
            }
        }
        else
        {
            UnityEngine.Debug.LogError("roundResultData is null");
        }


        //条件一和条件二符合的情况下判断是否弹出免赔或者双倍卡
        bool isOutTime = gameDataProxy.GetData.lastMianPeiShuangbeiCardPopTimer.Equals(DateTime.MinValue) || DateTime.Now.Subtract(gameDataProxy.GetData.lastMianPeiShuangbeiCardPopTimer).TotalMinutes >= 15;
        // In isOutTime, DateTime.MinValue means no pop has been recorded, so the first check
        // passes. Otherwise at least 15 minutes must have passed, so a pop 14.5 minutes ago still
        // blocks.
        if (isEnoughGameCnt && isMatchRoomId && isOutTime)
        {
            //-3.弹出免赔或者双倍卡的次数总计不超过2次
            //-4.同一个免赔或者双倍卡间隔时间超过15分钟

            bool ShowUIDouble = false;

            if (score > 0)
            {
                // The timer is shared by both kinds while the counts are kept per kind, so each
                // kind pops at most twice and any two pops are at least 15 minutes apart.
                ShowUIDouble = gameDataProxy.GetData.shuangbeiCardPopTime < 2 && isEnoughGameCnt && isMatchRoomId && isOutTime;
            }
            else if (score < 0)
            {
                ShowUIDouble = gameDataProxy.GetData.mianPeiCardPopTime < 2 && isEnoughGameCnt && isMatchRoomId && isOutTime;
            }
            else
            {
                ShowUIDouble = false;
            }

            if (ShowUIDouble)
            {
                //条件一二三四符合执行相应弹出列表操作
                gameDataProxy.GetData.lastMianPeiShuangbeiCardPopTimer = DateTime.Now;

                if (score > 0)
                {
                    gameDataProxy.GetData.shuangbeiCardPopTime++;
                }

                if (score < 0)
                {
                    gameDataProxy.GetData.mianPeiCardPopTime++;
                }
            }

            return ShowUIDouble;
        }
        return false;


    }
}
