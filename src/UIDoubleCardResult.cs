/*
 * Drives a pop-up that offers to buy, or to top up and then buy, either the shuangbei card or the
 * mianpei card. OnCreate binds the widgets from the LGuiRootMgr it receives, fills four fixed
 * prompts and starts hidden. ShowLogic and Show then make one prompt visible and point the shared
 * buy button at the buy or the charge handler. Showing and hiding are reported through
 * onActiveSetCall. Every button handler hides the pop-up first and then invokes its public
 * callback; the mediator attached in RegisterMediator fills these callbacks in.
 */
using LGui;
using System;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
public class UIDoubleCardResult : ModuleUI
{
    public const string UIDoubleCardResultMediatorName = "UIDoubleCardResultMediatorName";
    public const string Name = "UIDoubleCardResult";

    LGuiRootMgr mgr;
    LGuiBase btnClose;

    LGuiBase buyBtn;
    LGuiText buyBtn_Text;

    LGuiBase lingquFail;

    /// <summary>
    /// Public callbacks; a null field means nobody listens and the click only hides the pop-up. The
    /// buy and charge callbacks get the bool chosen in Show, which is true for the shuangbei
    /// branch. onActiveSetCall gets false on show and true on hide.
    /// </summary>
    public System.Action btnCloseClickCall;
    public System.Action<bool> btnBuyCardClickCall;
    public System.Action<bool> btnChargeClickCall;
    public System.Action<bool> onActiveSetCall;

    /// <summary>
    /// Index 0 is the buy prompt and index 1 the charge prompt; OnCreate writes each string into
    /// its own text widget once.
    /// </summary>
    string[] shuangbeiStr = new string[] { "当前您没有双倍卡，是否使用50     \n购买一个双倍卡并使用\n（双倍卡加倍效果更明显）",
                                                                            "钻石不足，是否前往充值，并购买双倍卡" };
    string[] mianpeiStr = new string[] { "当前您没有免赔卡，是否使用50     \n购买一个免赔卡并使用\n（免赔卡免赔效果更明显）",
                                        "钻石不足，是否前往充值，并购买免赔卡" };

    /// <summary>
    /// At most one of these four tip objects is active at a time; SetTips chooses which.
    /// </summary>
    LGuiBase tips_shuangbeiBuy;
    LGuiBase tips_shuangbeiCharge;
    LGuiBase tips_mianpeiBuy;
    LGuiBase tips_mianpeiCharge;


    LGuiText text_shuangbeiBuy;
    LGuiText text_shuangbeiCharge;
    LGuiText text_mianpeiBuy;
    LGuiText text_mianpeiCharge;

    public override void OnCreate(object arg)
    {
        // arg must be this module's LGuiRootMgr; any other type makes mgr null, and the next Get
        // call throws.
        mgr = (arg as LGuiRootMgr);
        buyBtn = mgr.Get("btn");
        buyBtn_Text = mgr.Get("Tx_buyBtn") as LGuiText;
        lingquFail = mgr.Get("Tx_lingqushibai");

        tips_shuangbeiBuy = mgr.Get("tx_1_1");
        tips_mianpeiBuy = mgr.Get("tx_2_1");

        tips_shuangbeiCharge = mgr.Get("tx_3_1");
        tips_mianpeiCharge = mgr.Get("tx_4_1");

        text_shuangbeiBuy = mgr.Get("tx_1_2") as LGuiText;
        text_mianpeiBuy = mgr.Get("tx_2_2") as LGuiText;
        text_shuangbeiCharge = mgr.Get("tx_3_2") as LGuiText;
        text_mianpeiCharge = mgr.Get("tx_4_2") as LGuiText;
        text_shuangbeiBuy.Text = shuangbeiStr[0];
        text_mianpeiBuy.Text = mianpeiStr[0];
        text_shuangbeiCharge.Text = shuangbeiStr[1];
        text_mianpeiCharge.Text = mianpeiStr[1];
        btnClose = mgr.Get("btn_Close") as LGuiBase;
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        // The pop-up stays invisible until Show or ShowPanel activates it.
        gameObject.SetActive(false);
    }


