/*
 * Builds and drives the option buttons for chi, peng, gang, hu, ting and guo on the playing UI.
 * OnCreate looks up each button, binds it to OnBtnClick with its option type string as the click
 * argument, and attaches effects. ShowOption then stores one option's data and reveals its button.
 * A click is forwarded as a string through OnBtnClickCall to the mediator created in
 * RegisterMediator, which reads the stored mjVlue, mjChiData or sendTileGangDatas to build its
 * message. InitOptionActive and OnReset return the panel to a hidden, empty state.
 */
using DG.Tweening;
using System.Collections.Generic;
using PureMVC.Patterns.Mediator;
using System;
using UnityEngine.UI;
using LGui;
using UnityEngine;
using PureMVC.Interfaces;

public class UIOptionPanel : ModuleUI
{
    //const
    public const string UIOptionMediatorName = "UIOptionMediatorName";
    //mono
    public LGuiRootMgr gameUIPanelMgr;

    public LGuiBase btnChi;
    public LGuiBase btnTtiplet;
    public LGuiBase btnQuadruplet;
    public LGuiBase btnMiss;
    public LGuiBase btnHu;
    public LGuiBase btnTing;
    public GameObject guoHuEffect;

    /// <summary>
    /// Filled by ShowOption for gang; the mediator sends its only entry, or opens a chooser when
    /// there are several.
    /// </summary>
    public List<SendTileGangData> sendTileGangDatas = new List<SendTileGangData>();
    /// <summary>
    /// Shared by peng, hu and guohu, so whichever was shown last sets it; the mediator sends its
    /// first element.
    /// </summary>
    public List<int> mjVlue;
    public OptionChiData mjChiData;

    /// <summary>
    /// Receives the option type string of a clicked button; the mediator subscribes to it.
    /// </summary>
    public Action<string> OnBtnClickCall;
    public Action<object> OnShowBtnCall;

