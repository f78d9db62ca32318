/*
 * Connects the la/pao choice panel to the game. It shows or hides the panel on notifications and
 * completes each matching transition. It also turns the panel's confirm and timeout events into a
 * sendLaPaoZuo notification. The table proxy fetched in OnRegister tells whether the local player
 * is at seat 0, which switches the panel between its zuo and la options.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections.Generic;
public class UILaPaoChoiceMediator : Mediator
{
    private GameTableProxy gameTableProxy;
    public static string NAME = "UITingInfoMediator";
    protected UILaPaoChoicePanel GetUIPanel => base.ViewComponent as UILaPaoChoicePanel;
    /// <summary>
    /// The panel events are wired here, but SendLaPaoZuoMessage reads gameTableProxy, which is only
    /// set in OnRegister, so the mediator must be registered before either event fires.
    /// </summary>
    public UILaPaoChoiceMediator(string mediatorName, object viewComponent = null)
        : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIPanel.confirmCallback += delegate
            {
                // Sending before Show(false) matters: hiding resets the panel's selections to the
                // config defaults.
                SendLaPaoZuoMessage();
                GetUIPanel.Show(isShow: false);
            };
            // On timeout the choice is sent but the panel is left shown.
            GetUIPanel.OnTimeOutback += delegate
            {
                SendLaPaoZuoMessage();
            };
        }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        if (gameTableProxy == null)
        {
            throw new Exception("gameTableProxy is null");
        }
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("ShowLaPaoPanel");
        list.Add("HideLaPaoPanel");
        return list.ToArray();
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowLaPaoPanel":
                {
                    ShowLaZuoPaoData data = notification.Body as ShowLaZuoPaoData;
                    GetUIPanel.Show(isShow: true);
                    GetUIPanel.SetLaPaoZuoInfo(data, gameTableProxy.GetGameTableData.selfSeatId == 0);
                    TransMgr.Instance.TransCompleted("ShowLaPaoPanel");
                    break;
                }
            case "HideLaPaoPanel":
                GetUIPanel.Show(isShow: false);
                TransMgr.Instance.TransCompleted("HideLaPaoPanel");
                break;
        }
    }
    /// <summary>
    /// Seat 0 sends its selection as zuoCount with laCount 0; any other seat sends it as laCount
    /// with zuoCount 0. Example: a player not at seat 0 who picks 2 and pao 1 sends la 2, zuo 0,
    /// pao 1.
    /// </summary>
    private void SendLaPaoZuoMessage()
    {
        bool flag = gameTableProxy.GetGameTableData.selfSeatId == 0;
        LaPaoZuoItemData laPaoZuoItemData = new LaPaoZuoItemData();
        if (flag)
        {
            laPaoZuoItemData.laCount = 0;
            laPaoZuoItemData.zuoCount = GetUIPanel.curSelectLaZuoIndex;
        }
        else
        {
            laPaoZuoItemData.laCount = GetUIPanel.curSelectLaZuoIndex;
            laPaoZuoItemData.zuoCount = 0;
        }
        laPaoZuoItemData.paoCount = GetUIPanel.curSelectPaoIndex;
        SendNotification("sendLaPaoZuo", laPaoZuoItemData);
    }
}
