/*
 * Shows a timed gift offer with buy and close buttons, a loaded effect and a countdown label,
 * built from a RevengeTipsData. Show fills the labels, binds the buttons, stores the data's
 * callbacks and starts a 25-second countdown, which Update decreases and prints on each call. When
 * the countdown runs out, Update runs the data's no callback and the countdown-over action once
 * each. The mediator's handlers for close and for timeout both send ChargedQuit and destroy the
 * panel, and its dispose handler clears the charge state. A HideRevenge notification also destroys
 * the panel.
 */
using System;
using System.Text;
using RenveZo.Scripts.Runtime;
using HotUpdateScripts.ConstDefine;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using UnityEngine;
using UnityEngine.UI;

public class UIRevengePanel : TopPopUIBase
{
    public const string Name = "UIRevengePanel";
    private LGuiRootMgr root;

    public Action OnDisposeCall;

    public Action OnHideCall;

    public Action yesCallBack;

    public Action noCallBack;

    public Action OnYesBtnClickCall;

    public Action OnNoBtnClickCall;

    public Action OnCountDownOverCall;
    
    /// <summary>
    /// 充值弹出倒计时时间
    /// </summary>
    private const float CHARGE_COUNT_DOWN = 25f;
    
    /// <summary>
    /// 倒计时
    /// </summary>
    private float countDown = -1f;
    
    private LGuiText Tx_daojishi;
    
    private StringBuilder countDownStr = new StringBuilder();
    
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        root = LGuiGlobal.Mgr.CreateModule(Root, "Fuchoulibao");

        // The effect is added when the loader's callback runs; it is parented under the module and
        // given sort order 802 on this panel's sorting layer.
        FXManager.LoadFXNotFromPool("Avatar/Effects/Fx_Fuchoulibao", (name, obj) =>
        {
            GameObject go = GameObject.Instantiate(obj as GameObject);
            go.transform.SetParent(root.transform, false);
            Singleton<UIManager>.instance.SetFxOrder(go, 802, SortingLayerName);
        });

        Tx_daojishi = root.Get("Tx_daojishi") as LGuiText;
        Show(createUIMsg.showArg as RevengeTipsData);
    }

    private void Update()
    {
        // Nothing happens until OnCreate has found the countdown label.
        if (Tx_daojishi != null)
        {
            if (countDown >= 0)
            {
                countDown -= Time.deltaTime;
                // The cast truncates toward zero, e.g. 24.7 shows 24. A value just below zero
                // after the subtraction still shows 0, and the next call takes the timeout branch.
                GameUtility.CountDown(ref countDownStr, (int)countDown);
                Tx_daojishi.Text = countDownStr.ToString();
            }
            else
            {
                if (noCallBack != null)
                {
                    // The callback is cleared before it runs, so it fires only once even though
                    // the timeout branch is reached again on later calls.
                    Action timeoutNoCall = noCallBack;
                    noCallBack = null;
                    timeoutNoCall();
                }

                // This action is also cleared after it runs, so the mediator's quit and destroy
                // happen once.
                if(OnCountDownOverCall != null)
                {
                    OnCountDownOverCall();
                    OnCountDownOverCall = null;
                }
            }
        }

    }

    public void Show(RevengeTipsData revengeTipsData)
    {
        // Each Show restarts the countdown at 25 seconds.
        countDown = CHARGE_COUNT_DOWN;
        // Gives the buy button a looping scale tween.
        root.Get("btn").SetTweenType(TweenType.ScaleLoop).PlayTween();
        root.Get("btn").AddOnClick(OnBtnYestClick, null, BtnAnimType.ColorBlack);
        root.Get("btn_Close").AddOnClick(OnBtnNoClick, null, BtnAnimType.ColorBlack);
        (root.Get("Tips_text") as LGuiText).Text = revengeTipsData.tagTxt;
        (root.Get("Libao_text_1") as LGuiImageNum).Text = revengeTipsData.buyChipNum.ToString();
        (root.Get("Libao_text_2") as LGuiImageNum).Text = revengeTipsData.plusChipNum.ToString();
        (root.Get("Tx_btn") as LGuiImageNum).Text = revengeTipsData.sureBtnTxt;
        yesCallBack = revengeTipsData.yesCallBack;
        noCallBack = revengeTipsData.noCallBack;
        // A BI event is reported only when a product id is present.
        if (!string.IsNullOrEmpty(revengeTipsData.prodId))
        {
            System.Collections.Generic.List<string> strs = new System.Collections.Generic.List<string>();
            strs.Add(revengeTipsData.prodId);
            TalnotiaSDK.Instance.BIReport(((int)BIReportEvent.EVENT_NEWCHARGEJUMPTU).ToString(), strs);
        }
    }

    /// <summary>
    /// OnDisposeCall runs before the base teardown; the mediator uses it to clear the charge state.
    /// </summary>
    public override void BeforeDispose()
    {
        if (OnDisposeCall != null)
        {
            OnDisposeCall();
        }

        base.BeforeDispose();
    }

    public override void OnHide()
    {
        base.OnHide();
        if (OnHideCall != null)
        {
            OnHideCall();
        }
    }

    /// <summary>
    /// Runs the data's yes callback, then OnYesBtnClickCall; the mediator subscribes only close,
    /// dispose and timeout actions.
    /// </summary>
    private void OnBtnYestClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (yesCallBack != null)
        {
            yesCallBack();
        }

        if (OnYesBtnClickCall != null)
        {
            OnYesBtnClickCall();
        }
    }

    /// <summary>
    /// Closing runs the data's no callback without clearing it, then the mediator's
    /// quit-and-destroy action.
    /// </summary>
    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (noCallBack != null)
        {
            noCallBack();
        }

        if (OnNoBtnClickCall != null)
        {
            OnNoBtnClickCall();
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
        AddMediator(new UIRevengePanelMediator(UIRevengePanelMediator.UIRevengePanelMediatorName, this));
    }
}

public class UIRevengePanelMediator : Mediator
{
    public static string UIRevengePanelMediatorName = "UIRevengePanelMediatorName";

    public UIRevengePanelMediator(string mediatorName, object viewComponent = null) : base(
        mediatorName, viewComponent)
    {
        if (viewComponent == null)
        {
            return;
        }

        // Close and timeout end the same way: ChargedQuit is sent before the panel is destroyed.
        GetUIRevengePanel.OnNoBtnClickCall += () =>
        {
            SendNotification(NotiConst.ChargedQuit);
            UIManager.DestroyUI(UIRevengePanel.Name);
        };
        GetUIRevengePanel.OnDisposeCall += () => { ChargeCmd.ClearChargeState(); };
        GetUIRevengePanel.OnCountDownOverCall += () =>
        {
            SendNotification(NotiConst.ChargedQuit);
            UIManager.DestroyUI(UIRevengePanel.Name);
        };
    }

    protected UIRevengePanel GetUIRevengePanel => ViewComponent as UIRevengePanel;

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
        var list = new System.Collections.Generic.List<string>();
        list.Add(ViewNotificationConstant.HideRevenge);
        return list.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        var name = notification.Name;
        if (name == ViewNotificationConstant.HideRevenge)
        {
            UIManager.DestroyUI(UIRevengePanel.Name);
        }
    }
}