    public override void OnCreate(object arg)
    {
        // Expects the root manager as arg; the panel root and all buttons are found by name within
        // it.
        gameUIPanelMgr = arg as LGuiRootMgr;
        myGameObj = gameUIPanelMgr.Get("Playing_Spell").gameObject;
        
        btnTtiplet = gameUIPanelMgr.Get("btn_Triplet").SetTweenType(TweenType.BombIn);
        btnQuadruplet = gameUIPanelMgr.Get("btn_Quadruplet").SetTweenType(TweenType.BombIn);
        btnHu = gameUIPanelMgr.Get("btn_guohu").SetTweenType(TweenType.BombIn);
        btnMiss = gameUIPanelMgr.Get("btn_Miss").SetTweenType(TweenType.BombIn);
        btnTing = gameUIPanelMgr.Get("btn_Ting").SetTweenType(TweenType.BombIn);
        btnChi = gameUIPanelMgr.Get("btn_Chi").SetTweenType(TweenType.BombIn);

        // Each button passes its option type string as the click argument, and OnBtnClick casts it
        // back to string.
        btnTtiplet.AddOnClick(OnBtnClick, "peng", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnQuadruplet.AddOnClick(OnBtnClick, "gang", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnMiss.AddOnClick(OnBtnClick, "guo", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnHu.AddOnClick(OnBtnClick, "hu", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnTing.AddOnClick(OnBtnClick, "ting", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnChi.AddOnClick(OnBtnClick, "chi", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        btnChi.GetComponent<LGuiImage>().ImageName = "PlayingGUI_19";
        btnTtiplet.GetComponent<LGuiImage>().ImageName = "PlayingGUI_18";
        btnQuadruplet.GetComponent<LGuiImage>().ImageName = "PlayingGUI_33";
        btnHu.GetComponent<LGuiImage>().ImageName = "PlayingGUI_25";
        btnTing.GetComponent<LGuiImage>().ImageName = "PlayingGUI_53";

        //特效
        GameObject buttonGold = Resources.Load("Avatar/Effects/Fx_UI_Button_Gold") as GameObject;
        // The same loaded prefab is instantiated under both the peng and gang buttons. Each effect
        // gets sort order 801 on the panel's sorting layer and is centred on its button.
        GameObject tripletFX = UnityEngine.GameObject.Instantiate(buttonGold, Vector3.zero, Quaternion.identity, btnTtiplet.transform) as GameObject;
        Singleton<UIManager>.instance.SetFxOrder(tripletFX, 801, gameUIPanelMgr.mSortingLayerName);
        tripletFX.transform.localPosition = Vector3.zero;
       
        GameObject quadrupletFX = UnityEngine.GameObject.Instantiate(buttonGold, Vector3.zero, Quaternion.identity, btnQuadruplet.transform) as GameObject;
        Singleton<UIManager>.instance.SetFxOrder(quadrupletFX, 801, gameUIPanelMgr.mSortingLayerName);
        quadrupletFX.transform.localPosition = Vector3.zero;

        GameObject hu = Resources.Load("Avatar/Effects/Fx_UI_Button_Hu") as GameObject;
        GameObject huFX = UnityEngine.GameObject.Instantiate(hu, Vector3.zero, Quaternion.identity, btnHu.transform) as GameObject;
        Singleton<UIManager>.instance.SetFxOrder(huFX, 801, gameUIPanelMgr.mSortingLayerName);
        huFX.transform.localPosition = Vector3.zero;

        GameObject ting = Resources.Load("Avatar/Effects/Fx_UI_Button_Ting") as GameObject;
        GameObject tingFX = UnityEngine.GameObject.Instantiate(ting, Vector3.zero, Quaternion.identity, btnTing.transform) as GameObject;
        Singleton<UIManager>.instance.SetFxOrder(tingFX, 801, gameUIPanelMgr.mSortingLayerName);
        tingFX.transform.localPosition = Vector3.zero;

        GameObject guoHu = Resources.Load("Avatar/Effects/Fx_UI_Button_Guohu") as GameObject;
        // Unlike the other effects, this one is kept in a field because ShowOption toggles it; it
        // starts hidden.
        guoHuEffect = UnityEngine.GameObject.Instantiate(guoHu, Vector3.zero, Quaternion.identity, btnMiss.transform) as GameObject;
        Singleton<UIManager>.instance.SetFxOrder(guoHuEffect, 801, gameUIPanelMgr.mSortingLayerName);
        guoHuEffect.transform.localPosition = Vector3.zero;
        guoHuEffect.SetActive(false);

        // The panel starts with every button inactive and is itself hidden.
        InitOptionActive();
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
        // Does nothing until OnCreate has set myGameObj.
        if (myGameObj != null)
        {
            myGameObj.SetActive(isShow);
        }
    }

    public void ShowOption(OptionData optionData, bool isWin, bool isGuoHuMax)
    {
        bool canPass = optionData.canPass;
        // The guohu glow is cleared on every show and turned back on only by the guohu case.
        guoHuEffect.SetActive(false);
        Show(true);
        // Buttons activated by earlier calls are not hidden here, so several ShowOption calls in a
        // row build up a combined set until InitOptionActive runs.
        switch (optionData.optionType)
        {
            case "chi":
                mjChiData = optionData.mjOptionChiValue;
                btnChi.gameObject.SetActive(true);
                btnChi.PlayTween();

                btnMiss.GetComponent<LGuiImage>().ImageName = "PlayingGUI_47";
                break;
            case "gang":
                sendTileGangDatas = optionData.sendTileGangData;
                btnQuadruplet.gameObject.SetActive(true);
                btnQuadruplet.PlayTween();

                btnMiss.GetComponent<LGuiImage>().ImageName = "PlayingGUI_47";
                break;
            case "peng":
                mjVlue = optionData.mjValue;
                btnTtiplet.gameObject.SetActive(true);
                btnTtiplet.PlayTween();

                btnMiss.GetComponent<LGuiImage>().ImageName = "PlayingGUI_47";
                break;
            case "hu":
                mjVlue = optionData.mjValue;
                btnHu.gameObject.SetActive(true);
                btnHu.PlayTween();

                btnMiss.GetComponent<LGuiImage>().ImageName = "PlayingGUI_47";
                // A caller-supplied callback takes the place of the default handler; otherwise the
                // button is bound back to OnBtnClick with hu.
                if (optionData.btnHuClickCall != null)
                {
                    btnHu.AddOnClick(optionData.btnHuClickCall, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                }
                else
                {
                    btnHu.AddOnClick(OnBtnClick, "hu", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                }
                break;
            case "ting":
                Debug.Log("OptionType.ting show operate ting");
                btnMiss.GetComponent<LGuiImage>().ImageName = "PlayingGUI_47";

                btnTing.gameObject.SetActive(true);
                btnTing.PlayTween();
                break;
            // Clears every button and leaves only the pass button with its own image. A click on
            // it reaches the mediator as guo, which cancels ting.
            case "cancelTing":
                InitOptionActive();

                btnMiss.GetComponent<LGuiImage>().ImageName = "PlayingGUI_39";
                btnMiss.gameObject.SetActive(true);
                break;
            case "guohu":
                mjVlue = optionData.mjValue;
                btnHu.gameObject.SetActive(true);
                btnHu.PlayTween();
                if (optionData.btnHuClickCall != null)
                {
                    btnHu.AddOnClick(optionData.btnHuClickCall, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                }
                else
                {
                    btnHu.AddOnClick(OnBtnClick, "hu", BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                }
                // The glow and the alternate pass image appear only while the pass limit has not
                // been reached.
                if (!isGuoHuMax)
                {
                    guoHuEffect.SetActive(true);
                    btnMiss.GetComponent<LGuiImage>().ImageName = "PlayingGUI_48";
                }
                break;
        }
        // Acknowledged before the auto-hide check, so the transaction completes on both paths.
        Singleton<TransMgr>.instance.TransCompleted("ShowOption");
        // When the option is hu, the gang button is inactive and the seat has already won, the
        // panel hides itself and the client tips after 0.9 seconds. In that case the pass button
        // is never shown.
        if (optionData.optionType == "hu" && !btnQuadruplet.Activity && isWin)
        {
            AddTimer(Timer.Register(0.9f, () =>
            {
                Show(false);
                ApplicationFacade.Instance.SendNotification("HideClientTips");
            }));

            return;
        }
        // Pass appears only when the data allows it; for cancelTing it was already activated
        // above.
        if (canPass)
        {
            btnMiss.gameObject.SetActive(true);
            btnMiss.PlayTween();
        }
    }

    /// <summary>
    /// Expects a child named Spell under the panel root, and hides the pass button plus every child
    /// of Spell.
    /// </summary>
    public void InitOptionActive()
    {
        btnMiss.gameObject.SetActive(false);
        Transform spell = myGameObj.transform.Find("Spell");
        for (int i = 0; i < spell.childCount; i++)
        {
            spell.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the option type string bound in OnCreate or ShowOption.
        string btnType = (string)Arguments;
        if (OnBtnClickCall != null)
        {
            OnBtnClickCall(btnType);
        }

    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // The mediator subscribes to OnBtnClickCall in its constructor, which is what turns clicks
        // into notifications.
        AddMediator(new UIOptionMediator(UIOptionMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        if (mjVlue != null)
        {
            // mjVlue refers to the list taken from the last OptionData, so Clear empties that same
            // list.
            mjVlue.Clear();
        }
        sendTileGangDatas.Clear();

        // Then hides every button and the panel, as OnCreate does.
        InitOptionActive();
        Show(false);
    }
}
