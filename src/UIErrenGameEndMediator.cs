/*
 * Mediator for the two-player round-end panel, in the PureMVC pattern. The constructor links the
 * panel's callbacks to proxy reads and notifications: the gift-bag timer and click, the show
 * event, next game, change opponent and close. OnRegister fills the panel once the mediator is
 * registered and hides the game panel. Next game and change opponent send the same notification
 * sequence and differ only in the code they report.
 */
using PureMVC.Interfaces;
using System.Collections.Generic;
public class UIErrenGameEndMediator : UIBaseGameEndMediator
{
    /// <summary>
    /// Hides the base class NAME with this mediator's own name.
    /// </summary>
    public new const string NAME = "UIErrenGameEndMediator";
    public UIErrenGameEndMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        this.GetUI.OnGetLeftTimeSeconds = () =>
        {
            // The panel reads the remaining seconds through this delegate; the -1 checks below
            // treat -1 as no active bag.
            return gameDataProxy.GetData.LimitTimeBagLeftSecond;
        };

        this.GetUI.OnBtnLimitTimeBagClickCall = () =>
        {
            var giftBagProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GiftBagProxy>();
            // The charge flow starts only when a bag is active and tips data exists; isShow is set
            // before the tips are sent.
            if (gameDataProxy.GetData.LimitTimeBagLeftSecond != -1
                && giftBagProxy.GetGiftBagData.limitTimeGiftBagTips != null)
            {
                giftBagProxy.GetGiftBagData.limitTimeGiftBagTips.isShow = true;
                SendNotification("ChargeCommand", giftBagProxy.GetGiftBagData.limitTimeGiftBagTips, "LimitTimeGitfBagCharge");
            }
        };

        GetUI.onShowCall += () =>
        {
            // The hand pointer guide shows only for players with 20 or fewer games played.
            if (gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count <= 20)
            {
                GetUI.ShowHandPoint();
            }
            // IsAlreadyShowEndAnim makes the save animation run at most once, even if the panel is
            // shown again.
            if (juBaoPenProxy.GetData.saveCoinDifferent > 0 && !juBaoPenProxy.IsAlreadyShowEndAnim)
            {
                juBaoPenProxy.IsAlreadyShowEndAnim = true;
                SendNotification("ShowSaveAnimInEndUI", juBaoPenProxy.GetData);
            }
        };

        GetUI.onBtnNextGameClickCall += () =>
        {
            // The order matters: end the table, show the game panel, destroy this panel, then
            // start a quick match.
            Singleton<GameTableMgr>.instance.RemoveOtherIcons();
            SendNotification("NextGame");
            SendNotification("EndTableGame");
            SendNotification("ShowGameUIPanel");
            UIManager.DestroyUI("UIErrenGameEndUI", true);
            SendNotification("QuickStartCliSend");
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21016.ToString());
        };

        GetUI.onBtnChangeOpponentClickCall += () =>
        {
            Singleton<GameTableMgr>.instance.RemoveOtherIcons();
            SendNotification("NextGame");
            SendNotification("EndTableGame");
            SendNotification("ShowGameUIPanel");
            UIManager.DestroyUI("UIErrenGameEndUI", true);
            SendNotification("QuickStartCliSend");
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(21015.ToString());
        };

        //关闭
        GetUI.onBtnCloseClickCall += () =>
        {
            // Closing skips NextGame and QuickStartCliSend, so it returns to the game panel
            // without starting a new match.
            Singleton<GameTableMgr>.instance.RemoveOtherIcons();
            SendNotification("ShowGameUIPanel");
            UIManager.DestroyUI("UIErrenGameEndUI", true);
            SendNotification("EndGameUICloseClick");
        };
    }


    protected UIErrenGameEndUI GetUI { get { return this.ViewComponent as UIErrenGameEndUI; } }
    public override void OnRegister()
    {
        base.OnRegister();
        // Must run before RefreshUI so the gift-bag state is set when the panel is filled.
        GetUI.UpdateLimitTimeGiftBagState(gameDataProxy.GetData.LimitTimeBagLeftSecond != -1);
        GetUI.RegisterChildModule();
        // The worn avatar is copied into a new BagDetail; with nothing worn, RefreshUI receives
        // null.
        BagDetail bd = null;
        if (roleProxy.GetData.wearingAvatarData != null)
        {
             bd = new BagDetail
            {
                itemId = roleProxy.GetData.wearingAvatarData.itemId,
                itemKindId = roleProxy.GetData.wearingAvatarData.itemKindId,
                itemNum = roleProxy.GetData.wearingAvatarData.itemNum,  
                time = roleProxy.GetData.wearingAvatarData.time
            };
        }
        GetUI.RefreshUI(roundResultProxy.GetResultData, gameTableProxy, IsAlreadyFengDing(), bd);
        //如果在群聊小程序中，发送进房间后的action
        SendNotification("Send_game_info", accountProxy.GetData.userId);
        SendNotification("HideGameUIPanel");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("EndGameUIDestory");
        list.Add("UIEndGameResetHand");
        list.Add("ShowSaveAnimInEndUI");
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        string arg = notification.Name;
        switch (arg)
        {
            // Listed as an interest but deliberately does nothing.
            case "EndGameUIDestory":
                break;
            case "UIEndGameResetHand":
                GetUI.ShowHandPoint();
                break;
            case "ShowSaveAnimInEndUI":
                GetUI.ShowIncreaseAnim(()=> 
                { 
                    SendNotification("ShowEnterBtnIncreaseAnim");
                });
                break;
        }
    }

    private bool IsAlreadyFengDing()
    {
        // Fan pattern scores are summed; the guohu scores are summed too and used as a multiplier
        // only when the sum is above 1. For fan 2 and 3 with a guohu sum of 2, the total is 10,
        // which reaches a max_fan of 8.
        var winData = gameTableProxy.GetGameTableData.tableWinData;
        int score = 0;
        int multipScore = 0;

        if (winData.detail == null)
        {
            return false;
        }

        for (int i = 0; i < winData.detail.fanPatterns.Count; i++)
        {
            score += winData.detail.fanPatterns[i].score;
        }

        for (int i = 0; i < winData.detail.guohuPatterns.Count; i++)
        {
            multipScore += winData.detail.guohuPatterns[i].score;
        }

        if (multipScore > 1)
        {
            score *= multipScore;
        }

        return score >= gameTableProxy.GetGameTableData.max_fan;
    }

}
