/*
 * Drives the jubaopen entry button outside the end screen: it renders saved-coin data from
 * JuBaoPenProxy and opens the jubaopen panel on click. OnRegister fetches the room and jubaopen
 * proxies, throws if either is missing, and then renders the current data. RefreshJuBaoPen
 * notifications re-render from their body.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using UnityEngine;
using UnityEngine.UI;
using Facade = PureMVC.Patterns.Facade;

/// <summary>
/// 聚宝盆通知处理
/// </summary>
public class UIJubaopenEnterMediator : Mediator
{
    public static string UIJubaopenEnterMediatorName = "UIJubaopenEnterMediatorName";

    private RoomProxy roomProxy;
    private JuBaoPenProxy jubaopenProxy;

    private Color normalColor = Color.white;
    private Color normalOutLineColor = new Color(0.53f, 0.27f, 0.1f);
    private Color limitColor = new Color(1.0f, 0.345f, 0.345f);
    private Color limitOutLineColor = Color.white;

    public UIJubaopenEnterMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Attached with +=, so this runs alongside any other click actions on the module. The
            // BI report is sent only when the current scene is the hall.
            GetUIPanel.OnBtnClickCall += () =>
            {
                SendNotification(NotificationName.ShowJuBaoPenPanelBefore);
                var param = new JuBaoPenStartEndParam();
                ApplicationFacade.Instance.CreateUIHandle(UIName.UIJubaopenPanel, param, UIManager.UIOpenAction.DestorySameLayer);
                if (SceneMgr.Instance.CurrentSceneName == SceneName.Hall)
                {
                    TalnotiaSDK.Instance.BIReport(23301.ToString());
                }
            };
        }
    }

    protected UIJubaopenEnterModule GetUIPanel
    {
        get { return ViewComponent as UIJubaopenEnterModule; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
            throw new Exception(RoomProxy.NAME + "is null.");
        jubaopenProxy = Facade.RetrieveProxy(JuBaoPenProxy.NAME) as JuBaoPenProxy;
        if (jubaopenProxy == null)
            throw new Exception(JuBaoPenProxy.NAME + "is null.");

        bool isInGame = SceneMgr.Instance.CurrentSceneName == SceneName.Game;
        GetUIPanel.isInGame = isInGame;

        // Renders at once from the proxy's current data; if Data is null, the text keeps the "0"
        // set in OnCreate.
        var data = jubaopenProxy.Data as JuBaoPenData;
        RefreshUI(data);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var notifyList = new System.Collections.Generic.List<string>
            {
                NotificationName.RefreshJuBaoPen,
                NotificationName.ShowEnterBtnIncreaseAnim
            };
        return notifyList.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotificationName.RefreshJuBaoPenBySelf:
                {
                    var data = jubaopenProxy.Data as JuBaoPenData;
                    RefreshUI(data);
                }
                break;
            case NotificationName.RefreshJuBaoPen:
                {
                    var data = notification.Body as JuBaoPenData;
                    RefreshUI(data);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unlike the end-screen button, a taken reward here shows the full animation, with
    /// todayReceiveCoin in normal colors. Otherwise the idle animation always plays and only the
    /// text colors mark the limit. Limit colors apply when todaySaveCoin is positive and at or
    /// above basinPeak, such as 5000 of 5000; 4999 of 5000, or 0, gets normal colors.
    /// </summary>
    void RefreshUI(JuBaoPenData data)
    {
        if (data == null)
        {
            return;
        }
        if (data.isgetReward)
        {
            GetUIPanel.PlayFullAnim();

            // The text object must carry an Outline component, or these lines throw.
            GetUIPanel.mText.Color = normalColor;
            GetUIPanel.mText.transform.GetComponent<Outline>().effectColor = normalOutLineColor;
            GetUIPanel.mText.Text = GameUtility.GetMoneyTxt(data.todayReceiveCoin);
        }
        else
        {
            GetUIPanel.PlayIdleAnim();
            if (data.todaySaveCoin > 0 && data.todaySaveCoin >= data.basinPeak)
            {
                GetUIPanel.mText.Color = limitColor;
                GetUIPanel.mText.transform.GetComponent<Outline>().effectColor = limitOutLineColor;
            }
            else
            {
                GetUIPanel.mText.Color = normalColor;
                GetUIPanel.mText.transform.GetComponent<Outline>().effectColor = normalOutLineColor;
            }
            GetUIPanel.mText.Text = GameUtility.GetMoneyTxt(data.todaySaveCoin);
        }
    }

}
