/*
 * Shows the first-purchase gift popup from the Shouchong layout module, with a looping buy button
 * and a pop-up backing tween replayed on each Show. RefreshContent writes the two reward labels.
 * The buy click goes through OnBuyClickCall, which UIFirstChargeGiftPanelMediator assigns. Closing
 * destroys the panel and reports ClosePanelCall to PopupManager, while Hide and BeforeDispose both
 * report HidePanelCall.
 */
using System;
using DG.Tweening;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class UIFirstChargeGiftPanel : BaseUI
{
    public const string UIGiftMediatorName = "UIGiftMediatorName";

    public const string Name = "UIFirstChargeGiftPanel";

    #region OnCreate 创建面板时初始化
    private LGuiRootMgr giftMgr;
    private LGuiBase diShouchong;
    private LGuiBase btnClose;
    private LGuiBase btnBuy;
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        giftMgr = LGuiGlobal.Mgr.CreateModule(Root, "Shouchong", 0, SortingLayerName);
        diShouchong = giftMgr.Get("di_Shouchong").SetTweenType(TweenType.PopUp);
        btnBuy = giftMgr.Get("btn_get");
        btnBuy.AddOnClick(OnBtnBuy, null, BtnAnimType.ColorBlack, ClickType.Open);
        btnBuy.SetTweenType(TweenType.ScaleLoop);
        btnBuy.PlayTween();
        btnClose = giftMgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open);
    }
    #endregion

    /// <summary>
    /// Looks up the labels by node name on every call: the diamond text goes to Tx_1_2 and the coin
    /// text to Tx_2.
    /// </summary>
    public void RefreshContent(string diamond, string coin)
    {
        (giftMgr.Get("Tx_1_2") as LGuiText).Text = diamond;
        (giftMgr.Get("Tx_2") as LGuiText).Text = coin;
    }


    public Action OnShowCall;
    public Action OnBuyClickCall;

    /// <summary>
    /// OnShowCall runs last, after the tween and event blocking have started; the mediator uses it
    /// to record the pop and bind the buy action.
    /// </summary>
    public override void Show()
    {
        base.Show();
        diShouchong.PlayTween();
        EventStop.gameObject.SetActive(true);
        StopEvent();
        OnShowCall?.Invoke();
    }

    public override void BeforeDispose()
    {
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        base.BeforeDispose();
    }

    /// <summary>
    /// PopupManager is told only after the base hide has run.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
    }

    #region 事件函数 响应交互事件

    public void OnBtnBuy(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBuyClickCall?.Invoke();
    }

    public void ReFreshInfo(ShopItemConstData data)
    {
    }

    /// <summary>
    /// Unlike the close buttons on the other panels, this one is handled in the panel itself rather
    /// than through a mediator callback.
    /// </summary>
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        UIManager.DestroyUI(Name);
        MonoSingleton<PopupManager>.Instance.ClosePanelCall(Name);
    }
    #endregion
    public override int TypeZ()
    {
        return 9000;
    }
    #region 初始化面板和数据
    protected override void InitPanel()
    {
    }
    #endregion


    #region 初始化数据内容和状态
    protected override void InitDataAndSetComponentState()
    {
    }
    #endregion


    #region 组件注册
    protected override void RegisterComponent()
    {
    }
    #endregion

    #region ⑧收集处理中介界面状态控制
    protected override void RegisterMediator()
    {
        AddMediator(new UIFirstChargeGiftPanelMediator(UIGiftMediatorName, this));
    }
    #endregion
}