    public ShowArgu showArgument;

    /// <summary>
    /// isDouble is an int: only the value 1 selects the shuangbei branch, and any other value
    /// selects mianpei.
    /// </summary>
    public struct ShowArgu
    {
        public int isDouble;
        public bool isBuyCard;
    }
    public void ShowLogic(ShowArgu arg)
    {
        // Stored so that UIDoubleCardResultMediator can reread isDouble when it handles
        // BuyDoubleCard later.
        showArgument = arg;
        this.Show(arg.isDouble == 1, arg.isBuyCard);
    }

    public void Show(bool isDouble, bool isBuyCard)
    {
        // ShowPanel fires onActiveSetCall(false) before anything else is set, so the main double
        // panel is hidden first.
        ShowPanel();
        lingquFail.gameObject.SetActive(true);
        this.gameObject.SetActive(true);

        // Example: isDouble true and isBuyCard false give SetTips(3), a button bound to
        // OnBtnCharge with true, and the label "前往充值".
        if (isDouble)
        {
            if (isBuyCard)
            {
                SetTips(1);
                // The bool given here comes back as Arguments in the click handler, which casts it
                // back to bool.
                buyBtn.AddOnClick(OnBtnBuyCard, true, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            }
            else
            {
                SetTips(3);
                buyBtn.AddOnClick(OnBtnCharge, true, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            }
        }
        else
        {
            if (isBuyCard)
            {
                SetTips(2);
                buyBtn.AddOnClick(OnBtnBuyCard, false, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            }
            else
            {
                SetTips(4);
                buyBtn.AddOnClick(OnBtnCharge, false, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            }
        }

        // The button label depends only on isBuyCard, not on the card kind.
        if (isBuyCard)
        {
            buyBtn_Text.Text = "确认购买";
        }
        else
        {
            buyBtn_Text.Text = "前往充值";
        }
    }

    /// <summary>
    /// 1 is shuangbei buy, 2 is mianpei buy, 3 is shuangbei charge and 4 is mianpei charge; any
    /// other value hides all four tips.
    /// </summary>
    void SetTips(int tipsState)
    {
        tips_shuangbeiBuy.gameObject.SetActive(tipsState == 1);
        tips_mianpeiBuy.gameObject.SetActive(tipsState == 2);

        tips_shuangbeiCharge.gameObject.SetActive(tipsState == 3);
        tips_mianpeiCharge.gameObject.SetActive(tipsState == 4);
    }

    public void ShowPanel()
    {
        this.gameObject.SetActive(true);

        if (onActiveSetCall != null)
        {
            onActiveSetCall(false);
        }
    }

    /// <summary>
    /// Reports true so that the main double panel becomes visible again.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);

        if (onActiveSetCall != null)
        {
            onActiveSetCall(true);
        }
    }

    /// <summary>
    /// Hides first, then lets the mediator destroy the double panel and request "ShowJieSuanPanel".
    /// </summary>
    private void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Hide();
        if (btnCloseClickCall != null)
        {
            btnCloseClickCall();
        }
    }

    private void OnBtnBuyCard(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Hide();
        if (btnBuyCardClickCall != null)
        {
            btnBuyCardClickCall((bool)Arguments);
        }
    }

    private void OnBtnCharge(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        Hide();
        if (btnChargeClickCall != null)
        {
            btnChargeClickCall((bool)Arguments);
        }
    }

    /// <summary>
    /// These lifecycle hooks are empty; all setup happens in OnCreate.
    /// </summary>
    public override void OnReset()
    {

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

    /// <summary>
    /// The mediator's constructor subscribes to the callback fields above, so they are live from
    /// this point on.
    /// </summary>
    protected override void RegisterMediator()
    {
        this.AddMediator(new UIDoubleCardResultMediator(UIDoubleCardResultMediatorName, this));
    }
}
