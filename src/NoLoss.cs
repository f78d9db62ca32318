/*
 * Shows a purchase offer built from a NoLossTipsData, with the price and two coin amounts, and
 * routes its two buttons to callbacks. OnCreate switches the module's unrelated sections off,
 * caches the buttons and number labels, then calls OpenNoLoss with the creation argument. On
 * either button the mediator's handler destroys the panel, and then GameEndManager.ShowPanel runs,
 * so the end-of-game screen follows either choice. The mediator also handles two notifications:
 * show refills the live panel with new data, and hide destroys it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HotUpdateScripts.ConstDefine;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     免赔界面
/// </summary>
public class UINoLossPanel : TopPopUIBase
{
    public const string UINoLossMediatorName = "UINoLossMediatorName";

    public const string Name = "UINoLossPanel";

    public LGuiRootMgr mgr;

    public LGuiBase btnCancel;

    public LGuiBase btnYes;

    /// <summary>
    /// Holds the data from the last OpenNoLoss call; the yes path and HideNoLoss both set it to
    /// null.
    /// </summary>
    public ShowTipsData tempData;

    public LGuiImageNum preCoinNum;
    public LGuiImageNum extraCoinNum;

    /// <summary>
    ///     关闭界面后的娱乐结算界面
    /// </summary>
    public Action OnShowJieSuanEndUICall;

    public Action OnBtnYesClickCall;
    public Action OnBtnNoClickCall;
    public override void OnCreate(ShowUIArg showUIArg)
    {
        // The module also has teaching, double-reward and cost sections; they are switched off
        // here, and only the no-loss, reward, text and payout parts are shown.
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "M_Mianpei");
        mgr.Get("TeachMianPei").gameObject.SetActive(false);
        mgr.Get("Shuangbei").gameObject.SetActive(false);
        mgr.Get("Tx_xiaohao").gameObject.SetActive(false);
        mgr.Get("Mianpei").gameObject.SetActive(true);
        mgr.Get("Reward").gameObject.SetActive(true);
        btnCancel = mgr.Get("btn_Close");
        btnYes = mgr.Get("btn_Get");
        (mgr.Get("wenzi") as LGuiText).Text = "立刻返还本局所输全部金币";
        mgr.Get("wenzi").gameObject.SetActive(true);
        mgr.Get("quanbupeifu").gameObject.SetActive(true);
        preCoinNum = mgr.Get("Score_1") as LGuiImageNum;
        extraCoinNum = mgr.Get("Score_2") as LGuiImageNum;
        // The show argument is read with as, so an argument of another type reaches OpenNoLoss as
        // null.
        OpenNoLoss(showUIArg.showArg as NoLossTipsData);
    }

    /// <summary>
    /// The show notification can call this again on a live panel; each call replaces tempData and
    /// rewrites the price label and both coin counts before binding the buttons.
    /// </summary>
    public void OpenNoLoss(NoLossTipsData showTipsData)
    {
        tempData = showTipsData;
        (mgr.Get("Tx_Get") as LGuiText).Text = showTipsData.noLossGiftData.price + "元领取";
        preCoinNum.Text = showTipsData.noLossGiftData.buyCoin.ToString();
        extraCoinNum.Text = showTipsData.noLossGiftData.plusCoin.ToString();
        btnYes.AddOnClick(OnBtnYesClick, null, BtnAnimType.ColorBlack);
        btnCancel.AddOnClick(OnBtnNoClick, null, BtnAnimType.Scale);
    }

    /// <summary>
    /// Runs the data's yes callback at most once per OpenNoLoss call by clearing it after the call;
    /// then the panel actions run.
    /// </summary>
    private void OnBtnYesClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (tempData.yesCallBack != null)
        {
            tempData.yesCallBack();
            tempData.yesCallBack = null;
        }

        // Order matters here: the mediator's handler destroys the panel first, and the end-screen
        // action still runs afterwards because this object holds it in a field.
        OnBtnYesClickCall?.Invoke();
        OnShowJieSuanEndUICall?.Invoke();
        tempData = null;
    }

    /// <summary>
    /// Cancel leaves tempData and its noCallBack alone; only the two panel actions run.
    /// </summary>
    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnNoClickCall?.Invoke();
        OnShowJieSuanEndUICall?.Invoke();
    }

    /// <summary>
    /// Runs the data's no callback and drops the data; does nothing when no data is held.
    /// </summary>
    public void HideNoLoss()
    {
        if (tempData == null)
            return;
        if (tempData.noCallBack != null)
            tempData.noCallBack();
        tempData = null;
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // The mediator's constructor wires the button actions, so registering it here is what
        // makes the buttons close the panel.
        AddMediator(new UINoLossPanelMediator(UINoLossMediatorName, this));
    }
}

public class UINoLossPanelMediator : Mediator
{
    public static string UINoLossMediatorName = "UINoLossMediatorName";

    private GameTableProxy gameTableProxy;


    private RoleProxy roleProxy;
    private RoomProxy roomProxy;

    /// <summary>
    /// With no view component the constructor returns before wiring anything, and the panel's
    /// actions stay unset.
    /// </summary>
    public UINoLossPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent == null)
        {
            return;
        }

        GetUINoLossPanel.OnBtnYesClickCall += () => { UIManager.DestroyUI(UINoLossPanel.Name); };
        GetUINoLossPanel.OnBtnNoClickCall += () => { UIManager.DestroyUI(UINoLossPanel.Name); };
        // This is assigned with = rather than +=, so it replaces any end-screen action that was
        // set earlier.
        GetUINoLossPanel.OnShowJieSuanEndUICall = () => { GameEndManager.ShowPanel(); };
    }

    protected UINoLossPanel GetUINoLossPanel => ViewComponent as UINoLossPanel;

    public override void OnRegister()
    {
        base.OnRegister();
        // Both proxies are fetched when the mediator is registered, not in the constructor.
        roleProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoleProxy>();
        roomProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoomProxy>();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(ViewNotificationConstant.ShowNoLossPanel);
        list.Add(ViewNotificationConstant.HideNoLossPanel);
        return list.ToArray();
    }

    /// <summary>
    /// Show refills the panel from the body and returns; hide falls through to the destroy call;
    /// any other name returns with no effect.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        var name = notification.Name;
        if (name != ViewNotificationConstant.ShowNoLossPanel)
        {
            if (name != ViewNotificationConstant.HideNoLossPanel)
            {
                return;
            }
        }
        else
        {
            GetUINoLossPanel.OpenNoLoss(notification.Body as NoLossTipsData);
            return;
        }

        UIManager.DestroyUI(UINoLossPanel.Name);
    }
}
