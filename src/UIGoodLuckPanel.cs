/*
 * Shows a gift-pack offer popup built from a GoodLuckTipsData and closes it on Close, on
 * HideGoodLuck or when its countdown ends. Show fills the icons and texts, records chargeWindow
 * and passes it to both buttons as the click argument. If the data is flagged bankrupt, Show
 * starts a 25-second timer; otherwise it hides the countdown labels. Update ticks that timer, or
 * polls GetGiftCountDown, which the mediator binds to the limit-time seconds in GameDataProxy. On
 * expiry the mediator either sends ST_CHARGEDQUIT (bankrupt) or shows the round-end panel if the
 * table is at its result screen, then destroys the panel. Disposal acts according to chargeWindow
 * and always clears the charge state.
 */
using System.Text;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UIGoodLuckPanel : TopPopUIBase
{
    public const string Name = "UIGoodLuckPanel";

    private LGuiRootMgr root;

    public System.Action OnDisposeCall;
    public System.Action OnHideCall;

    public System.Action yesCallBack;
    public System.Action noCallBack;

    public System.Action<string> OnYesBtnClickCall;
    public System.Action<string> OnNoBtnClickCall;
    public System.Action<bool> OnCountDownOverCall;
    public System.Func<int> GetGiftCountDown;
    /// <summary>
    /// Set from the data on each Show; the dispose handler reads it back to decide what follows the
    /// panel closing.
    /// </summary>
    public string chargeWindow = "";

    private bool isBankrupt;
    private bool isLimitTimeGift;
    private const float CHARGE_COUNT_DOWN = 25f; //充值倒计时 单位秒
    /// <summary>
    /// Used only in the bankrupt branch, where a negative value means the timer has expired.
    /// </summary>
    private float bankruptCountDown = -1;

    private LGuiText Tx_daojishi;
    /// <summary>
    /// Reused buffer that GameUtility.CountDown fills before each text update.
    /// </summary>
    private StringBuilder countDownStr = new StringBuilder();

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        root = LGuiGlobal.Mgr.CreateModule(Root, LGuiResPath.Haoyunlibao);

        FXManager.LoadFXNotFromPool("Avatar/Effects/Fx_Haoyunlibao", (name, obj) =>
        {
            var fx = Instantiate(obj as GameObject);
            fx.transform.SetParent(root.transform, false);
            UIManager.instance.SetFxOrder(fx, UIFxManager.ORDER_OFFSET_FORDELAY, SortingLayerName);
        });

        Tx_daojishi = root.Get("Tx_daojishi") as LGuiText;
        Show(createUIMsg.showArg as GoodLuckTipsData);
    }

    private void Update()
    {
        if (Tx_daojishi != null)
        {
            // Bankrupt timer: decremented by frame time and formatted from truncated whole
            // seconds, so 24.7 is formatted as 24.
            if (isBankrupt)
            {
                if (bankruptCountDown >= 0f)
                {
                    bankruptCountDown -= Time.deltaTime;
                    GameUtility.CountDown(ref countDownStr, (int)bankruptCountDown);
                    Tx_daojishi.Text = countDownStr.ToString();
                }
                else
                {
                    // Nulled after firing, so expiry is handled only once.
                    OnCountDownOverCall?.Invoke(isBankrupt);
                    OnCountDownOverCall = null;
                }
            }
            else if (isLimitTimeGift && GetGiftCountDown != null)
            {
                // A return of -1 from the getter counts as expired; any other value is formatted
                // directly as seconds.
                int leftTime = GetGiftCountDown();
                if (leftTime != -1)
                {
                    GameUtility.CountDown(ref countDownStr, leftTime);
                    Tx_daojishi.Text = countDownStr.ToString();
                }
                else
                {
                    OnCountDownOverCall?.Invoke(isBankrupt);
                    OnCountDownOverCall = null;
                }
            }
        }

    }

    public void Show(GoodLuckTipsData goodLuckTipsData)
    {
        chargeWindow = goodLuckTipsData.chargeWindow;
        root.Get("btn").SetTweenType(TweenType.ScaleLoop).PlayTween();
        // chargeWindow becomes the click Arguments, which both handlers cast back to string.
        root.Get("btn").AddOnClick(OnBtnYestClick,goodLuckTipsData.chargeWindow);
        root.Get("btn_Close").AddOnClick(OnBtnNoClick,goodLuckTipsData.chargeWindow);   

        (root.Get("icon_image_1") as LGuiImage).ImageName=  goodLuckTipsData.chipImage;
        (root.Get("icon_image_2") as LGuiImage).ImageName=  goodLuckTipsData.chipImage;
        (root.Get("Tips_text") as LGuiText).Text = goodLuckTipsData.tagTxt;
        (root.Get("Libao_text_1") as LGuiImageNum).Text = goodLuckTipsData.buyCoin.ToString();
        (root.Get("Libao_text_2") as LGuiImageNum).Text = goodLuckTipsData.plusCoin.ToString();
        (root.Get("Tx_btn") as LGuiImageNum).Text = goodLuckTipsData.sureBtnTxt;
                      
        isBankrupt = goodLuckTipsData.isBankrupt;
        // Reset to false on every Show, before the timer and label visibility are decided.
        isLimitTimeGift = false;
        if (isBankrupt)
        {
            // The timer restarts at 25 seconds on each Show of a bankrupt offer.
            bankruptCountDown = CHARGE_COUNT_DOWN;
        }

        // Both the Tx_djs label and the number text are hidden when no countdown applies, and
        // shown otherwise.
        if (!isLimitTimeGift && !isBankrupt)
        {
            root.Get("Tx_djs").gameObject.SetActive(false);
            Tx_daojishi.gameObject.SetActive(false);
        }
        else
        {
            root.Get("Tx_djs").gameObject.SetActive(true); 
            Tx_daojishi.gameObject.SetActive(true);
        }
        yesCallBack = goodLuckTipsData.yesCallBack;
        noCallBack = goodLuckTipsData.noCallBack;

        // The product id is sent to BI as a dimension only when it is present.
        if (!string.IsNullOrEmpty(goodLuckTipsData.prodId))
        {
            List<string> dimensionData = new List<string>();
            dimensionData.Add(goodLuckTipsData.prodId);
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)(BIEventTypeDef.BET_EVENT_2200_4)).ToString(), dimensionData);
        }
    }

    public override void BeforeDispose()
    {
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
        yesCallBack?.Invoke();
        // Arguments is the chargeWindow that Show passed to AddOnClick.
        OnYesBtnClickCall?.Invoke((string)Arguments);
    }

    private void OnBtnNoClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        noCallBack?.Invoke();
        OnNoBtnClickCall?.Invoke((string)Arguments);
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
        AddMediator(new UIGoodLuckPanelMediator(UIGoodLuckPanelMediator.UIGoodLuckPanelMediatorName, this));
    }
}

