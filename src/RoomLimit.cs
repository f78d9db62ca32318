/*
 * Shows a confirm dialog with a tip text and go and cancel buttons, built from a ShowTipsData.
 * OnCreate caches the buttons and the tip label, sets both button labels and calls Show. Show
 * stores the data's callbacks and binds the buttons. Each button runs its data callback and then
 * the panel action, through which the mediator destroys the panel. A ShowRoomLimit notification
 * calls Show again with new data on the live panel.
 */
using System;
using System.Collections.Generic;
using RenveZo.Scripts.Runtime;
using HotUpdateScripts.ConstDefine;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomLimitPanel : TopPopUIBase
{
    public const string UIRoomLimitMediatorName = "UIRoomLimitMediatorName";

    public const string Name = "UIRoomLimitPanel";

    public LGuiRootMgr parent;

    public LGuiBase btnCancel;

    public LGuiBase btnYes;

    public LGuiText txTips;

    public Action OnYesBtnClickCall;

    public Action OnNoBtnClickCall;

    /// <summary>
    /// Show copies these from the data so the click handlers can run them later.
    /// </summary>
    private System.Action YesCallBack;
    private System.Action NoCallBack;

    public override void OnCreate(ShowUIArg arg)
    {
        parent = LGuiGlobal.Mgr.CreateModule(Root, "M_Tips_RoomLimit");
        btnCancel = parent.Get("btn_Cancel_Playing");
        btnYes = parent.Get("btn_Yes_Playing");
        txTips = parent.Get("Tx_Tips") as LGuiText;
        // These labels are read through GetComponent on the node rather than by a cast.
        parent.Get("Tx_yes_Playing").GetComponent<LGuiImageNum>().Text = "立即前往";
        parent.Get("Tx_Cancel_Playing").GetComponent<LGuiImageNum>().Text = "取消";
        Show(arg.showArg as ShowTipsData);
    }

    /// <summary>
    /// Calling Show again replaces the text and both callbacks.
    /// </summary>
    public void Show(ShowTipsData showTipsData)
    {
        txTips.Text = showTipsData.text;
        YesCallBack = showTipsData.yesCallBack;
        NoCallBack = showTipsData.noCallBack;
        btnYes.AddOnClick(OnBtnYesClick, null, BtnAnimType.ColorBlack);
        btnCancel.AddOnClick(OnBtnNoClick, null, BtnAnimType.ColorBlack);
    }

    /// <summary>
    /// YesCallBack is cleared after it runs, so a repeat click runs only the panel action.
    /// </summary>
    private void OnBtnYesClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (YesCallBack != null)
        {
            YesCallBack();
            YesCallBack = null;
        }

        if (OnYesBtnClickCall != null)
        {
            OnYesBtnClickCall();
        }
    }

    /// <summary>
    /// Unlike the yes path, NoCallBack is kept after it runs.
    /// </summary>
    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (NoCallBack != null)
        {
            NoCallBack();
        }

        if (OnNoBtnClickCall != null)
        {
            OnNoBtnClickCall();
        }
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
        AddMediator(new UIRoomLimitPanelMediator(UIRoomLimitMediatorName, this));
    }
}

public class UIRoomLimitPanelMediator : Mediator
{
    public static string UIRoomLimitMediatorName = "UIRoomLimitMediatorName";

    public UIRoomLimitPanelMediator(string mediatorName, object viewComponent = null) : base(
        mediatorName, viewComponent)
    {
        // Without a view component no actions are wired, so the buttons do not destroy the panel.
        if (viewComponent == null)
        {
            return;
        }

        GetUIRoomLimitPanel.OnYesBtnClickCall += () => { UIManager.DestroyUI(UIRoomLimitPanel.Name); };
        GetUIRoomLimitPanel.OnNoBtnClickCall += () => { UIManager.DestroyUI(UIRoomLimitPanel.Name); };
    }

    protected UIRoomLimitPanel GetUIRoomLimitPanel => ViewComponent as UIRoomLimitPanel;

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add(ViewNotificationConstant.ShowRoomLimit);
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        var name = notification.Name;
        if (name == ViewNotificationConstant.ShowRoomLimit)
        {
            // The body is read with as, so a body of another type reaches Show as null.
            GetUIRoomLimitPanel.Show(notification.Body as ShowTipsData);
        }
    }
}
