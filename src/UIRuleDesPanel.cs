/*
 * Shows a scrollable rule text popup from the "M_Tips_New" module. The text comes from the show
 * argument given at creation. OnShow turns EventStop on, runs OnShowCall and plays the pop-up
 * tween, and OnHide turns EventStop off. The close button only raises OnBtnCloseClickCallBack,
 * which the mediator uses to destroy the panel.
 */
using System;
using UnityEngine;
using LGui;
using Random = UnityEngine.Random;

/// <summary>
///规则描述面板
/// </summary>
public class UIRuleDesPanel : BaseUI
{

    public const string UIRuleDesPanelMediatorName = "UIRuleDesPanelMediatorName";
    public const string Name = "UIRuleDesPanel";

    public LGuiBase signMusic;
    public LGuiBase signSound;
    LGuiBase di_Tips_New;
    public LGuiText version;
    public Action OnBtnCloseClickCallBack;
    public Action OnShowCall;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        var root = LGuiGlobal.Mgr.CreateModule(Root, "M_Tips_New", 0, SortingLayerName);
        di_Tips_New = root.Get("di_Tips_New").SetTweenType(LGui.TweenType.PopUp);
        root.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, LGui.ClickType.Close, SoundName.clickInterface);
        LGuiText content = root.Get("VContent") as LGuiText;
        //因为LGui部件开启了被阻挡不能穿透点击，文字特殊处理
        root.Get("VViewport").SetRaycastTarget(true);
        // showArg must be a string or null; any other type makes this cast throw
        // InvalidCastException.
        content.Text = (string)createUIMsg.showArg;
    }

    public override void OnShow()
    {
        // The event stop is turned on before base.OnShow, and OnHide turns it off again.
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        OnShowCall?.Invoke();
        di_Tips_New.PlayTween();
    }

    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        base.OnHide();
    }

    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The panel does not close itself. Closing happens only through whatever is subscribed
        // here.
        OnBtnCloseClickCallBack?.Invoke();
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
        AddMediator(new UIRuleDesPanelMediator(UIRuleDesPanelMediatorName, this));
    }

    public override int TypeZ()
    {
        return 3000;
    }
}
