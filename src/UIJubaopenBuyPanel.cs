/*
 * Builds a confirm/cancel popup from the Jubaopen_jiachengtisheng layout and keeps references to
 * its two buttons, the confirm label, two award card images with their counts, and a plus sign.
 * Button clicks are forwarded to the OnConfirmBtnCall and OnCancelBtnCall actions, which callers
 * assign; the panel holds no purchase logic of its own. OnCreate, InitPanel and OnReset all hide
 * the popup, so it appears only when Show(true) is called.
 */
using LGui;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 聚宝盆购买弹窗
/// </summary>
public class UIJubaopenBuyPanel : ModuleUI
{
    public const string UIJubaopenBuyMediatorName = "UIJubaopenBuyMediatorName";
    public LGuiRootMgr parentMgr;
    public LGuiRootMgr rootMgr;

    public LGuiBase confirmBtn;
    public LGuiBase cancelBtn;


    /// <summary>
    /// The button handlers invoke these only when they are non-null, so leaving them unset makes
    /// the buttons do nothing.
    /// </summary>
    public Action OnConfirmBtnCall;
    public Action OnCancelBtnCall;

    public LGuiImageNum confirmText;

    public LGuiImage awardItemImage1;
    public LGuiImageNum awardItemText1;
    public LGuiImage awardItemImage2;
    public LGuiImageNum awardItemText2;
    public LGuiBase plusObj;


    public override void OnCreate(object arg)
    {
        // The argument must be a BaseUI; any other type gives null here, and the next line then
        // throws.
        var param = arg as BaseUI;
        rootMgr = LGuiGlobal.Mgr.CreateModule(param.Root, UIName.Jubaopen_jiachengtisheng, 0, param.SortingLayerName);
        myGameObj = rootMgr.Get(UIName.Jubaopen_jiachengtisheng).gameObject;
        rootMgr.Get("BG").AddOnClick();
        confirmBtn = rootMgr.Get("btn_Yes_NotEnough");
        confirmBtn.AddOnClick(OnBtnConfirm, null, BtnAnimType.ColorYellow);
        cancelBtn = rootMgr.Get("btn_Cancel_NotEnough");
        cancelBtn.AddOnClick(OnBtnCancel, null, BtnAnimType.ColorYellow);
        confirmText = rootMgr.Get("Tx_yes_NotEnough") as LGuiImageNum;

        awardItemImage1 = rootMgr.Get("Card_01") as LGuiImage;
        awardItemImage2 = rootMgr.Get("Card_02") as LGuiImage;
        awardItemText1 = rootMgr.Get("card_01_num") as LGuiImageNum;
        awardItemText2 = rootMgr.Get("card_02_num") as LGuiImageNum;
        plusObj = rootMgr.Get("plus");
        Show(false);
    }

    void OnBtnConfirm(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnConfirmBtnCall != null)
        {
            OnConfirmBtnCall();
        }
    }

    void OnBtnCancel(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnCancelBtnCall != null)
        {
            OnCancelBtnCall();
        }
    }

    protected override void InitPanel()
    {
        Show(false);
    }

    protected override void InitDataAndSetComponentState() { }

    protected override void RegisterComponent() { }

    protected override void RegisterMediator()
    {
        AddMediator(new UIJubaopenBuyMediator(UIJubaopenBuyMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
    }

    public void Show(bool isShow)
    {
        // myGameObj is assigned in OnCreate, so calling Show before OnCreate would throw.
        myGameObj.gameObject.SetActive(isShow);
    }
}
