/*
 * Builds and drives the monthly gift bag popup. OnCreate loads the panel's layout module and wires
 * its buy and close buttons. InitUI then fills images and texts from a gift bag config. Show, hide
 * and buy events are raised through three Action fields, which the mediator created in
 * RegisterMediator subscribes to. Hiding and disposal both call the popup manager's HidePanelCall.
 */
using LGui;
using System;

public class UIMonthlyBag : BaseUI
{
    public const string Name = "UIMonthlyBag";

    LGuiRootMgr giftMgr;
    LGuiBase diShouchong;
    LGuiBase btnClose;
    LGuiBase btnBuy;

    public Action OnShowCall;
    public Action OnHideCall;
    public Action OnBuyClickCall;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // Every later Get call reads children of this module root, so OnCreate must run before
        // InitUI.
        giftMgr = LGuiGlobal.Mgr.CreateModule(Root, "Shenmilibao", 0, SortingLayerName);
        diShouchong = giftMgr.Get("Title").SetTweenType(TweenType.PopUp);
        diShouchong.PlayTween();
        btnBuy = giftMgr.Get("btn_get");
        btnBuy.AddOnClick(OnBtnBuy, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        btnBuy.SetTweenType(TweenType.ScaleLoop);
        btnBuy.PlayTween();
        btnClose = giftMgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }


    /// <summary>
    /// 数据赋值
    /// </summary>
    /// <param name="giftBagConfig"></param>
    public void InitUI(GiftBagConfig giftBagConfig)
    {
        // Only entries tagged "Shenmi_05" or "Shenmi_04" are used and any other tag is skipped; a
        // later entry with the same tag overwrites the earlier one's images and text.
        foreach (var item in giftBagConfig.giftBagConfigItems)
        {
            if (item.tagUrl == "Shenmi_05")
            {
                //钻石赋值
                (giftMgr.Get("Zuanshi") as LGuiImage).ImageName = item.picUrl;
                (giftMgr.Get("Tx_1_2") as LGuiText).Text = item.des;
                (giftMgr.Get("tx_mai") as LGuiImage).ImageName = item.tagUrl;
            }
            else if (item.tagUrl == "Shenmi_04")
            {
                //金币赋值
                (giftMgr.Get("Jinbi") as LGuiImage).ImageName  = item.picUrl;
                (giftMgr.Get("Tx_2_2") as LGuiText).Text = item.des;
                (giftMgr.Get("tx_song") as LGuiImage).ImageName = item.tagUrl;
            }
        }
        (giftMgr.Get("NumText") as LGuiImageNum).Text = giftBagConfig.BuyButton;
        //标题赋值
        (giftMgr.Get("Title") as LGuiImage).ImageName = giftBagConfig.titleUrl;


    }
    public override void BeforeDispose()
    {
        // HidePanelCall runs on dispose as well as on hide, so a panel destroyed without being
        // hidden still reports to the popup manager.
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        base.BeforeDispose();
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
        // OnHideCall runs after the popup manager has been told, so the mediator clears its
        // purchase flag last.
        OnHideCall?.Invoke();
    }
    public override void OnShow()
    {
        StopEvent();
        base.OnShow();
        OnShowCall?.Invoke();
    }

    public void OnBtnBuy(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBuyClickCall?.Invoke();
    }
    public void OnBtnClose(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Close hides the UI first and then calls ClosePanelCall, whereas OnHide calls
        // HidePanelCall.
        UIManager.HideUI(Name);
        MonoSingleton<PopupManager>.Instance.ClosePanelCall(Name);
    }

    public override int TypeZ()
    {
        return 9000;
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
        // The mediator attaches its handlers to the three Action fields in its constructor and
        // calls InitUI when it is registered.
        AddMediator(new UIMonthlyBagMediator(UIMonthlyBagMediator.NAME, this));
    }

}
