/*
 * Shows a gift pack popup from the "JiXiangRuYiLibao" module, with three looping buy buttons, a
 * close button and a help button. The panel contains no purchase logic. Show calls OnShowCall,
 * which the mediator uses to fetch the config and pass it to RefreshUI. Buy clicks go out through
 * OnBuyClickCall with the item bound to the button, and help clicks go out through
 * OnWenHaoCloseClickCall. Closing destroys the panel through UIManager rather than hiding it.
 */
using System;
using UnityEngine;
using LGui;
using Random = UnityEngine.Random;

/// <summary>
/// 纪祥如意礼包 
/// </summary>
public class UIRuYiPanel : BaseUI
{
    public const string UIRuYiPanelMediatorName = "UIRuYiPanelMediatorName";
    public const string Name = nameof(UIRuYiPanel);
    private LGuiRootMgr giftMgr;
    private LGuiBase di_JiXiangRuYiLibao;
    private LGuiBase btnClose;
    public Action OnShowCall;
    public Action<LitJson.JsonData> OnBuyClickCall;
    public Action OnWenHaoCloseClickCall;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        giftMgr = LGuiGlobal.Mgr.CreateModule(Root, "JiXiangRuYiLibao", 0, SortingLayerName);
        di_JiXiangRuYiLibao = giftMgr.Get("di_JiXiangRuYiLibao").SetTweenType(LGui.TweenType.PopUp);
        // btn1 to btn3 are the names RefreshUI later looks up as "btn" + (i + 1).
        var btn1 = giftMgr.Get("btn1");//缩放循环
        var btn2 = giftMgr.Get("btn2");
        var btn3 = giftMgr.Get("btn3");
        btn1.SetTweenType(TweenType.ScaleLoop);
        btn1.PlayTween();
        btn2.SetTweenType(TweenType.ScaleLoop);
        btn2.PlayTween();
        btn3.SetTweenType(TweenType.ScaleLoop);
        btn3.PlayTween();
        btnClose = giftMgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);
        giftMgr.Get("btn_wenhao").AddOnClick(OnWenHaoClose, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);
    }

    public override void Show()
    {
        base.Show();
        // The pop-up tween and event stop run before OnShowCall, so the buy bindings arrive only
        // after the panel is already visible.
        di_JiXiangRuYiLibao.PlayTween();
        EventStop.gameObject.SetActive(true);
        StopEvent();
        OnShowCall?.Invoke();
    }

    /// <summary>
    /// Binds config["items"][i] as the click argument of button "btn" + (i + 1). For example, item
    /// 0 goes to btn1 and item 2 to btn3.
    /// </summary>
    public void RefreshUI(LitJson.JsonData config)
    {
        for (int i = 0; i < config["items"].Count; i++)
        {
            var item = config["items"][i];
            giftMgr.Get("btn" + (i + 1)).AddOnClick(OnBtnBuy, item, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);
        }
    }

    /// <summary>
    /// 像档销毁前回调
    /// </summary>
    public override void BeforeDispose()
    {
        base.BeforeDispose();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnBtnBuy(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Casts the argument back to the JsonData item bound in RefreshUI.
        OnBuyClickCall?.Invoke((LitJson.JsonData)Arguments);
    }

    public void ReFreshInfo(ShopItemConstData data)
    {
    }

    public void OnWenHaoClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnWenHaoCloseClickCall?.Invoke();
    }
    
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Destroys the panel by Name, so reopening it goes through OnCreate again.
        UIManager.DestroyUI(Name, true);
    }

    public override int TypeZ()
    {
        return 7000;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    protected override void InitPanel()
    {
    }

    /// <summary>
    /// 初始化数据并设置组建状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// 注册组件
    /// </summary>
    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIRuYiPanelMediator(UIRuYiPanelMediatorName, this));
    }
}
