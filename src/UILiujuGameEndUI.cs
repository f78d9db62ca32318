/*
 * Shows the Liuju end-of-game panel: it builds the End_Liuju layout, attaches an effect to its
 * Liuju node, and forwards the back button to onBtnCloseClickCall. It also drives an optional
 * gift-bag button whose countdown text is rebuilt from OnGetLeftTimeSeconds on each Update and
 * which hides itself when that returns -1. The Liuju effect and the pending fly-gold timer created
 * here are released in BeforeDispose. The owner supplies behaviour through public delegates and
 * never reaches into the layout directly.
 */
using System;
using System.Text;
using DG.Tweening;
using LGui;
using PureMVC.Interfaces;
using UnityEngine;

public class UILiujuGameEndUI : BaseUI 
{
    public const string Name = "UILiujuGameEndUI";
    LGuiRootMgr mgr;

    private Transform effect;

    public Action onBtnCloseClickCall;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        StopEvent();
        // 关闭
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "End_Liuju", 0, SortingLayerName);
        // The back button only raises onBtnCloseClickCall; closing is left to whoever subscribes.
        mgr.Get("btn_back").AddOnClick(OnBtnCloseClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        PlayLiujuEffect();
    }

    public override int TypeZ()
    {
        return 8000;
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
        AddMediator(new UILiujuGameEndMediator("UILiujuGameEndMediator", this));
    }

    /// <summary>
    /// Despawns the effect kept by PlayLiujuEffect and cancels a pending ShowIncreaseAnim timer, so
    /// its callback cannot fire after disposal.
    /// </summary>
    public override void BeforeDispose()
    {
        base.BeforeDispose();
        if (effect != null)
        {
            Singleton<FXManager>.instance.DespawnFX(effect);
            effect = null;
        }

        if(mIncreateTimer != null)
        {
            mIncreateTimer.Cancel();
            mIncreateTimer = null;
        }

    }

    void OnBtnCloseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        this.onBtnCloseClickCall?.Invoke();
    }

 

    public virtual void RegisterChildModule()
    {
        ApplicationFacade.Instance.CreateUIModule("UIJubaopenEndMediatorName", mgr.gameObject, mgr, Name);
    }

    private Timer mIncreateTimer;
    /// <summary>
    /// Does nothing, and never invokes the callback, when the layout has no btn_jubaopen node. A
    /// second call cancels the earlier timer before registering a new one, so only the latest
    /// callback runs.
    /// </summary>
    public void ShowIncreaseAnim(Action callback)
    {
        LGuiBase btn_jubao = mgr.Get("btn_jubaopen");
        if (btn_jubao != null)
        {
            var fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flygold", btn_jubao.transform);
            Singleton<UIManager>.instance.SetFxOrder(fx, 801, SortingLayerName);
            if (mIncreateTimer != null)
            {
                mIncreateTimer.Cancel();
            }
            mIncreateTimer = Timer.Register(2.5f, () =>
            {
                // Clears the field first, so BeforeDispose does not cancel a timer that has
                // already fired.
                mIncreateTimer.Cancel();
                mIncreateTimer = null;
                Singleton<FXManager>.instance.DespawnFX(fx.transform);
                callback?.Invoke();
            });
        }
    }

    void PlayLiujuEffect()
    {
        Transform liujuBg = mgr.Get("Liuju").transform;
        // Kept in a field so BeforeDispose can return it to FXManager.
        effect = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/FX_UI_Liuju_02", null).transform;
        GameUtility.SetTransform(effect, liujuBg, liujuBg.transform.localPosition, Vector3.zero, Vector3.zero, 0);
        Singleton<UIManager>.instance.SetFxOrder(effect.gameObject, 802, this.SortingLayerName);
    }
    #region 限时礼包
    private void OnBtnLimitTimeBagClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnLimitTimeBagClickCall?.Invoke();
    }

    /// <summary>加载每个礼包的特效</summary>
    void LoadFx(string FxName, Transform parent, bool isPreLoad = false,int layer = 801,Vector3 localPosi = default(Vector3))
    {
        
        // Loads outside the pool and instantiates a fresh copy. When the load yields null, the
        // error is logged and nothing is placed.
        FXManager.LoadFXNotFromPool(FxName, (name, obj) =>
        {
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }
            GameObject fx = UnityEngine.Object.Instantiate(obj as GameObject);

                    // 把特效放到指定节点下
                    GameUtility.SetTransform(fx.transform, parent, localPosi, 1f, Vector3.zero, 0);
                    Singleton<UIManager>.instance.SetFxOrder(fx, layer, SortingLayerName);
         
        }); 

    }

    /// <summary>
    /// The first call with true builds the gift-bag module, guarded by the null check so it is
    /// built only once. A call with false only hides the button and leaves the module in place for
    /// later calls.
    /// </summary>
    public void UpdateLimitTimeGiftBagState(bool state)
    {
        if (state && rootLibaoMgr == null)
        {
            rootLibaoMgr = LGuiGlobal.Mgr.CreateModule(mgr.Get("btn_Libao"), "M_btn_Libao", 0, SortingLayerName);

            btn_Libao = mgr.Get("btn_Libao");
            btn_Libao.AddOnClick(OnBtnLimitTimeBagClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            // Created hidden; the check below then sets the visibility from state.
            btn_Libao.gameObject.SetActive(false);

            Tx_libaoshuzi = rootLibaoMgr.Get("Tx_libaoshuzi") as LGuiText;
            LoadFx("Avatar/Effects/Fx_UI_libao2", rootLibaoMgr.Get("libao2").transform, true);
            PlayFxLiBao();
        }
        if (btn_Libao != null)
        {
            btn_Libao.gameObject.SetActive(state);
        }
    }
    /// <summary>
    /// Reused on every Update and cleared before each rebuild. The leading "00:" is fixed, so
    /// minutes are never folded into hours.
    /// </summary>
    StringBuilder daojiShiStr = new StringBuilder("00:00:00");
    private LGuiRootMgr rootLibaoMgr;
    private LGuiBase btn_Libao;
    private LGuiText Tx_libaoshuzi;
    public Func<int> OnGetLeftTimeSeconds;
    public Action OnBtnLimitTimeBagClickCall;
    private void Update()
    {
        if (rootLibaoMgr != null)
        {
            if (rootLibaoMgr.gameObject.activeSelf)
            {
                if (Tx_libaoshuzi != null)
                {
                    daojiShiStr.Clear();
                    daojiShiStr.Append("00:");
                    if (this.OnGetLeftTimeSeconds != null)
                    {
                        // For example, 125 seconds gives min 2 and second 5, so the text is
                        // "00:02:05". 3725 seconds gives "00:62:05".
                        int lessSeconds = this.OnGetLeftTimeSeconds();
                        if (lessSeconds != -1)
                        {
                            int min = lessSeconds / 60;
                            if (min < 10)
                            {
                                daojiShiStr.Append(0);
                            }
                            daojiShiStr.Append(min);
                            daojiShiStr.Append(":");
                            int second = lessSeconds % 60;
                            if (second < 10)
                            {
                                daojiShiStr.Append(0);
                            }
                            daojiShiStr.Append(second);
                            Tx_libaoshuzi.Text = daojiShiStr.ToString();
                        }
                        else
                        {
                            // -1 ends the offer and hides the button, but the module stays active
                            // and this branch keeps being reached.
                            UpdateLimitTimeGiftBagState(false);
                        }
                    }
                }
            }
        }
    }
    private void PlayFxLiBao()
    {
        // Needs btn_Libao, so it must run after that field is assigned during the first build.
        GameObject fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flyto_btn_Libao", btn_Libao.transform);
        Singleton<UIManager>.instance.SetFxOrder(fx, 801, SortingLayerName);
    }
    #endregion 
}
