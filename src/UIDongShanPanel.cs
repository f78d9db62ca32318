/*
 * Displays a charge gift-pack popup built from a BankRuptTipsData, plays an effect over it and
 * counts down 25 seconds before closing itself. OnCreate builds the module, loads the effect
 * asynchronously and calls Show. Show fills the texts, wires the buttons and starts the timer,
 * which Update ticks each frame. Button clicks first run the callbacks taken from the data, then
 * the panel's own actions, which the registered mediator subscribes to. Close and timer expiry
 * send ST_CHARGEDQUIT and destroy the panel, disposal clears the charge state, and HideBankRupt
 * also destroys the panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UIDongShanPanel : TopPopUIBase
{
    public const string Name = "UIDongShanPanel";

    private LGuiRootMgr root;

    public System.Action OnDisposeCall;
    public System.Action OnHideCall;

    public System.Action yesCallBack;
    public System.Action noCallBack;

    public System.Action OnYesBtnClickCall;
    public System.Action OnNoBtnClickCall;
    public System.Action<bool> OnCountDownOverCall;

    private bool isBankrupt;
    private const float CHARGE_COUNT_DOWN = 25f; //充值倒计时 单位秒
    /// <summary>
    /// A negative value means no time is left, and Update treats any negative value as expiry; Show
    /// sets it to CHARGE_COUNT_DOWN.
    /// </summary>
    private float bankruptCountDown = -1;

    private LGuiImageNum Tx_daojishi;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        root = LGuiGlobal.Mgr.CreateModule(Root, LGuiResPath.Dongshanlibao);
        
        // When loading completes, the effect is parented to the module root without keeping its
        // world position, then sorted with the fixed FX offset on this panel's sorting layer.
        FXManager.LoadFXNotFromPool("Avatar/Effects/Fx_Haoyunlibao", (name, obj) =>
        {
            var fx = Instantiate(obj as GameObject);
            fx.transform.SetParent(root.transform, false);
            UIManager.instance.SetFxOrder(fx, UIFxManager.ORDER_OFFSET_FORDELAY,SortingLayerName);
        });

        Tx_daojishi = root.Get("Tx_Countdown") as LGuiImageNum;
        // Show runs right after the Tx_Countdown lookup, so the timer is set before Update can see
        // the reference as non-null.
        Show(createUIMsg.showArg as BankRuptTipsData);
    }

    private void Update()
    {
        if (Tx_daojishi != null)
        {
            // Counts down by frame time and shows truncated whole seconds, so 24.7 displays as 24;
            // the last tick may land just below zero, which still shows 0.
            if (bankruptCountDown >= 0f)
            {
                bankruptCountDown -= Time.deltaTime;
                Tx_daojishi.Text = ((int)bankruptCountDown).ToString();
            }
            else
            {
                // Fires once, because the action is nulled right after and later frames with a
                // negative value find nothing to invoke.
                OnCountDownOverCall?.Invoke(isBankrupt);
                OnCountDownOverCall = null;
            }
        }

    }

    public void Show(BankRuptTipsData bankRuptTipsData)
    {
        // The buy button plays a looping scale tween and gets the yes handler.
        root.Get("btn").SetTweenType(TweenType.ScaleLoop).PlayTween();
        root.Get("btn").AddOnClick(OnBtnYestClick);
        root.Get("btn_Close").AddOnClick(OnBtnNoClick);   
       
        (root.Get("Libao_text_1") as LGuiImageNum).Text = bankRuptTipsData.buyCoin.ToString();
        (root.Get("Libao_text_2") as LGuiImageNum).Text = bankRuptTipsData.plusCoin.ToString();
        (root.Get("Tx_btn_1") as LGuiImageNum).Text = bankRuptTipsData.sureBtnTxt;



        // The timer restarts at 25 seconds on each Show.
        bankruptCountDown = CHARGE_COUNT_DOWN;
        yesCallBack = bankRuptTipsData.yesCallBack;
        noCallBack = bankRuptTipsData.noCallBack;
        
        // The product id is sent to BI as a dimension only when it is present.
        if (!string.IsNullOrEmpty(bankRuptTipsData.prodId))
        {
            List<string> dimensionData = new List<string>();
            dimensionData.Add(bankRuptTipsData.prodId);
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)(BIEventTypeDef.BET_EVENT_2200_4)).ToString(), dimensionData);
        }
    }

    public override void BeforeDispose()
    {
        // Subscribers run before the base disposal.
        OnDisposeCall?.Invoke();
        base.BeforeDispose();
    }

    public override void OnHide()
    {
        base.OnHide();
        OnHideCall?.Invoke();
    }

    private void OnBtnYestClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The data's callback runs before the panel's own action.
        yesCallBack?.Invoke();
        OnYesBtnClickCall?.Invoke();
    }

    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        noCallBack?.Invoke();
        OnNoBtnClickCall?.Invoke();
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
        AddMediator(new UIDongShanPanelMediator(UIDongShanPanelMediator.UIDongShanPanelMediatorName, this));
    }
}

public class UIDongShanPanelMediator : Mediator
{
    public static string UIDongShanPanelMediatorName = "UIDongShanPanelMediatorName";

    public UIDongShanPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            GetUIDongShanPanel.OnNoBtnClickCall += () =>
            {
                RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
                SendNotification(PureMVCTypeDef.ST_CHARGEDQUIT);
                UIManager.DestroyUI(UIDongShanPanel.Name);
            };

            GetUIDongShanPanel.OnDisposeCall += () =>
            {                
                // The charge state is cleared whenever the panel is disposed, whichever path
                // closed it.
                ChargeCmd.ClearChargeState();            
            };

            // Timer expiry is handled like Close, except that the data's noCallBack does not run.
            GetUIDongShanPanel.OnCountDownOverCall += (isBankrupt) =>
            {
                SendNotification(PureMVCTypeDef.ST_CHARGEDQUIT);
                UIManager.DestroyUI(UIDongShanPanel.Name);
            };
        }
    }

    protected UIDongShanPanel GetUIDongShanPanel
    {
        get { return ViewComponent as UIDongShanPanel; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override string[] ListNotificationInterests()
    {
        List<string> lst = new List<string>();
        lst.Add(UIPopUpTipsNotification.HideBankRupt);
        return lst.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UIPopUpTipsNotification.HideBankRupt:
                {
                    UIManager.DestroyUI(UIDongShanPanel.Name);
                    break;
                }
        }
    }
}