public class UIGoodLuckPanelMediator : Mediator
{
    public static string UIGoodLuckPanelMediatorName = "UIGoodLuckPanelMediatorName";

    public UIGoodLuckPanelMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Close only destroys the panel; any follow-up action happens in the dispose handler.
            GetUIGoodLuckPanel.OnNoBtnClickCall += (chargeWindow) =>
            {
                UIManager.DestroyUI(UIGoodLuckPanel.Name);
            };

            GetUIGoodLuckPanel.OnDisposeCall += () =>
            {
                // Read at dispose time, so this is the chargeWindow from the most recent Show.
                string chargeWindow = GetUIGoodLuckPanel.chargeWindow;
                RoomProxy roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
                switch (chargeWindow)
                {
                    // Both gift-bag windows show the round-end panel only when the table is at
                    // RoundResultInterface; the special-offer window quits the charge flow, and
                    // windows not listed only clear the charge state.
                    case ChargeWndName.DIBAO_GIFTBAG_CHARGE:
                    case ChargeWndName.LIMIT_TIME_GIFTBAG_CHARGE:
                        GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
                        if (gameTableProxy != null && (gameTableProxy.Data as GameTableData).tableState == TableState.RoundResultInterface)
                        {
                            GameEndManager.ShowPanel();
                        }
                        break;
                    case ChargeWndName.TEHUI_GIFTBAG_CHARGE:
                        SendNotification(PureMVCTypeDef.ST_CHARGEDQUIT);
                        break;
                }

                ChargeCmd.ClearChargeState();
            };

            GetUIGoodLuckPanel.OnCountDownOverCall += (isBankrupt) =>
            {
                // Bankrupt expiry quits the charge flow; otherwise the same round-end check as on
                // dispose runs.
                if (isBankrupt)
                {
                    SendNotification(PureMVCTypeDef.ST_CHARGEDQUIT);
                }
                else
                {
                    GameTableProxy gameTableProxy = Facade.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
                    if (gameTableProxy != null && (gameTableProxy.Data as GameTableData).tableState == TableState.RoundResultInterface)
                    {
                        GameEndManager.ShowPanel();
                    }
                }
                UIManager.DestroyUI(UIGoodLuckPanel.Name);
            };

            // The proxy is looked up on every call, so the value tracks GameDataProxy while Update
            // polls it each frame in the limit-time branch.
            GetUIGoodLuckPanel.GetGiftCountDown = () =>
            {
                GameDataProxy gameDataProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
                return gameDataProxy.GetData.LimitTimeBagLeftSecond;
            };
        }
    }

    protected UIGoodLuckPanel GetUIGoodLuckPanel
    {
        get { return ViewComponent as UIGoodLuckPanel; }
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

        lst.Add(UIPopUpTipsNotification.HideGoodLuck);
        return lst.ToArray();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case UIPopUpTipsNotification.HideGoodLuck:
                {
                    UIManager.DestroyUI(UIGoodLuckPanel.Name);
                    break;
                }
        }
    }
}
