/*
 * Builds the Shiming pop-up with name and ID-number inputs, a yes mark and a no mark for each, and
 * a tip text. It exposes them as public fields so other code can read the inputs and set the
 * marks. The close and send buttons only raise OnBtnCloseClickCallBack and OnBtnConfirmCallback,
 * and this class does not check the inputs. UISurveyMediator is attached in RegisterMediator.
 * OnShow and OnHide raise the show and hide callbacks around the base calls.
 */
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using System;
using LGui;

public class UISurveyPanel : BaseUI
{
    public const string UISurveyMediatorName = "UISurveyMediatorName";

    public const string Name = "UISurveyPanel";

    public LGuiRootMgr rootMgr;

    private LGuiBase di_Shimin;

    public Action OnBtnCloseClickCallBack;

    public Action OnBtnConfirmCallback;

    public Action OnShowCall;

    public Action OnHideCall;

    public LGuiInput nameInput;//持有身份证真实姓名
    public LGuiInput shenfenzhengIdInput;//持有身份证号码

    public LGuiBase nameYesIcon;//姓名正确标识
    public LGuiBase nameNoIcon;//姓名错误标识
    public LGuiBase idYesIcon;//身份ID正确标识
    public LGuiBase idNoIcon;//身份ID错误标识

    public LGuiText Tx_wrong;//提示文案



    public override void OnCreate(ShowUIArg createUIMsg)
    {
        rootMgr = LGuiGlobal.Mgr.CreateModule(Root, "Shiming", 0, SortingLayerName);

        di_Shimin = rootMgr.Get("di_Shimin").SetTweenType(TweenType.PopUp);

        // Both buttons pass no argument. Their handlers only forward to the public callbacks,
        // which do nothing while they are null.
        rootMgr.Get("btn_Close")      .AddOnClick(this.OnBtnClose,null, BtnAnimType.ColorBlack, ClickType.Close, SoundName.clickInterface);
        rootMgr.Get("btn_Send")       .AddOnClick(this.OnBtnConfirm,null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        // An as cast leaves the field null if the named element has another type.
        nameInput           = rootMgr.Get("Name_input")        as LGuiInput;
        shenfenzhengIdInput = rootMgr.Get("ID_input")          as LGuiInput;

        nameYesIcon         = rootMgr.Get("NameYes");
        nameNoIcon          = rootMgr.Get("NameNo");
        idYesIcon           = rootMgr.Get("IDYes");
        idNoIcon            = rootMgr.Get("IDNo");

        Tx_wrong            = rootMgr.Get("Tx_wrong") as LGuiText;


    }

    public void InitSetting()
    {
    }

    public override void OnShow()
    {
        EventStop.gameObject.SetActive(true);
        StopEvent();

        base.OnShow();

        OnShowCall?.Invoke();

        di_Shimin.PlayTween();
    }

    public override void OnHide()
    {
        // The blocker is hidden before OnHideCall runs, and the base hide comes last.
        EventStop.gameObject.SetActive(false);

        OnHideCall?.Invoke();

        base.OnHide();
    }

    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseClickCallBack?.Invoke();
    }

    public void OnBtnConfirm(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnConfirmCallback?.Invoke();
    }

    public void OnBtnRule(LGuiBase ReceiveObj, object Arguments, object backArg)
    {

    }

    public override void OnReset()
    {
        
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
        AddMediator(new UISurveyMediator(UISurveyMediatorName, this));
    }

    public override int TypeZ()
    {
        return 9000;
    }
}
