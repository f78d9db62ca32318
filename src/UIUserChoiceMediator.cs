/*
 * Drives the standard, non-2v2 exchange-tile choice panel, UIUserChoicePanel. The constructor
 * installs two callbacks on the panel. The confirm callback ends the exchange phase, hides the
 * panel, and sends SendTuoGuan when the table is in trustee mode. The show callback picks the
 * instruction text by game mode. A confirm click, a countdown reaching zero and
 * NotifyUserAleadyChoice each end the phase and hide the panel. The proxies these paths read are
 * fetched in OnRegister.
 */
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 游戏界面交换牌Mediator
/// </summary>
public class UIUserChoiceMediator : Mediator
{
    public static new string NAME = "UIUserChoiceMediator";
    private HuanSanZhangProxy huanSanZhangProxy;
    private GameTableProxy gameTableProxy;
    private RoomProxy roomProxy;
    public UIUserChoiceMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The panel is dereferenced here, so this mediator must be built with a UIUserChoicePanel.
        // Assigning with = replaces any earlier confirm callback.
        GetUIUserChoicePanel.OnConfirmBtnCall = delegate
        {
            SendNotification(EventConst.EndHSZ);
            SendNotification(EventConst.HideUserChoice);
            //自己是否设置了托管，然后选牌
            if (gameTableProxy.GetGameTableData.isTrustee)
            {
                SendNotification(EventConst.SendTuoGuan);
            }
        };

        GetUIUserChoicePanel.OnShowCall = delegate ()
        {
            // The two xueliuhongzhong modes ask for any three tiles and hide the second label.
            // Every other mode shows the second label with 同花色, while the first label keeps a run
            // of spaces in its text.
            if (roomProxy.GetData.gameTypeData.modeName == MJModeNameType.xueliuhongzhong || roomProxy.GetData.gameTypeData.modeName == MJModeNameType.xueliuhongzhong6)
            {
                GetUIUserChoicePanel.txChoice1.Text = "选择以下3张手牌";
                GetUIUserChoicePanel.txChoice2.gameObject.SetActive(false);

            }
            else
            {
                GetUIUserChoicePanel.txChoice2.gameObject.SetActive(true);
                GetUIUserChoicePanel.txChoice1.Text = "选择以下3张              手牌";
                GetUIUserChoicePanel.txChoice2.Text = "同花色";
            }
        };
    }

    protected UIUserChoicePanel GetUIUserChoicePanel
    {
        get { return (ViewComponent as UIUserChoicePanel); }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        huanSanZhangProxy = Facade.RetrieveProxy(HuanSanZhangProxy.NAME) as HuanSanZhangProxy;
        if (huanSanZhangProxy == null) throw new System.Exception("huanSanZhangProxy is null");

        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null) throw new System.Exception("gameTableProxy is null");

        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null) throw new System.Exception("roomProxy is null");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add(EventConst.ShowUserChoice);
        notificationList.Add(EventConst.HideUserChoice);
        notificationList.Add(EventConst.SyncChooseTime);
        notificationList.Add(EventConst.RefreshBtnChooiceStatus);
        notificationList.Add(EventConst.RoundResult);
        notificationList.Add(EventConst.NotifyUserAleadyChoice);
        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case EventConst.RoundResult:
                GetUIUserChoicePanel.OnReset();
                break;
            case EventConst.ShowUserChoice:
                // The hand guide points at the confirm button only when play_game_count is 3 or
                // less; for example, 3 gets the guide and 4 does not. The panel is shown in both
                // cases.
                if (gameTableProxy.GetSelfPlayerData.play_game_count <= 3)
                {
                    MonoSingleton<UIHandManager>.Instance.TweenHand2Target(
                    GetUIUserChoicePanel.btnChoice, UIHandType.GamePopUp, UIHandManager.HandPriority.Center, 804, default(Vector3), null);
                }
                GetUIUserChoicePanel.Show(true);
                break;
            case EventConst.HideUserChoice:
                // Clears any hand guide that ShowUserChoice started, then hides the panel.
                MonoSingleton<UIHandManager>.Instance.HandReset();
                GetUIUserChoicePanel.Show(false);
                break;
            case EventConst.SyncChooseTime:
                int timeLeft = (int)notification.Body;
                if (timeLeft < 0)
                {
                    return;
                }
                // At zero, while the exchange is not over, the phase is ended and the panel
                // hidden, and SetTime(0) still runs on the hidden panel. Negative values never
                // reach this point.
                if (timeLeft == 0 && !huanSanZhangProxy.GetData.IsHuanPaiOver)
                {
                    SendNotification(EventConst.EndHSZ);
                    SendNotification(EventConst.HideUserChoice);
                }
                GetUIUserChoicePanel.SetTime(timeLeft);
                break;
            case EventConst.RefreshBtnChooiceStatus:
                GetUIUserChoicePanel.ChangeBtnStatus((bool)notification.Body);
                break;
            case EventConst.NotifyUserAleadyChoice:
                // The body is not read here; the phase always ends and the panel always hides.
                SendNotification(EventConst.EndHSZ);
                SendNotification(EventConst.HideUserChoice);
                TransMgr.Instance.TransCompleted(EventConst.NotifyUserAleadyChoice);
                break;
        }
    }



}
