/*
 * Builds the settings popup from the "setting" module, with music and sound toggles, a version
 * line and a bound-mobile line, and turns each button press into a call on one of its public
 * Action fields. The panel holds the two toggle flags itself. RefreshStatus mirrors those flags
 * onto the on/off images and slides each knob between two fixed x positions. The mediator attached
 * in RegisterMediator fills the Action fields and restores the saved flags, so handlers and stored
 * settings only take effect after that registration. Showing raises OnShowCall, which the mediator
 * uses to redraw the toggles before the pop-up tween plays.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class UISettingPanel : BaseUI
{
    /// <summary>
    /// Current music toggle state. It starts on, is overwritten from PlayerPrefs by the mediator's
    /// OnRegister, and is flipped on each press.
    /// </summary>
    public bool isOpenMusic = true;
    public bool isOpenSound = true;

    /// <summary>
    /// Same string as UISettingPanelMediator.UISettingMediatorName, which is the value
    /// RegisterMediator actually passes.
    /// </summary>
    public const string UISettingMediatorName = "UISettingMediatorName";
    public const string Name = "UISettingPanel";
    /// <summary>
    /// Root of the module created in OnCreate; every widget below is looked up through it by node
    /// name.
    /// </summary>
    public LGui.LGuiRootMgr settingMgr;

    #region 组件
    public LGui.LGuiBase musicOn;
    public LGui.LGuiBase musicOff;
    public LGui.LGuiBase soundOn;
    public LGui.LGuiBase soundOff;
    public LGui.LGuiBase signMusic;
    public LGui.LGuiBase signSound;

    /// <summary>
    /// Background node, given the PopUp tween type in OnCreate and played on every show.
    /// </summary>
    LGui.LGuiBase di_Setting;

    public LGui.LGuiText version;
    public LGui.LGuiText mobileObj; //手机号文本
    public LGui.LGuiText mobileNumText; //手机号

    #endregion 组件
    #region 事件 

    /// <summary>
    /// Callbacks the panel raises but never implements itself. Each is null-checked, so an unwired
    /// one turns its button into a no-op.
    /// </summary>
    public Action OnBtnRuleCall;
    public Action OnBtnFeedbackCall;
    public Action OnBtnCloseClickCallBack;
    public Action OnShowCall;
    public Action OnHideCall;
    /// <summary>
    /// These receive the state after the flip, so true means the channel is now on.
    /// </summary>
    public Action<bool> OnBtnMusicClickCall;
    public Action<bool> OnBtnSoundClickCall;
    public Action OnBtnPrivacyClickCall;
    public Action OnBtnUserAgreementClickCall;
    public Action OnBtnUserLogoutClickCall;

    #endregion

    #region 初始化部分 
    #region 组件初始化，按钮事件绑定

    /// <summary>
    /// Looks up each widget by a fixed node name in the new module and binds every button. The
    /// privacy, agreement and logout buttons go through inline lambdas that only forward to their
    /// Action fields.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        settingMgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "setting", 0, this.SortingLayerName);
        musicOn = settingMgr.Get("musicOn");
        musicOff = settingMgr.Get("musicOff");
        soundOn = settingMgr.Get("soundOn");
        soundOff = settingMgr.Get("soundOff");
        signMusic = settingMgr.Get("btn_music");
        signSound = settingMgr.Get("btn_sound");

        di_Setting = settingMgr.Get("di_Setting").SetTweenType(LGui.TweenType.PopUp);


        //关闭按钮
        settingMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, LGui.ClickType.Close, SoundName.clickInterface);
        //音乐开关
        settingMgr.Get("Setting_01").AddOnClick(OnBtnMusic, null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
        //音效开关
        settingMgr.Get("Setting_02").AddOnClick(OnBtnSound, null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
        //隐私协议  
        settingMgr.Get("btn_Privacy").AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            OnBtnPrivacyClickCall?.Invoke();
        }, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);
        //用户协议   
        settingMgr.Get("btn_xieyi").AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            OnBtnUserAgreementClickCall?.Invoke();
        }, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);
        //账号注销    
        settingMgr.Get("btn_zhuxiao").AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            OnBtnUserLogoutClickCall?.Invoke();
        }, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        //游戏规则  
        settingMgr.Get("btn_guize").AddOnClick(OnBtnRule, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);
        //意见反馈
        settingMgr.Get("btn_fankui").AddOnClick(OnBtnFeedback, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        // The as cast yields null when the node is not a text; the version line is then left
        // unset.
        version = settingMgr.Get("version") as LGui.LGuiText;
        if (version != null)
        {
            // Passes the label, the application version, a comma and the client id to
            // StringUtils.GetPathString, which builds the displayed version line.
            version.Text = StringUtils.GetPathString(new string[] { "Ver:", Application.version, ",", GameConnectDef.intClientId.ToString() });
        }

        mobileObj = settingMgr.Get("mobile") as LGui.LGuiText;
        mobileNumText = settingMgr.Get("mobile_num") as LGui.LGuiText;


    }


    /// <summary>
    /// Called by the mediator from OnShowCall; it only redraws from the current flags.
    /// </summary>
    public void InitSetting()
    {
        RefreshStatus();
    }
    /// <summary>
    /// A pure view update that reads the flags and changes no state, and it needs OnCreate's cached
    /// widgets. Example: isOpenMusic false hides musicOn, shows musicOff and moves the music knob
    /// to x 71; true puts the knob at x -30.
    /// </summary>
    public void RefreshStatus()
    {
        musicOn.gameObject.SetActive(isOpenMusic);
        musicOff.gameObject.SetActive(!isOpenMusic);
        soundOn.gameObject.SetActive(isOpenSound);
        soundOff.gameObject.SetActive(!isOpenSound);

        signMusic.transform.localPosition = isOpenMusic ? new Vector2(-30, 0) : new Vector2(71, 0);
        signSound.transform.localPosition = isOpenSound ? new Vector2(-30, 0) : new Vector2(71, 0);
    }
    /// <summary>
    /// EventStop is enabled and StopEvent called before base.OnShow. OnShowCall then lets the
    /// mediator refresh the toggles and the mobile line before the pop-up tween starts.
    /// </summary>
    public override void OnShow()
    {
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        OnShowCall?.Invoke();

        di_Setting.PlayTween();
    }

    /// <summary>
    /// Disables EventStop and raises OnHideCall before the base hide runs.
    /// </summary>
    public override void OnHide()
    {
        EventStop.gameObject.SetActive(false);
        OnHideCall?.Invoke();
        base.OnHide();
    }
    #endregion

    #endregion

    #region 按钮响应 

    public void OnBtnClose(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnCloseClickCallBack?.Invoke();
    }

    /// <summary>
    /// Flips the flag, applies mute or unmute on the sound manager, redraws, then passes the new
    /// state out. The mediator's listener saves that state and applies the same mute state again.
    /// </summary>
    public void OnBtnMusic(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        isOpenMusic = !isOpenMusic;

        if (isOpenMusic)
        {
            MonoSingleton<SoundManager>.Instance.UnMuteMusic();
        }
        else
        {
            MonoSingleton<SoundManager>.Instance.MuteMusic();
        }
        RefreshStatus();
        OnBtnMusicClickCall?.Invoke(isOpenMusic);
    }

    /// <summary>
    /// Unlike music, the sound flag reaches the sound manager only through whoever listens on
    /// OnBtnSoundClickCall.
    /// </summary>
    public void OnBtnSound(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        isOpenSound = !isOpenSound;
        RefreshStatus();
        OnBtnSoundClickCall?.Invoke(isOpenSound);
    }

    //游戏规则  
    public void OnBtnRule(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnRuleCall?.Invoke();
    }
    //意见反馈
    public void OnBtnFeedback(LGui.LGuiBase ReceiveObj, System.Object Arguments, System.Object backArg)
    {
        OnBtnFeedbackCall?.Invoke(); 
    }

    #endregion


    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// Attaches the mediator whose constructor wires all the Action fields above and whose
    /// OnRegister sets the toggle flags.
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UISettingPanelMediator(UISettingPanelMediator.UISettingMediatorName, this));
    }


	/// <summary>
	/// Returns the fixed value 9000, the same value UITaskPanel returns.
	/// </summary>
	public override int TypeZ()
	{
        return 9000;
	}
}
