/*
 * The standard exchange-tile choice view. It binds the Playing_Choice object, its confirm button
 * and three labels from the parent root. It exposes OnShowCall and OnConfirmBtnCall for the
 * mediator to fill in. Show toggles the object and reports the show or hide event to TransMgr.
 * OnReset clears the hand guide, hides the panel and re-enables the button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using LGui;
using System;

public class UIUserChoicePanel : ModuleUI
{
    public const string UIUserChoiceMediatorName = "UIUserChoiceMediatorName";
    public LGuiText txChoice1;
    public LGuiText txChoice2;
    LGuiText txComfirm;

    public LGuiBase btnChoice;


    public Action OnShowCall;
    public Action OnConfirmBtnCall;
    public override void OnCreate(object arg)
    {
        LGuiRootMgr gameUIPanelMgr = arg as LGuiRootMgr;
        myGameObj = gameUIPanelMgr.Get("Playing_Choice").gameObject;
        btnChoice = gameUIPanelMgr.Get("btn_Choice");

        btnChoice.AddOnClick(OnBtnClick, null,BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        txChoice1 = gameUIPanelMgr.Get("Tx_Choice1") as LGuiText;
        txChoice2 = gameUIPanelMgr.Get("Tx_Choice2") as LGuiText;
        txComfirm = gameUIPanelMgr.Get("Tx_Confirm") as LGuiText;

        Show(false);
    }

    protected override void InitPanel()
    {

    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
        if (isShow)
        {
            // The show callback runs after activation and before completion is reported, so the
            // mode-specific labels are set by that time.
            OnShowCall?.Invoke();
            TransMgr.Instance.TransCompleted(EventConst.ShowUserChoice);
        }
        else
        {

            TransMgr.Instance.TransCompleted(EventConst.HideUserChoice);
        }
    }

    public void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {

        OnConfirmBtnCall?.Invoke();
    }

    public void SetTime(int startTime)
    {
        // Only the confirm label carries the countdown in this layout; there is no teammate text.
        txComfirm.Text = "确 定 (" + startTime + ")";
    }

    public void ChangeBtnStatus(bool isCanClick)
    {
        btnChoice.enabled = isCanClick;
        btnChoice.SetGray(!isCanClick);
        // Two fixed colors are used, one for clickable and one for disabled. The label's Outline
        // takes the color, and its TextGradient is on only while the button is clickable.
        Color color = isCanClick ? new Color(0.6784314f, 0.33333334f, 0.09411765f) : new Color(0.5803922f, 0.5803922f, 0.5803922f);
        txComfirm.GetComponent<Outline>().effectColor = color;
        txComfirm.GetComponent<TextGradient>().enabled = isCanClick;
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIUserChoiceMediator(UIUserChoiceMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        MonoSingleton<UIHandManager>.Instance.HandReset();
        Show(false);
        ChangeBtnStatus(true);
    }

}
