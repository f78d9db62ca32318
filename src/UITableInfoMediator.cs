/*
 * Connects the table info panel to game table notifications through a PureMVC mediator. The
 * constructor hooks the panel's callbacks only when a view component is passed. The start button
 * callback sends BI events and then sends the leave, end-game and quick-start notifications. The
 * ready callback sends the ready request and a countdown reset. OnRegister fetches the game table
 * proxy, which the callbacks and several notification cases read, so registration has to happen
 * before any of them fire. HandleNotification routes each listed notification to a panel method
 * and casts the body to the type that notification carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Hotfix;
using PureMVC.Patterns.Mediator;

public class UITableInfoMediator : Mediator
{
    public static string NAME = "UITableInfoMediator";
    /// <summary>
    /// Set when the hand-guide start button is shown. The HandClickEvent case reads it so the hand
    /// countdown timer is stopped at most once per showing.
    /// </summary>
    private bool isHandCheck = false;
    /// <summary>
    /// Assigned in OnRegister, where a missing proxy throws. Until then, the callbacks and
    /// notification cases that read it would hit a null reference.
    /// </summary>
    private GameTableProxy gameTableProxy;
    public class UITableNotification
    {
        /// <summary>
        /// Notification name local to this mediator. It is listed in ListNotificationInterests and
        /// routed to RefreshSuiPian.
        /// </summary>
        public const string RefreshTableShuiPian = "RefreshTableShuiPian";
    }
    public UITableInfoMediator(string mediatorName, object viewComponent = null)
       : base(mediatorName, viewComponent)
    {
        // With no view component, no callbacks are hooked, and GetUITableInfoPanel returns null.
        if (viewComponent != null)
        {
            GetUITableInfoPanel.OnStartBtnShowCall += () =>
            {
                // Shows the hand guide only if the self seat is in playerSeatDic and that player
                // has played 20 or fewer games. For example, a count of 20 shows it and 21 does
                // not.
                if (gameTableProxy.playerSeatDic.ContainsKey(gameTableProxy.GetGameTableData.selfSeatId) && gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count <= 20)
                {
                    GetUITableInfoPanel.BtnStartShowHand();
                    isHandCheck = true;
                }
            };

            GetUITableInfoPanel.BtnStartClickCall += () =>
            {
                //手把手
                if (gameTableProxy.GetSelfPlayerData != null)
                {
                    int playCount = gameTableProxy.GetSelfPlayerData.play_game_count;
                    // This check is stricter than the show check: it requires fewer than 20 games.
                    // The event carries the 1-based number of the game being started, so a count
                    // of 3 reports "4".
                    if (playCount < 20)
                    {
                        MonoSingleton<TalnotiaSDK>.Instance.BIReport(21021.ToString(), new List<string> { (playCount + 1).ToString(), "start" });
                    }
                }
                
                // Event 21017 is reported on every start click, whatever the count or self player
                // data.
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21017.ToString(), null);
                // Leaving and ending the current table are notified before the quick-start send,
                // so observers tear down the old table before a new one is requested.
                ApplicationFacade.Instance.SendNotification(Notifications.LeaveTable);
                ApplicationFacade.Instance.SendNotification(Notifications.EndTableGame);
                ApplicationFacade.Instance.SendNotification(Notifications.QuickStartCliSend);
            };

            GetUITableInfoPanel.BtnReadyClickCall += () =>
            {
                ApplicationFacade.Instance.SendNotification(Notifications.ReadyRequest);
                // The countdown reset follows the ready request on every ready click.
                ApplicationFacade.Instance.SendNotification(Notifications.ResetCountDown);
            };
        }
    }

    protected UITableInfoPanel GetUITableInfoPanel
    {
        get
        {
            // Returns null if the view component is not a UITableInfoPanel.
            return ViewComponent as UITableInfoPanel;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // A missing proxy throws here, so registration fails at once instead of failing later on
        // the first callback.
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new System.Exception(GameTableProxy.NAME + "is null,please check it!");
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> lst = new List<string>();
        lst.Add(Notifications.ShowJushu);
        lst.Add(Notifications.RefreshRemainCount);
        lst.Add(Notifications.RefreshArrow);
        lst.Add(Notifications.RefreshMJSelect);
        lst.Add(Notifications.DisableMJArrow);
        lst.Add(Notifications.DeleteOwnOneCard);
        lst.Add(Notifications.Send_hu);
        lst.Add(Notifications.FaiPaiFX);
        lst.Add(Notifications.EndGameAnimate);
        lst.Add(Notifications.DingQueComplete);
        lst.Add(Notifications.DeleteMJCount);
        lst.Add(Notifications.DisableUIArrow);
        lst.Add(Notifications.HuaZhuAnimate);
        lst.Add(Notifications.ChaDaJiaoAnimate);
        lst.Add(Notifications.TuiShuiAnimate);
        lst.Add(Notifications.EndTableGame);
        lst.Add(Notifications.YiPaoDuoXiang);
        lst.Add(Notifications.NextGame);
        lst.Add(Notifications.EndGameUICloseClick);
        lst.Add(Notifications.RefreshWIFI);
        lst.Add(Notifications.InitTableInfo);
        lst.Add(Notifications.ShowUIDuiWuFen);
        lst.Add(Notifications.HideUIDuiWuFen);
        lst.Add(Notifications.RefreshDuiWuFen);
        lst.Add(Notifications.RefreshTotalScore);
        lst.Add(Notifications.HandClickEvent);
        lst.Add(Notifications.BirdTextAnimate);
        lst.Add(UITableNotification.RefreshTableShuiPian);
        lst.Add(Notifications.ShowReadyBtn);
        lst.Add(Notifications.UserReady);

        // Only the names in this array are routed to HandleNotification.
        return lst.ToArray();
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case Notifications.ShowJushu:
                GetUITableInfoPanel.ShowJushu(notification.Body as string);
                break;
            case UITableNotification.RefreshTableShuiPian:
                GetUITableInfoPanel.RefreshSuiPian();
                break;
            case Notifications.HandClickEvent:
                // Stops the timer only if the hand guide was shown. The flag is then cleared, so
                // repeated clicks do nothing.
                if (isHandCheck)
                {
                    GetUITableInfoPanel.StopHandCountTimer();
                    isHandCheck = false;
                }
                break;
            case Notifications.InitTableInfo:
                // The body is cast with (int), so a non-int body throws InvalidCastException. The
                // same applies to the other (int) and (bool) casts below.
                GetUITableInfoPanel.InitInfo((int)notification.Body);
                break;
            case Notifications.RefreshWIFI:
                int level = (int)notification.Body;
                GetUITableInfoPanel.RefreshWIFI(level);
                break;
            case Notifications.NextGame:
                GetUITableInfoPanel.OnReset();
                break;
            case Notifications.EndGameUICloseClick:
                GetUITableInfoPanel.OnEndGameUIClick();
                break;
            case Notifications.ShowReadyBtn:
                GetUITableInfoPanel.ShowReadyBtn((bool)notification.Body);
                break;
            case Notifications.UserReady:
                int seatID = (int)notification.Body;
                // Hides the ready button only when the ready seat matches the self view position.
                // Ready events from other seats leave it visible.
                if (gameTableProxy.SelfViewPos == seatID)
                {
                    GetUITableInfoPanel.ShowReadyBtn(false);
                }
                break;
            case Notifications.DeleteMJCount:
                HuanSanZhangProxy huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
                if (huanSanZhangProxy != null)
                {
                    // If a HuanSanZhangProxy exists and its Color is 0 or more, the count is left
                    // unchanged. With no proxy, or a negative Color such as -1, DeleteCount runs
                    // with the body.
                    if (huanSanZhangProxy.GetData.Color >= 0)
                    {
                        break;
                    }
                    GetUITableInfoPanel.DeleteCount((int)notification.Body);
                }
                else
                {
                    GetUITableInfoPanel.DeleteCount((int)notification.Body);
                }
                break;
            case Notifications.FaiPaiFX:
                GetUITableInfoPanel.SpawnFaPaiFX(notification.Body as FaiPaiFXData);
                break;
            case Notifications.Send_hu:
                GetUITableInfoPanel.DisableArrows();
                break;
            case Notifications.RefreshRemainCount:
                // The reconnect flag from the table data is passed along, so the panel can treat
                // counts restored after a reconnect differently.
                GetUITableInfoPanel.RefreshRemainCount((int)notification.Body, gameTableProxy.GetGameTableData.isReconnect);
                break;
            case Notifications.RefreshMJSelect:
                GetUITableInfoPanel.RefreshMJSelect();
                break;
            case Notifications.RefreshArrow:
                GetUITableInfoPanel.RefreshArrow(notification.Body as List<TingAction>);
                break;
            case Notifications.DisableUIArrow:
                GetUITableInfoPanel.DisableArrows();
                break;
            case Notifications.EndGameAnimate:
                GetUITableInfoPanel.PlayEndGameAnimate();
                break;
            case Notifications.BirdTextAnimate:
                GetUITableInfoPanel.PlayBirdTextAnimate();
                break;
            case Notifications.DingQueComplete:
                // The body is cast with as, so a body of another type reaches the panel as null.
                // The same applies to the other as casts.
                GetUITableInfoPanel.PlayFxUIFigerAnimate(notification.Body as DingQueData, gameTableProxy.GetGameTableData.isReconnect);
                break;
            case Notifications.HuaZhuAnimate:
            // Three notifications share one handler, since each is played from a DetailChangeData
            // body.
            case Notifications.ChaDaJiaoAnimate:
            case Notifications.TuiShuiAnimate:
                GetUITableInfoPanel.PlayDetailChangeAnimate(notification.Body as DetailChangeData);
                break;
            case Notifications.YiPaoDuoXiang:
                GetUITableInfoPanel.PlayYiPaoDuoXiangAnimate(notification.Body as YiPaoDuoXiangData);
                break;
            case Notifications.ShowUIDuiWuFen:
                GetUITableInfoPanel.SetDuiWuFenState(true);
                // After updating the panel, this notification's transition is reported to TransMgr
                // as completed. The hide and refresh cases below do the same.
                TransMgr.Instance.TransCompleted(Notifications.ShowUIDuiWuFen);
                break;
            case Notifications.HideUIDuiWuFen:
                GetUITableInfoPanel.SetDuiWuFenState(false);
                TransMgr.Instance.TransCompleted(Notifications.HideUIDuiWuFen);
                break;
            case Notifications.RefreshDuiWuFen:
                GetUITableInfoPanel.RefreshDuiWuFen((int)notification.Body);
                TransMgr.Instance.TransCompleted(Notifications.RefreshDuiWuFen);
                break;
            case Notifications.RefreshTotalScore:
                // A body that is not TxScoreData becomes null and is still passed to
                // RefreshTotalUserScore.
                TxScoreData scoreData = notification.Body as TxScoreData;
                GetUITableInfoPanel.RefreshTotalUserScore(scoreData);
                break;     
        }
    }
}
