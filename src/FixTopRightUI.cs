/*
 * Builds and drives the fixed top-right HUD: coin, diamond and coupon counters, VIP and settings
 * buttons, and an optional limited-time gift bag button. OnCreate loads the TopRight_Icons module
 * into mgr, which every other method reads. It then attaches clicks that forward to public Action
 * fields set by the mediator, and hides the main buttons when opened with OpenUIType.other. The
 * gift bag module is built on the first UpdateLimitTimeGiftBagState(true), and Update then
 * refreshes its countdown each frame from OnGetLeftTimeSeconds. Chip increases are animated
 * through IncreaseFxPlayManager after a short timer.
 */
using System;
using System.Text;
using UnityEngine;
using LGui;

public class FixTopRightUI : BaseUI
{
    public const string Name = "FixTopRightUI";
    public LGuiText Tx_jinbi;
    public LGuiText Tx_zuanshi;
    /// <summary>
    /// Returns the seconds left on the gift bag; -1 tells Update to hide the button.
    /// </summary>
    public Func<int> OnGetLeftTimeSeconds;
    LGuiBase Jinbi;
    LGuiBase Zuanshi;
    LGuiBase icon_jinbi;
    LGuiBase icon_zuanshi;
    LGuiBase jiangquan;
    LGuiText Tx_jiangquan;
    LGuiBase Btn_jiangquan;

    LGuiBase btn_setting;

    LGuiRootMgr rootLibaoMgr;
    LGuiBase btn_Libao;
    LGuiText Tx_libaoshuzi;

    public System.Action OnBtnLimitTimeBagClickCall;

    public Action btnVIPClickCall;

    public Action OnBtnSettingClickCall;
    public Action OnBtnJinBiClickCall;
    public Action OnBtnZuanShiClickCall;
    public Action OnBtnJiangQuanClickCall;

    public enum OpenUIType
    {
        main,
        other,
    };
    LGuiRootMgr mgr;
    /// <summary>
    /// mgr must be created before any Get call. Effects load asynchronously, so icons can show
    /// briefly without them.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "TopRight_Icons", 0, SortingLayerName);
        icon_jinbi = mgr.Get("icon_jinbi");
        LoadFx("Avatar/Effects/Fx_UI_Main_icon_jinbi", icon_jinbi.transform, true);
        icon_zuanshi = mgr.Get("icon_zuanshi");
        LoadFx("Avatar/Effects/Fx_UI_Main_icon_zuanshi", icon_zuanshi.transform, true);
        Tx_jinbi = (mgr.Get("Tx_jinbi") as LGuiText);
        Tx_jinbi.Text = "0";
        Tx_zuanshi = (mgr.Get("Tx_zuanshi") as LGuiText);
        Tx_zuanshi.Text = "0";
        jiangquan = mgr.Get("Assets_jiangjuan");
        Tx_jiangquan = (mgr.Get("Tx_jiangjuan") as LGuiText);
        Btn_jiangquan = mgr.Get("btn_jiangjuan");
        // The coupon group starts hidden; its text is still set by InitMoneyTxt and UpdateCoupon.
        jiangquan.gameObject.SetActive(false);

        mgr.Get("vip_clickArea").AddOnClick(OnBtnVIPClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointVIPSystem", Name, mgr.Get("btn_VIP"), RedPointType.redPoint);

        btn_setting = mgr.Get("btn_setting");
        btn_setting.AddOnClick(OnBtnSetting, null, BtnAnimType.ColorYellow, ClickType.Open, SoundName.clickInterface);
        InitShopUI();
        RegisterChildPanel();
        // A null showArg leaves the main buttons visible; any other value must be an OpenUIType or
        // the cast throws.
        if (createUIMsg.showArg != null && (OpenUIType)createUIMsg.showArg == OpenUIType.other)
        {
            HideMainBtn();
        }
    }

    public override void BeforeDispose()
    {
        // The increase-effect manager is disabled before base disposal, so running coin animations
        // stop along with the panel.
        MonoSingleton<IncreaseFxPlayManager>.Instance.Disable();
        base.BeforeDispose();
    }

