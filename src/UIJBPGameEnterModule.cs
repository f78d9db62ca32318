/*
 * Builds the jubaopen entry button as a child module of a parent LGui root and exposes the pieces
 * its mediator drives: the coin label, idle and full effects, visibility, a short-lived effect and
 * a counting animation. Clicks are forwarded through OnBtnClickCall, which the mediator assigns
 * and may later replace. The idle and full effects are cached and released in BeforeDispose.
 */
using System;using LGui;using UnityEngine;public class UIJBPGameEnterModule : ModuleUI {
	public const string UIJBPGameEnterMediatorName = "UIJBPGameEnterMediatorName";
	public const string Name = "UIJBPGameEnterModule";
    public LGuiRootMgr parentMgr;
    public LGuiRootMgr rootMgr;
    
    public System.Action OnBtnClickCall;
    public LGuiBase mIcon;
    public LGuiText mText;

	public bool isInGame = false;
	
	private GameObject idleAnimFx;
	private GameObject fullAnimFx;
	private Animation iconAnim;
	
	public override void OnCreate(object arg)
    {   
        // arg must be the parent LGuiRootMgr; the module is created under its btn_jubaopen node
        // and on its sorting layer, which every effect here reuses.
        parentMgr = arg as LGuiRootMgr;

        rootMgr = LGuiGlobal.Mgr.CreateModule(parentMgr.Get("btn_jubaopen"), "M_btn_jubaopen", 0,parentMgr.mSortingLayerName);
        
		myGameObj =rootMgr.gameObject ;
		
        mIcon = rootMgr.Get("icon_jubaopen");
        mIcon.AddOnClick(new FEventHandleLGui(OnBtnClick),null,BtnAnimType.None,ClickType.Open,SoundName.clickInterface);
        mText = rootMgr.Get("Tx_jubaopenshuzi") as LGuiText;
        mText.Text = "0";
        
        
        iconAnim = mIcon.gameObject.GetComponent<Animation>();
        rootMgr.Get("reddot").gameObject.SetActive(true);
    }

    private void OnBtnClick(LGuiBase ReceiveObj, object Arguments,object backArg)
    {
        // Does nothing until the mediator has assigned a handler.
        OnBtnClickCall?.Invoke();
    }

    public void PlayIdleAnim(){
        iconAnim.Play("Jubaopen_Idle");
        // Each effect is spawned once and afterwards only toggled, so after either Play call just
        // one of the two effects is active.
        if(idleAnimFx == null){
            idleAnimFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Main_Jubaopen_Idle",rootMgr.transform);
            Singleton<UIManager>.instance.SetFxOrder(idleAnimFx,801,parentMgr.mSortingLayerName);
        }
        idleAnimFx.SetActive(true);
        if(fullAnimFx != null){
            fullAnimFx.SetActive(false);
        }
    }
    public void PlayFullAnim(){
        iconAnim.Play("Jubaopen_Full");
        if(fullAnimFx == null){
            fullAnimFx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Main_Jubaopen_Full",rootMgr.transform);
            Singleton<UIManager>.instance.SetFxOrder(fullAnimFx,801,parentMgr.mSortingLayerName);
        }
        fullAnimFx.SetActive(true);
        if(idleAnimFx != null){
            idleAnimFx.SetActive(false);
        }
    }
    
    public void SetEnterBtnState(bool isActice){
        rootMgr.gameObject.SetActive(isActice);
    }

    public void ShowIncreaseAnim(){
        // A new effect is spawned on each call and despawned after one second, so rapid calls
        // overlap.
        GameObject fxObj = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flygold_B",rootMgr.transform);
        Singleton<UIManager>.instance.SetFxOrder(fxObj,801,parentMgr.mSortingLayerName);
        Timer.Register(1,() => {
            if(fxObj != null){
                Singleton<FXManager>.instance.DespawnFX(fxObj.transform);
            }
        });
    }
    
    public void TimeNumJump(long curNum,long nextNum,System.Action OnComplete = null){
        long curDesCoin = curNum;
        // The step is an integer division into 30 parts: 900 to 1200 steps by 10, while a gap
        // below 30 gives a step of 0, so the label holds the start value until the end.
        long cell = (nextNum - curNum)/30;
        mText.Text = GameUtility.GetMoneyTxt(curNum, 3);
        // The completion writes nextNum exactly, because the stepped value depends on how many
        // update ticks run in 0.5 seconds and can stop short of or pass the target.
        Timer.Register(0.5f, () => { if(mText!=null){
                mText.Text = GameUtility.GetMoneyTxt(nextNum, 3);   
            }
            OnComplete?.Invoke();
        }, (float sec) => {
            curDesCoin += cell; if(mText!=null){
                mText.Text = GameUtility.GetMoneyTxt(curDesCoin, 3);   
            }
        }, false,false);
    }
    protected override void InitPanel()
    {
        PlayIdleAnim();
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIJBPGameEnterMediator(UIJBPGameEnterMediatorName, this));
    }

    public override void BeforeDispose()
    {
        // Cached effects are returned to FXManager before base disposal and nulled, so a later
        // Play call would spawn fresh ones.
        if(idleAnimFx != null){
            Singleton<FXManager>.instance.DespawnFX(idleAnimFx.transform);
            idleAnimFx = null;
        }
        if(fullAnimFx != null){
            Singleton<FXManager>.instance.DespawnFX(fullAnimFx.transform);
            fullAnimFx = null;
        }
        base.BeforeDispose();
    }

}
