/*
 * Shows, hides and resets the trustee (auto-play) notice panel in response to table notifications.
 * On ShowTuoGuan it shows the UITuoGuanPanel. Before that, if the own seat's player has a
 * play_game_count of zero, it sends a BI report carrying the table's remainedCount. CannelTuoGuan
 * hides the panel and RoundResult resets it. The GameTableProxy is fetched in OnRegister, so these
 * notifications must only arrive after registration.
 */
using PureMVC.Patterns.Mediator;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 玩牌界面Mediator
/// </summary>
public class UITuoGuanMediator : Mediator
{
    public static new string NAME = "UITuoGuanMediator";

    private GameTableProxy gameTableProxy;

    public UITuoGuanMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {

    }

    /// <summary>
    /// The "as" cast yields null when the mediator was built without a UITuoGuanPanel as its view
    /// component.
    /// </summary>
    protected UITuoGuanPanel GetUITuoGuanPanel
    {
        get { return (ViewComponent as UITuoGuanPanel); }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        // Registration fails outright here, because the ShowTuoGuan case reads this proxy.
        if (gameTableProxy == null) throw new System.Exception("GameTableProxy is Null");
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add(EventConst.ShowTuoGuan);
        notificationList.Add(EventConst.CannelTuoGuan);
        notificationList.Add(EventConst.RoundResult);
        return notificationList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case EventConst.RoundResult:
                GetUITuoGuanPanel.OnReset();
                break;
            case EventConst.ShowTuoGuan:
                // The check only logs; the lookup below is skipped when the own seat is missing
                // from playerSeatDic.
                if (!gameTableProxy.playerSeatDic.ContainsKey(gameTableProxy.GetGameTableData.selfSeatId))
                {
                    Debug.LogError("not contian :" + gameTableProxy.GetGameTableData.selfSeatId);
                }

                // The BI report is sent only while the own player's play_game_count is 0. The
                // panel is shown whether or not the report is sent.
                if (gameTableProxy.playerSeatDic.ContainsKey(gameTableProxy.GetGameTableData.selfSeatId)
                    && gameTableProxy.playerSeatDic[gameTableProxy.GetGameTableData.selfSeatId].play_game_count == 0)
                {
                    //托管弹出 BI上报
                    MonoSingleton<TalnotiaSDK>.Instance.BIReport(19989.ToString(), new List<string>()
                    {
                        gameTableProxy.GetGameTableData.remainedCount.ToString(),
                    });
                }
                GetUITuoGuanPanel.Show(true);
                break;
            case EventConst.CannelTuoGuan:
                GetUITuoGuanPanel.Show(false);
                break;
        }
    }


}
