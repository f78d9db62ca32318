/*
 * Builds the jubaopen entry button inside the parent's btn_jubaopen node. It has a number text
 * starting at "0", a click action, and a red dot registered with RedPointManager under this
 * module's Name. PlayIdleAnim and PlayFullAnim switch the icon's Animation clip and swap between
 * two particle effects, which are created on first use and then only toggled. BeforeDispose
 * returns the effects to the FX manager.
 */
using LGui;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

/// <summary>
/// 聚宝盆模块
/// </summary>
public class UIJubaopenEnterModule : ModuleUI
{
    public const string UIJubaopenEnterMediatorName = "UIJubaopenEnterMediatorName";
    public const string Name = "UIJubaopenEnterModule";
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
        parentMgr = arg as LGuiRootMgr;
        rootMgr = LGuiGlobal.Mgr.CreateModule(parentMgr.Get("btn_jubaopen"), UIName.M_btn_jubaopen, 0, parentMgr.mSortingLayerName);
        myGameObj = rootMgr.gameObject;
        mIcon = rootMgr.Get("icon_jubaopen");
        // The click is registered with BtnAnimType.None and ClickType.None, whereas the end-screen
        // version passes only the handler.
        mIcon.AddOnClick(OnBtnClick, null, BtnAnimType.None, ClickType.None);
        mText = rootMgr.Get("Tx_jubaopenshuzi") as LGuiText;
        mText.Text = "0";
        iconAnim = mIcon.gameObject.GetComponent<Animation>();
        var redNode = rootMgr.Get("reddot");
        redNode.gameObject.SetActive(true);
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointJuBaoPenSystem ", Name, redNode,RedPointType.redPoint);
    }

    void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnClickCall != null)
        {
            OnBtnClickCall();
        }
    }

    /// <summary>
    /// Unlike the end-screen module, this has no null checks. iconAnim, rootMgr and parentMgr must
    /// already be set by OnCreate, and the icon must carry an Animation component, or this throws.
    /// </summary>
    public void PlayIdleAnim()
    {
        iconAnim.Play("Jubaopen_Idle");

        if (idleAnimFx == null)
        {
            // Created once and reused, so later calls only reactivate it; it uses sort order 801
            // on the parent's sorting layer.
            idleAnimFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Main_Jubaopen_Idle", rootMgr.transform);
            Singleton<UIManager>.instance.SetFxOrder(idleAnimFx, 801, parentMgr.mSortingLayerName);
        }
        idleAnimFx.SetActive(true);

        if (fullAnimFx != null)
        {
            fullAnimFx.SetActive(false);
        }
    }

    public void PlayFullAnim()
    {
        iconAnim.Play("Jubaopen_Full");

        if (fullAnimFx == null)
        {
            fullAnimFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Main_Jubaopen_Full", rootMgr.transform);
            Singleton<UIManager>.instance.SetFxOrder(fullAnimFx, 801, parentMgr.mSortingLayerName);
        }
        fullAnimFx.SetActive(true);

        if (idleAnimFx != null)
        {
            idleAnimFx.SetActive(false);
        }
    }

    protected override void InitPanel()
    {
        PlayIdleAnim();
    }

    protected override void InitDataAndSetComponentState() { }

    protected override void RegisterComponent() { }

    protected override void RegisterMediator()
    {
        AddMediator(new UIJubaopenEnterMediator(UIJubaopenEnterMediatorName, this));
    }

    public override void BeforeDispose()
    {
        base.BeforeDispose();
        if (idleAnimFx != null)
        {
            // Clearing the fields makes a later Play call create fresh effects instead of touching
            // despawned ones.
            Singleton<FXManager>.instance.DespawnFX(idleAnimFx.transform);
            idleAnimFx = null;
        }
        if (fullAnimFx != null)
        {
            Singleton<FXManager>.instance.DespawnFX(fullAnimFx.transform);
            fullAnimFx = null;
        }
    }
}
