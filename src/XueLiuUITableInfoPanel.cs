/*
 * Connects the XueLiu table's "btn_out" button to the public OnBtnOutClickCall action. The
 * mediator created in RegisterMediator subscribes to that action and holds all of the exit logic.
 */
using LGui;
using System;
using UnityEngine;

public class XueLiuUITableInfoPanel : ModuleUI
{
    public const string XueLiuUITableInfoMediatorName = "XueLiuUITableInfoMediatorName";
    LGuiRootMgr gameUIPanelMgr;
    LGuiBase btn_out;
    public Action OnBtnOutClickCall;
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        btn_out = gameUIPanelMgr.Get("btn_out");
        btn_out.AddOnClick(OnBtnOutClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }

    void OnBtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // With no subscriber the click does nothing, because the invocation is null-conditional.
        OnBtnOutClickCall?.Invoke();
    }

    public void OnOutYesPlayingClick()
    {
    }

    protected override void InitPanel()
    {

    }

    protected override void InitDataAndSetComponentState()
    {

    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new XueLiuUITableInfoMediator(XueLiuUITableInfoMediatorName, this));
    }
}
