/*
 * Builds the jubaopen button module inside the parent's btn_jubaopen node and exposes its number
 * text and a click action for the mediator to set. PlayIdleAnim and PlayFullAnim switch both the
 * icon's Animation clip and a pair of particle effects; each effect is created on first use and
 * afterwards only toggled active or inactive. TimeNumJump animates the number between two values
 * over half a second. BeforeDispose returns any created effects to the FX manager and resets the
 * guide hand.
 */
using LGui;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

/// <summary>
/// 聚宝盆模块
/// </summary>
public class UIJubaopenEndModule : ModuleUI
{
    public const string UIJubaopenEndMediatorName = "UIJubaopenEndMediatorName";
    public const string Name = "UIJubaopenEndModule";
    public LGuiRootMgr parentMgr;
    public LGuiRootMgr rootMgr;
    public Action OnBtnClickCall;
    public LGuiBase mIcon;
    public LGuiText mText;
    GameObject idleAnimFx;
    GameObject fullAnimFx;
    public bool isInGame;
    Animation iconAnim;

    public override void OnCreate(object arg)
    {
        // The argument must be the parent LGuiRootMgr; the module is created under its
        // btn_jubaopen child and uses the same sorting layer.
        parentMgr = arg as LGuiRootMgr;
        rootMgr = LGuiGlobal.Mgr.CreateModule(parentMgr.Get("btn_jubaopen"), UIName.M_btn_jubaopen, 0, parentMgr.mSortingLayerName);
        myGameObj = rootMgr.gameObject;
        mIcon = rootMgr.Get("icon_jubaopen");
        mIcon.AddOnClick(OnBtnClick);
        mText = rootMgr.Get("Tx_jubaopenshuzi") as LGuiText;
        mText.Text = "0";
        iconAnim = mIcon.gameObject.GetComponent<Animation>();
        rootMgr.Get("reddot").gameObject.SetActive(true);
    }

    public LGuiText getNumText()
    {
        return mText;
    }

    public void ShowIncreaseAnim()
    {
    }

    void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnClickCall != null)
        {
            OnBtnClickCall();
        }
    }

    public void PlayIdleAnim()
    {
        if (iconAnim != null)
        {
            iconAnim.Play("Jubaopen_Idle");
        }

        // The effect is created once and kept, and later calls only reactivate it; the rootMgr
        // check lets this run before OnCreate without throwing. Order 801 on the parent's sorting
        // layer matches the order the teaching guide's hover data uses.
        if (idleAnimFx == null && rootMgr != null)
        {
            idleAnimFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Main_Jubaopen_Idle", rootMgr.transform);
            Singleton<UIManager>.instance.SetFxOrder(idleAnimFx, 801, parentMgr.mSortingLayerName);
        }
        if (idleAnimFx != null)
        {
            idleAnimFx.SetActive(true);
        }
        if (fullAnimFx != null)
        {
            fullAnimFx.SetActive(false);
        }
    }

    public void PlayFullAnim()
    {
        if (iconAnim != null)
        {
            iconAnim.Play("Jubaopen_Full");
        }

        if (fullAnimFx == null && rootMgr != null)
        {
            fullAnimFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Main_Jubaopen_Full", rootMgr.transform);
            Singleton<UIManager>.instance.SetFxOrder(fullAnimFx, 801, parentMgr.mSortingLayerName);
        }
        if (fullAnimFx != null)
        {
            fullAnimFx.SetActive(true);
        }
        if (idleAnimFx != null)
        {
            idleAnimFx.SetActive(false);
        }
    }

    /// <summary>
    /// The step is an integer division by 30, so going from 1000 to 1300 adds 10 on each update. A
    /// gap under 30 gives a step of 0, and the text stays at curNum until completion. The
    /// completion callback writes nextNum exactly, so rounding cannot leave a wrong final value,
    /// and then invokes OnComplete.
    /// </summary>
    public void TimeNumJump(long curNum, long nextNum, Action OnComplete = null)
    {
        long cur = curNum;
        var cell = (nextNum - curNum) / 30;

        mText.Text = GameUtility.GetMoneyTxt(curNum);
        AddTimer(Timer.Register(0.5f, () =>
        {
            if (mText != null)
            {
                mText.Text = GameUtility.GetMoneyTxt(nextNum);
            }
            OnComplete?.Invoke();
        }, (sec) =>
        {
            cur += cell;
            if (mText != null)
            {
                mText.Text = GameUtility.GetMoneyTxt(cur);
            }
        }));
    }

    protected override void InitPanel()
    {
        PlayIdleAnim();
    }

    protected override void InitDataAndSetComponentState() { }

    protected override void RegisterComponent() { }

    protected override void RegisterMediator()
    {
        AddMediator(new UIJubaopenEndMediator(UIJubaopenEndMediatorName, this));
    }

    public override void BeforeDispose()
    {
        base.BeforeDispose();
        if (idleAnimFx != null)
        {
            // Effects are returned to the FX manager and the fields are cleared, so a later Play
            // call would create new ones.
            Singleton<FXManager>.instance.DespawnFX(idleAnimFx.transform);
            idleAnimFx = null;
        }
        if (fullAnimFx != null)
        {
            Singleton<FXManager>.instance.DespawnFX(fullAnimFx.transform);
            fullAnimFx = null;
        }
        UIHandManager.Instance.HandReset();
    }
}