    public override UIControlType GetUIControlType()
    {
        return UIControlType.Fix;
    }
    /// <summary>
    /// One buffer is reused every frame; GameUtility.CountDown rewrites it by ref instead of
    /// building a new string.
    /// </summary>
    StringBuilder daojiShiStr = new StringBuilder("00:00:00");
    void Update()
    {
        // Runs only once the gift module exists and its object is active. A -1 from the callback
        // hides btn_Libao but keeps the module.
        if (rootLibaoMgr != null && rootLibaoMgr.gameObject.activeSelf)
        {
            if (Tx_libaoshuzi != null && OnGetLeftTimeSeconds != null)
            {
                int second = OnGetLeftTimeSeconds();
                if (second != -1)
                {
                    GameUtility.CountDown(ref daojiShiStr, second);
                    Tx_libaoshuzi.Text = daojiShiStr.ToString();
                }
                else
                {
                    UpdateLimitTimeGiftBagState(false);
                }
            }
        }
    }

    void LoadFx(string FxName, Transform parent, bool isPreLoad = false, int layer = 801, Vector3 localPosi = default(Vector3))
    {
        // Loads the effect outside the pool. A null result is logged and skipped. Otherwise the
        // effect is instantiated under parent with zero rotation, unit scale and localPosi (zero
        // by default), then given sorting order layer (801 by default).
        FXManager.LoadFXNotFromPool(FxName, (name, obj) =>
        {
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }
            GameObject fx = GameObject.Instantiate(obj as GameObject);
            fx.transform.SetParent(parent);
            fx.transform.localEulerAngles = new Vector3(0, 0, 0);
            fx.transform.localPosition = localPosi;
            fx.transform.localScale = new Vector3(1, 1, 1f);
            Singleton<UIManager>.instance.SetFxOrder(fx, layer, SortingLayerName);
        });
    }
    public override int TypeZ()
    {
        return 11000;
    }

    public void ShowMainBtn()
    {
        // Shows the VIP and jubaopen buttons again and re-registers the VIP red point. btn_Libao
        // is left to UpdateLimitTimeGiftBagState.
        mgr.Get("btn_VIP").gameObject.SetActive(true);
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointVIPSystem", Name, mgr.Get("btn_VIP"), RedPointType.redPoint);
        mgr.Get("btn_jubaopen").gameObject.SetActive(true);
    }
    public void HideMainBtn()
    {
        mgr.Get("btn_Libao").gameObject.SetActive(false);
        mgr.Get("btn_VIP").gameObject.SetActive(false);
        mgr.Get("btn_jubaopen").gameObject.SetActive(false);
    }
    #region 通用商城按钮……钻石，金币
    void InitShopUI()
    {
        mgr.Get("btn_zuanshi").AddOnClick(OnZuanShiClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        mgr.Get("btn_jinbi").AddOnClick(OnJinBiClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        mgr.Get("Zuanshi").AddOnClick(OnZuanShiClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        mgr.Get("Jinbi").AddOnClick(OnJinBiClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }




    public void UpdateLimitTimeGiftBagState(bool state)
    {
        // The first call with true builds the gift module under btn_Libao, hides the button,
        // attaches its click, finds the countdown text and loads its effect. Any call then sets
        // the button to state. A false before any true does nothing, because btn_Libao is still
        // null.
        if (state && rootLibaoMgr == null)
        {
            rootLibaoMgr = LGuiGlobal.Mgr.CreateModule(mgr.Get("btn_Libao"), "M_btn_Libao", 0, SortingLayerName);
            btn_Libao = mgr.Get("btn_Libao");
            btn_Libao.gameObject.SetActive(false);
            btn_Libao.AddOnClick(OnBtnLimitTimeBagClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            Tx_libaoshuzi = rootLibaoMgr.Get("Tx_libaoshuzi") as LGuiText;
            LoadFx("Avatar/Effects/Fx_UI_libao2", rootLibaoMgr.Get("libao2").transform, true);
        }
        if (btn_Libao != null)
        {
            btn_Libao.gameObject.SetActive(state);
        }
    }

    void RegisterChildPanel()
    {
        ApplicationFacade.Instance.CreateUIModule("UIJubaopenEnterMediatorName", mgr.gameObject, mgr, Name);
        RegisterVIPModule();
    }

    void RegisterVIPModule()
    {
        // The VIP module is shifted 5.7 units down, and its effect gets sorting order 802, one
        // above the LoadFx default.
        LGuiRootMgr mgrzhong = LGuiGlobal.Mgr.CreateModule(mgr.Get("vip_clickArea"), "M_btn_VIP", 0, mgr.mSortingLayerName);
        mgrzhong.transform.localPosition += new Vector3(0, -5.7f, 0);
        GameObject tempobj = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Vip", mgrzhong.Get("icon_vip").transform);
        Singleton<UIManager>.instance.SetFxOrder(tempobj, 802, SortingLayerName);

        var btn_libao = mgrzhong.Get("libao2");
    }
    #endregion
    public void InitMoneyTxt(string chipTxt, string diamondTxt, string jiangjuanTxt)
    {
        Tx_jinbi.Text = chipTxt;
        Tx_zuanshi.Text = diamondTxt;
        Tx_jiangquan.Text = jiangjuanTxt;
    }

    public void UpdateChip(long deltaChip, long finalChip, bool isIncrease)
    {
        // Animates only when increasing and the UI manager returns a non-null entry for this
        // panel's name. Otherwise finalChip is formatted and shown at once.
        if (isIncrease && UIManager.GetInAcitveUIList(Name) != null)
        {
            // The 0.1-second timer is added through AddTimer. The mgr check inside skips the
            // effect if mgr has been cleared by then.
            AddTimer(Timer.Register(0.1f, () =>
            {
                if (mgr != null)
                {
                    //播放飞金币特效 开始跑数字特效
                    MonoSingleton<IncreaseFxPlayManager>.Instance.PlayIncreaseJinbiFx(this, icon_jinbi.transform, Tx_jinbi.transform, mgr);
                    // Counts the text up over 1.5 seconds by passing SetChipTx as the updater;
                    // instanceID ties the run to this text object.
                    MonoSingleton<IncreaseFxPlayManager>.Instance.NumIncrease(new IncreaseFxPlayManager.IncreaseData()
                    {
                        time = 1.5f,
                        deltaChip = deltaChip,
                        finalChip = finalChip,
                        UpdateCoinTxt = SetChipTx,
                        instanceID = Tx_jinbi.GetInstanceID(),
                    });
                }
            }));
        }
        else
        {
            SetChipTx(GameUtility.GetMoneyTxt(finalChip));
        }
    }
    public void UpdateDiamond(string diamondTxt, bool isIncrease)
    {
        // The diamond text changes at once; isIncrease only adds the icon effect.
        Tx_zuanshi.Text = diamondTxt;
        if (isIncrease)
        {
            MonoSingleton<IncreaseFxPlayManager>.Instance.PlayIncreaseZuanshiFx(icon_zuanshi.transform);
        }
    }
    public void SetChipTx(string chipTxt)
    {
        // Null or empty text is ignored so the label keeps its last value.
        if (!string.IsNullOrEmpty(chipTxt))
            Tx_jinbi.Text = chipTxt;
    }

    public void SetDiamodTx(string chipTxt)
    {
        if (!string.IsNullOrEmpty(chipTxt))
            Tx_zuanshi.Text = chipTxt;
    }

    public void UpdateCoupon(string couponTxt)
    {
        Tx_jiangquan.Text = couponTxt;
    }


    private void OnBtnLimitTimeBagClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        if (OnBtnLimitTimeBagClickCall != null)
        {
            OnBtnLimitTimeBagClickCall();
        }
    }

    private void OnBtnSetting(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        if (OnBtnSettingClickCall != null)
        {
            OnBtnSettingClickCall();
        }
    }
    private void OnZuanShiClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        if (OnBtnZuanShiClickCall != null)
        {
            OnBtnZuanShiClickCall();
        }
    }
    private void OnJinBiClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        if (OnBtnJinBiClickCall != null)
        {
            OnBtnJinBiClickCall();
        }
    }
    private void OnJiangQuanClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        if (OnBtnJiangQuanClickCall != null)
        {
            OnBtnJiangQuanClickCall();
        }
    }
    private void OnBtnVIPClick(LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        if (btnVIPClickCall != null)
        {
            btnVIPClickCall();
        }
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
        // Creates the FixTopRightUIMediator with this panel as its view component.
        AddMediator(new FixTopRightUIMediator(FixTopRightUIMediator.NAME, this));
    }

}
