/*
 * Animates per-seat score changes on the game table and reports when each change has finished
 * showing. HandleNotification sends win scores to ShowFlyScore, and HuaZhu, ChaDaJiao and TuiShui
 * changes to ShowDetailChangeScore. Both paths refresh table money through RefreshTextMoney and
 * share InitScoreCommon, which writes and slides the labels held by UIFlyScorePanel and schedules
 * timers. Those timers hide the labels, signal TransMgr completion and clear the matching data in
 * GameTableProxy; OnRemove cancels any that are still pending.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
public class UIFlyScoreMediator : PureMVC.Patterns.Mediator.Mediator
{
    public static string NAME = "UIFlyScoreMediator";
    public GameTableProxy gameTableProxy;

    /// <summary>
    /// Every timer this mediator registers is kept here so OnRemove can cancel it; the list is
    /// cleared only on removal.
    /// </summary>
    List<Timer> timers = new List<Timer>();

    public UIFlyScoreMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
    }

    protected UIFlyScorePanel GetUIFlyScorePanel
    {
        get
        {
            return ViewComponent as UIFlyScorePanel;
        }
    }

    /// <summary>
    ///Mediator初始化时执行 
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        // Registration fails outright when the proxy cannot be obtained, because the timers below
        // write to its table data.
        gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (gameTableProxy == null)
            throw new Exception("gameTableProxy is null");
    }

    /// <summary>
    /// OnRemove
    /// </summary>
    public override void OnRemove()
    {
        foreach (Timer timer in timers)
        {
            if (timer != null)
            {
                timer.Cancel();
            }
        }
        timers.Clear();
        base.OnRemove();
    }

    /// <summary>
    /// 关心的通知
    /// </summary>
    /// <returns></returns>
    public override string[] ListNotificationInterests()
    {
        List<string> Interests = new List<string>();
        Interests.Add("ShowFlyScore");
        Interests.Add("HideFlyScore");
        Interests.Add("HuaZhuScore");
        Interests.Add("ChaDaJiaoScore");
        Interests.Add("TuiShuiScore");
        Interests.Add("RoundResult");
        Interests.Add("NextGame");
        return Interests.ToArray();
    }

    /// <summary>
    /// 通知处理
    /// </summary>
    /// <param name="notification"></param>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowFlyScore":
                {
                    ShowFlyScore(notification.Body as FlyScoreData);
                }
                break;
            case "HideFlyScore":
                {
                    GetUIFlyScorePanel.HideFlyScore();
                }
                break;
            case "HuaZhuScore":
            case "ChaDaJiaoScore":
            case "TuiShuiScore":
                {
                    ShowDetailChangeScore(notification.Body as DetailChangeData);
                }
                break;
            case "NextGame":
            // A new game and a round result both blank all labels through the panel's OnReset.
            case "RoundResult":
                {
                    GetUIFlyScorePanel.OnReset();
                }
                break;
        }
    }

    /// <summary>
    /// 展示飞的分数
    /// </summary>
    public void ShowFlyScore(FlyScoreData flyScoreData)
    {
        if (flyScoreData.isHuScore)
        {
            // The win-score sound plays only for hu scores.
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.Hupiaofen, SoundType.Fx, false, true);
        }

        // With an empty detailType the 0.8-second timer in InitScoreCommon matches no branch, so
        // completion for this path comes from the 1-second timer below.
        InitScoreCommon(flyScoreData.deltaScores, "", flyScoreData.isHuScore);
        SendNotification("RefreshTextMoney", new TxMoneyData()
        {
            moneys = flyScoreData.tableCoins
        });
        timers.Add(Timer.Register(1f, () =>
        {
            Singleton<TransMgr>.instance.TransCompleted("ShowFlyScore");
        }));
        // The proxy's data is cleared at once, before either timer fires.
        gameTableProxy.GetGameTableData.flyScoreData = null;
    }

    /// <summary>
    /// 展示其他的飞分
    /// </summary>
    /// <param name="detailChangeData"></param>
    public void ShowDetailChangeScore(DetailChangeData detailChangeData)
    {
        string detailType = detailChangeData.type;
        // isDelta is set to false here, while the win path leaves it at its default.
        SendNotification("RefreshTextMoney", new TxMoneyData()
        {
            moneys = detailChangeData.tableCoin,
            isDelta = false
        });
        InitScoreCommon(detailChangeData.deltaScore, detailType);
    }

    /// <summary>
    /// 共用的F分方法
    /// </summary>
    /// <param name="scoreData"></param>
    public void InitScoreCommon(List<long> scoreData, string detailType, bool isHuScore = false)
    {
        bool isMeWin = false;
        // Index i is a label slot in the panel's flyScoreList, so scoreData must not be longer
        // than that list. Zero entries leave their label unchanged. E.g. [20, -10, 0, -10] shows
        // '+20' in the PlayingGUI_3_ style on slot 0, '-10' in PlayingGUI_4_ on slots 1 and 3, and
        // nothing new on slot 2.
        for (int i = 0; i < scoreData.Count; i++)
        {
            if (scoreData[i] != 0)
            {
                string title = scoreData[i] > 0 ? "+" : "";
                string style = scoreData[i] > 0 ? "PlayingGUI_3_" : "PlayingGUI_4_";
                GetUIFlyScorePanel.flyScoreList[i].GetComponent<LGuiImageNum>().Style = style;
                GetUIFlyScorePanel.flyScoreList[i].GetComponent<LGuiImageNum>().Text = title + scoreData[i];
                // The label jumps 50 units right and tweens back to its original x over 0.2
                // seconds.
                Vector2 orgPos = GetUIFlyScorePanel.flyScoreList[i].transform.localPosition;
                GetUIFlyScorePanel.flyScoreList[i].transform.localPosition = new Vector2(orgPos.x + 50f, orgPos.y);
                GetUIFlyScorePanel.flyScoreList[i].transform.DOLocalMoveX(orgPos.x, 0.2f);
                if (i == 0)
                {
                    // Only slot 0 decides isMeWin, and only when its change is non-zero.
                    isMeWin = scoreData[i] > 0;
                }
            }
        }

        // After one second the labels are blanked through HideFlyScore, and a hu score that slot 0
        // won also raises HandleHuFlyScoreOver.
        timers.Add(Timer.Register(1f, () =>
        {
            SendNotification("HideFlyScore");
            if (isHuScore & isMeWin)
            {
                SendNotification("HandleHuFlyScoreOver");
            }
        }));

        timers.Add(Timer.Register(0.8f, () =>
        {
            // At 0.8 seconds, before the labels are hidden, each of HuaZhu, ChaDaJiao and TuiShui
            // completes its own transition and nulls its data in the proxy.
            if (detailType == "HuaZhu")
            {
                Singleton<TransMgr>.instance.TransCompleted("HuaZhuScore");
                gameTableProxy.GetGameTableData.huaZhuData = null;
            }
            else if (detailType == "ChaDaJiao")
            {
                Singleton<TransMgr>.instance.TransCompleted("ChaDaJiaoScore");
                gameTableProxy.GetGameTableData.chaDaJiaoData = null;
            }
            else if (detailType == "TuiShui")
            {
                Singleton<TransMgr>.instance.TransCompleted("TuiShuiScore");
                gameTableProxy.GetGameTableData.tuiShuiData = null;
            }
        }));
    }
}
