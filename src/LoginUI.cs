/*
 * Builds the login screen: a full-screen background, three effect prefabs loaded asynchronously
 * under the centre root, and a module whose buttons forward clicks to public Action fields that
 * LoginUIMediator fills. The agreement tick is an image whose active state, seeded from
 * PlayerPrefs, is read back through IsToggleSelect. Showing the screen fires OnShowCall, and the
 * mediator may then start a coroutine countdown. Unless StopCountDownLoadCDN or Hide stops it
 * first, the countdown invokes OnOverTimerCallback after about seven seconds.
 */
using LGui;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static TalnotiaSDK;

public class LoginUI : BaseUI
{
    public const string Name = "LoginUI";

    public LGuiRootMgr mgr;

    public LGuiImage toggleSelect;

    public Action GuestBtnClick;
    public Action WeixinBtnClick;
    public Action AppleIdBtnClick;
    public Action OnShowCall;
    public Action OnOverTimerCallback;

    public override int TypeZ()
    {
        return 11000;
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {

        // The black backing image is sized to the adaptive UI width and height so it covers the
        // whole screen.
        LGuiGlobal.Mgr.CreateImage(UnderRoot, "BlackBG", "BlackBG", false).SizeDelta = new Vector2(UIRoot.SelfAdaption.Width, UIRoot.SelfAdaption.Height); ;
        LGuiGlobal.Mgr.CreateImage(UnderRoot, "BG_anim", "BG_anim", true);
        // Each effect load takes a callback. On success the returned prefab is instantiated and
        // parented under CenterRoot with worldPositionStays false, so it keeps its local layout.
        // It then gets sort order 401 in this UI's sorting layer. A null result is only logged,
        // and the screen carries on without that effect.
        FXManager.LoadFXNotFromPool("Avatar/LoginAnim/Login_Girl_anim", (name,obj) =>
        {
            if (obj != null)
            {
                var c= GameObject.Instantiate(obj as GameObject);

                c.transform.SetParent(CenterRoot.transform,false);
                UIManager.instance.SetFxOrder(c, 401, SortingLayerName);
            }
            else
            {
                Debug.LogError(name + $"obj =null");
            }
        });

        FXManager.LoadFXNotFromPool("Avatar/LoginAnim/Login_Touzi_anim", (name, obj) =>
        {
            if (obj != null)
            {
                var c = GameObject.Instantiate(obj as GameObject);

                c.transform.SetParent(CenterRoot.transform, false);
                UIManager.instance.SetFxOrder(c, 401, SortingLayerName);
            }
            else
            {
                Debug.LogError(name + $"obj =null");
            }
        });

        FXManager.LoadFXNotFromPool("Avatar/Effects/Fx_Login_anim", (name, obj) =>
        {
            if (obj != null)
            {
                var c = GameObject.Instantiate(obj as GameObject);

                c.transform.SetParent(CenterRoot.transform, false);
                UIManager.instance.SetFxOrder(c, 401, SortingLayerName);
            }
            else
            {
                Debug.LogError(name + $"obj =null");
            }
        });

        // Every button, text and image used below is looked up by name inside this module.
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "Login_Anim", 0, SortingLayerName);
        // loginBtn raises the guest action and btn_weixin raises the weixin action. The three
        // loginBtn_* variants start hidden. Only loginBtn_Weixin and loginBtn_Apple can be shown
        // again later, through the Show methods.
        mgr.Get("loginBtn").AddOnClick(OnGuestBtnClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        mgr.Get("loginBtn").gameObject.SetActive(true);
        mgr.Get("btn_weixin").AddOnClick(OnWeiXinBtnClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        mgr.Get("btn_weixin").gameObject.SetActive(true);

        mgr.Get("loginBtn_Apple").gameObject.SetActive(false);
        mgr.Get("loginBtn_Guest").gameObject.SetActive(false);
        mgr.Get("loginBtn_Weixin").gameObject.SetActive(false);

        mgr.Get("Tx_Login2").AddOnClick(OnUserAgreeMentTxtClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        mgr.Get("Tx_Login2_1").AddOnClick(OnPrivateNetTxtClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        // box_select toggles the select image, and that image's visibility is the agreement state
        // the mediator checks before any login.
        mgr.Get("box_select").AddOnClick(OnToggleClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        toggleSelect = mgr.Get("select") as LGuiImage;
        // On the first launch there is no FirstInstall key, so the tick starts hidden and "false"
        // is stored. On later launches "false" parses to false, so SetActive(!false) starts the
        // tick shown. A stored "true" would hide it.
        if (PlayerPrefs.HasKey("FirstInstall"))
        {
            var firstOpenStr = PlayerPrefs.GetString("FirstInstall");
            if (Boolean.TryParse(firstOpenStr,out var istrue))
            {
                toggleSelect.gameObject.SetActive(!istrue);
            }
            else
            {
                // An unparsable stored value leaves the tick in whatever state the module built it
                // with.
                Debug.LogError("parse error "+firstOpenStr);
            }

        }
        else
        {
            toggleSelect.gameObject.SetActive(false);
            PlayerPrefs.SetString("FirstInstall", "false");
        }
        var verTxt = mgr.Get("version") as LGuiText;

        verTxt.Text= StringUtils.GetPathString("Ver:", Application.version, ",", GameConnectDef.intClientId.ToString());
    }

    public override CanvasType GetCanvasType()
    {
        return CanvasType.all;
    }

    public void HideWeiXinLoginBtn()
    {
        mgr.Get("loginBtn_Weixin").gameObject.SetActive(false);
    }

    public void ShowWeiXinLoginBtn()
    {
        mgr.Get("loginBtn_Weixin").gameObject.SetActive(true);
    }

    public void ShowAppleLoginBtn()
    {
        mgr.Get("loginBtn_Apple").gameObject.SetActive(true);
    }

    /// <summary>
    /// Counts as selected only while the tick image is active in the hierarchy, so a hidden parent
    /// also reads as not selected.
    /// </summary>
    public bool IsToggleSelect
    {
        get
        {
            return toggleSelect.gameObject.activeInHierarchy;
        }
    }

    /// <summary>
    /// Shows or hides the Login and di_text children together.
    /// </summary>
    public void SetLoginBtnActive(bool isActice)
    {
        mgr.Get("Login").gameObject.SetActive(isActice);
        mgr.Get("di_text").gameObject.SetActive(isActice);
    }


    private void OnGuestBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        GuestBtnClick?.Invoke();
    }

    private void OnAppleIdBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        AppleIdBtnClick?.Invoke();
    }

    private void OnWeiXinBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        WeixinBtnClick?.Invoke();
    }

    private void OnToggleClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {

        // Returns without change when the select image was not found as an LGuiImage.
        if(toggleSelect==null)
        {
            return;
        }

        bool isActive = toggleSelect.gameObject.activeInHierarchy;

        toggleSelect.gameObject.SetActive(!isActive);
    }
    private void OnUserAgreeMentTxtClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Application.OpenURL("https://docs.example/agreement/Terms_of_Service.html");
    }

    private void OnPrivateNetTxtClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Application.OpenURL("https://docs.example/agreement/Privacy_Policy.html");
    }

