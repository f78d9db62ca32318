/*
 * Binds the common settlement panel to game data through PureMVC. The constructor assigns the
 * panel's hooks, OnRegister fills the panel from the round-result, table, room and account
 * proxies, and HandleNotification reacts to two notifications. Next game and change opponent both
 * lead to ReqStartGame, either directly or through the laizi panel's callbacks. When several
 * players won, arrow clicks move winnerInfoIndex through the sorted win list, and
 * RefreshWinnerInfo redraws the tiles and descriptions for that winner, wrapping at both ends.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

public class UICommonGameEndMediator : UIBaseGameEndMediator
{
    public new const string NAME = "UICommonGameEndMediator";
    /// <summary>
    /// Position in the sorted winDatas list; RefreshWinnerInfo wraps it into range before using it.
    /// </summary>
    private int winnerInfoIndex = 0;

    /// <summary>
    /// The two Func/Action hooks assigned with = replace any earlier value, while the hooks
    /// assigned with += add to whatever handlers are already attached.
    /// </summary>
    public UICommonGameEndMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        //当前时间小于等于0 就能拿，否则不能拿
        GetUIGameEndPanel.OnGetLeftTimeSeconds = () =>
        {
            // Returns the proxy value unchanged, including -1, which the panel treats as no gift.
            return gameDataProxy.GetData.LimitTimeBagLeftSecond;
        };

        GetUIGameEndPanel.OnBtnLimitTimeBagClickCall = () =>
        {
            GiftBagProxy proxy = Facade.RetrieveProxy(GiftBagProxy.NAME) as GiftBagProxy;
            // Opens the purchase only while a gift exists and its tips data is present; otherwise
            // the click does nothing.
            if (gameDataProxy.GetData.LimitTimeBagLeftSecond != -1 && proxy.GetGiftBagData.limitTimeGiftBagTips != null)
            {
                proxy.GetGiftBagData.limitTimeGiftBagTips.isShow = true;
                SendNotification("ChargeCommand", proxy.GetGiftBagData.limitTimeGiftBagTips, "LimitTimeGitfBagCharge");
            }
        };

        GetUIGameEndPanel.onShowCall += () =>
        {
            // Shows the guide hand for a player with 20 or fewer games; if the self seat is
            // missing, the hand is skipped.
            if (gameTableProxy.playerSeatDic.ContainsKey(gameTableProxy.GetGameTableData.selfSeatId) && gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count <= 20)
            {
                GetUIGameEndPanel.ShowHandPoint();
            }

            //当前有聚宝盆信息，则播放动画
            if (juBaoPenProxy.GetData.saveCoinDifferent > 0 && !juBaoPenProxy.IsAlreadyShowEndAnim)
            {
                // The flag is set before sending so the save animation plays only once. This same
                // notification reaches HandleNotification, which runs ShowIncreaseAnim.
                juBaoPenProxy.IsAlreadyShowEndAnim = true;
                SendNotification("ShowSaveAnimInEndUI", juBaoPenProxy.GetData);
            }

            // The laizi gift element shows only in the two xueliuhongzhong modes, and only when
            // the selected room passes IsXlhzLixLaiziRoom.
            bool isLixLaizi = false;
            if (roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong6"
                || roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong")
            {
                if (roomProxy.GetData.IsXlhzLixLaiziRoom(roomProxy.GetData.selectRoomId))
                {
                    isLixLaizi = true;
                }
            }

            GetUIGameEndPanel.laizi_libao.gameObject.SetActive(isLixLaizi);

        };

        GetUIGameEndPanel.onBtnChangeOpponentClickCall += () =>
        {
            ReqStartGame();
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDB2Defs.BI_UIJieSuan_HuanZhuo.ToString());
        };

        GetUIGameEndPanel.onBtnNextGameClickCall += () =>
        {
            // Only xueliuhongzhong6 checks laizi. When laizi is in use and the count is 0, the
            // laizi panel opens and the game starts from its close, buy-success or buy-fail
            // callback; in every other case it starts at once.
            if (roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong6")
            {
                bool useLaizi = gameDataProxy.GetData.IsUseLaizi;
                int laiziCount = roleProxy.GetData.HongZhongLaiziCount;
                if (useLaizi && laiziCount == 0)
                {
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDB2Defs.BI_UIJieSuan_Changrenafan_XLHZ.ToString());

                    LaiziCardParam param = new LaiziCardParam();
                    param.closeCall = () =>
                    {
                        ReqStartGame();
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDB2Defs.BI_UIJieSuan_Changrenafan_XLHZ.ToString());
                    };

                    param.buySuccessCall = () =>
                    {
                        // Success and failure both destroy the laizi panel before starting, so the
                        // flow continues whatever the purchase outcome.
                        UIManager.DestroyUI("UILaiziPanel", true);
                        ReqStartGame();
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDB2Defs.BI_UIJieSuan_Changrenafan_XLHZ.ToString());
                    };
                    param.buyFailCall = () =>
                    {
                        UIManager.DestroyUI("UILaiziPanel", true);

                        ReqStartGame();
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDB2Defs.BI_UIJieSuan_Changrenafan_XLHZ.ToString());
                    };

                    ApplicationFacade.Instance.CreateUIHandle("UILaiziPanel", param, UIManager.UIOpenAction.DestorySameLayer);
                }
                else
                {
                    ReqStartGame();
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDB2Defs.BI_UIJieSuan_Changrenafan_XLHZ.ToString());
                }
            }
            else
            {
                ReqStartGame();
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(TalnotiaSDB2Defs.BI_UIJieSuan_Changrenafan_XLHZ.ToString());
            }

        };

        GetUIGameEndPanel.onBtnCloseClickCall += () =>
        {
            // Closing returns to the table UI without starting a new game.
            Singleton<GameTableMgr>.instance.RemoveOtherIcons();
            SendNotification("ShowGameUIPanel");
            UIManager.DestroyUI("UICommonGameEndUI", true);
            SendNotification("EndGameUICloseClick");
        };

        GetUIGameEndPanel.OnBtnArrowClickCall += (isRight) =>
        {
            if (isRight)
            {
                // The index may leave the valid range here, and RefreshWinnerInfo wraps it: with 3
                // winners, going left from 0 gives -1, which becomes 2.
                winnerInfoIndex++;
            }
            else
            {
                winnerInfoIndex--;
            }
            RefreshWinnerInfo();
        };
    }
    protected UICommonGameEndUI GetUIGameEndPanel { get { return ViewComponent as UICommonGameEndUI; } }

    public override void OnRegister()
    {
        base.OnRegister();
        // Builds or hides the gift button from the current seconds before the child modules are
        // registered and the details are drawn.
        GetUIGameEndPanel.UpdateLimitTimeGiftBagState(gameDataProxy.GetData.LimitTimeBagLeftSecond != -1);
        GetUIGameEndPanel.RegisterChildModule();
        SendNotification("Send_game_info", accountProxy.GetData.userId);
        SendNotification("HideGameUIPanel");

        RefreshSettlementDetail();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("UIEndGameResetHand");
        list.Add("ShowSaveAnimInEndUI");
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            //需要展示手指
            case "UIEndGameResetHand":
                GetUIGameEndPanel.ShowHandPoint();
                break;
            //展示聚宝盆金额增加的动画
            case "ShowSaveAnimInEndUI":
                // The callback runs after the 2.5 second coin effect; if the panel has no jubaopen
                // button, ShowEnterBtnIncreaseAnim is never sent.
                GetUIGameEndPanel.ShowIncreaseAnim(() => {
                    //播放聚宝盆增加动画之后，播放大厅抛出的铜钱动画
                    SendNotification("ShowEnterBtnIncreaseAnim");
                });
                break;
        }
    }

    #region 私有方法
    //请求开始游戏
    private void ReqStartGame()
    {
        //当前如果没有弹豆子，就直接请求，如果有豆子正在弹，则先清理掉现有的豆子。
        Singleton<GameTableMgr>.instance.RemoveOtherIcons();
        // Leaving and ending the table are signalled, and this panel is destroyed, before
        // QuickStartCliSend asks for the next game.
        SendNotification("NextGame");
        SendNotification("LeaveTable");
        SendNotification("EndTableGame");
        SendNotification("ShowGameUIPanel");
        UIManager.DestroyUI("UICommonGameEndUI", true);
        SendNotification("QuickStartCliSend");
    }

    //刷新结算详情
    private void RefreshSettlementDetail()
    {
        // Prefers the local user's own details: the first info with a matching userId and non-null
        // settlementDetailData is used.
        SettlementDetailData myDetailData = null;
        if (roundResultProxy.GetResultData != null && roundResultProxy.GetResultData.infos != null)
        {
            for (int i = 0; i < roundResultProxy.GetResultData.infos.Count; i++)
            {
                if (roundResultProxy.GetResultData.infos[i].userId == accountProxy.GetData.userId && roundResultProxy.GetResultData.infos[i].settlementDetailData != null)
                {
                    myDetailData = roundResultProxy.GetResultData.infos[i].settlementDetailData;
                    break;
                }
            }
        }

        // Without per-user details, the table's win data and the view position of its seat are
        // used instead.
        if (myDetailData == null)
        {
            GetUIGameEndPanel.DrawDescriptions(gameTableProxy.GetGameTableData.tableWinData, gameTableProxy.GetViewPos(gameTableProxy.GetGameTableData.tableWinData.seatId));
            GetUIGameEndPanel.DrawDetail(gameTableProxy.GetGameTableData.tableWinData.moreUserDetials);
        }
        else
        {
            GetUIGameEndPanel.DrawDescriptions(myDetailData, "");
            GetUIGameEndPanel.DrawDetail(myDetailData);
        }

        // True for every mode except the two xueliuhongzhong variants.
        var isMajiang = roomProxy.GetData.gameTypeData.modeName != "xueliuhongzhong"
        && roomProxy.GetData.gameTypeData.modeName != "xueliuhongzhong6";//是否为麻将

        GetUIGameEndPanel.RefreshUI(roundResultProxy.GetResultData, gameTableProxy.playerDatasList, gameTableProxy.GetGameTableData, isMajiang);

        if (gameTableProxy.GetGameTableData.winDatas != null && gameTableProxy.GetGameTableData.winDatas.Count != 0)
        {
            //重置winnerInfoIndex
            winnerInfoIndex = 0;
            //排序 以便箭头能够方便比较
            gameTableProxy.GetGameTableData.winDatas.Sort((x, y) => { return x.localSeatId.CompareTo(y.localSeatId); });
            // After sorting by localSeatId, index 0 is the lowest seat, which gives the arrows a
            // stable order.
            RefreshWinnerInfo();
            // Arrows are shown only when there is more than one winner.
            if (gameTableProxy.GetGameTableData.winDatas.Count > 1)
            {
                GetUIGameEndPanel.ShowArrow(true);
            }
        }
    }

    /// <summary>
    /// Does nothing when the result infos or the winDatas are missing or empty.
    /// </summary>
    public void RefreshWinnerInfo()
    {
        //找到ResultData中相应的数据
        if (roundResultProxy.GetResultData != null && roundResultProxy.GetResultData.infos != null && gameTableProxy.GetGameTableData.winDatas != null && gameTableProxy.GetGameTableData.winDatas.Count != 0)
        {
            List<ResultInfo> infos = roundResultProxy.GetResultData.infos;
            
            List<WinData> winDatas = gameTableProxy.GetGameTableData.winDatas;
            //修正winDatas序号
            if (winnerInfoIndex >= winDatas.Count) winnerInfoIndex = 0;
            // Wraps at both ends: with 2 winners, an index of 2 becomes 0 and an index of -1
            // becomes 1.
            if (winnerInfoIndex < 0) winnerInfoIndex = winDatas.Count - 1;
            if (winnerInfoIndex < 0)
            {
                UnityEngine.Debug.LogError("winnerInfoIndex is out of side");
                return;
            }
            // The tiles are drawn even when no info matches the winner's seat, and in that case
            // the descriptions stay as they were.
            GetUIGameEndPanel.DrawTiles(winDatas[winnerInfoIndex].tilesInfoData, gameTableProxy.GetGameTableData.Laizi);
            for (int i = 0; i < infos.Count; i++)
            {
                // Matches on localSeatId and stops at the first match.
                if (infos[i].localSeatId == winDatas[winnerInfoIndex].localSeatId)
                {
                    GetUIGameEndPanel.DrawDescriptions(infos[i].settlementDetailData, GetUIGameEndPanel.GetSeatName(infos[i].localSeatId));
                    return;
                }
            }
        }
    }
    #endregion
}