    protected override void Start()
    {
        base.Start();
        // Starting the login UI asks the facade to hide the system network tips notice.
        ApplicationFacade.Instance.SendNotification("HideSystemNetworkTips");
    }

    public override void Hide()
    {
        base.Hide();
        // Hiding also stops the countdown, so OnOverTimerCallback cannot fire for a screen that is
        // no longer shown.
        StopCountDownLoadCDN();
    }

    protected override void InitPanel()
    {
        
    }
    protected override void InitDataAndSetComponentState()
    {
        
    }

  

    protected override void RegisterMediator()
    {
        // The mediator is what fills the Action fields above. Until it is added, clicks reach only
        // null actions and do nothing.
        AddMediator(new LoginUIMediator(LoginUIMediator.NAME, this));
    }
    protected override void RegisterComponent()
    {
        
    }

    public override void OnShow()
    {
        base.OnShow();
        // base.OnShow runs first, then OnShowCall, which the mediator uses either to start the
        // countdown or to clear loading at once.
        OnShowCall?.Invoke();
    }
    public void StartCountDownLoadCDN()
    {
        // The coroutine is started and stopped by its string name. StopCoroutine(string) only
        // affects coroutines started with the same string, so both calls need this form.
        StartCoroutine("StartLoadCdnCor");
    }
    public void StopCountDownLoadCDN()
    {
        StopCoroutine("StartLoadCdnCor");
    }

    /// <summary>
    /// The timer drops before each check. Values 7 down to 1 are each followed by a one-second
    /// wait, and at 0 the callback fires, so about seven seconds pass before the loop breaks.
    /// </summary>
    IEnumerator StartLoadCdnCor()
    {
        int timer = 8;
        while (true)
        {
            timer--;
            if (timer <= 0)
            {
                Debug.LogWarning("loginui over load CompleteCallback");
                HandleOverTimerCallback();
                break;
            }
         
            yield return new WaitForSeconds(1);
        }

        yield return null;

    }

    private void HandleOverTimerCallback()
    {
        OnOverTimerCallback?.Invoke();
    }
   
}
