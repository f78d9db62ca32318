/*
 * Shows the post-round panel with the shuangbei layout for a positive score or the mianpei layout
 * otherwise, offering a video button or a card button plus skip. OnCreate builds the main module
 * and a second module in which UIDoubleCardResult is created. RefreshPanel, called by the
 * mediator, chooses the layout, writes the labels and binds the two action buttons. The action
 * handlers only raise public callbacks, leaving the decisions to the mediator. Show raises
 * OnShowCall, and BeforeDispose raises OnDisposeCallBack.
 */
using UnityEngine;
using LGui;
using System;

public class UIDoublePanel : BaseUI
{
    public const string UIDoublePanelMediatorName = "UIDoublePanelMediatorName";
    public const string Name = "UIDoublePanelName";

    LGuiRootMgr mgr;

    /// <summary>
    /// 主体
    /// </summary>
    LGuiBase remainToday;
    LGuiText remainToday_Text;

    LGuiBase shuangbei;
    LGuiText winTx;
    LGuiImageNum winCoin;


    LGuiBase mianPei;
    LGuiText loseTx;
    LGuiImageNum loseCoin;


    LGuiBase getByVideo;
    LGuiBase getByCard;
    LGuiBase getByCardTx;
    LGuiBase skip;

    LGuiImageNum getByVideo_Text;
    LGuiImageNum getByCard_Text;
    LGuiImageNum getByCardTx_Text;

    LGuiImageNum skip_Text;
    public Action OnShowCall;
    public Action OnShowJieSuanEndUICall;

    public Action OnDoubleByVideoCall;
    public Action OnDoubleByCardCall;
    public Action OnMianpeiByVideoCall;
    public Action OnMianpeiByCardCall;
    public Action OnDisposeCallBack;

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // mgr holds the main content; SetPanelActive toggles only this module, so the pop-up in
        // the second module is unaffected.
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "M_MoreCoin", 0, SortingLayerName);

        LGuiRootMgr ruCardMamager = LGuiGlobal.Mgr.CreateModule(Root, "ShuangbeiUI ", 0, SortingLayerName);

        // ruCardMamager is passed as the create argument, which fits UIDoubleCardResult.OnCreate
        // casting its argument to LGuiRootMgr.
        ApplicationFacade.Instance.CreateUIModule("UIDoubleCardResult", ruCardMamager.gameObject, ruCardMamager);

        remainToday = mgr.Get("RemainToday");
        remainToday_Text = mgr.Get("Tx_RemainToday") as LGuiText;

        shuangbei = mgr.Get("di_MoreCoin");
        winTx = mgr.Get("Tx") as LGuiText;
        winCoin = mgr.Get("win_coin") as LGuiImageNum;

        mianPei = mgr.Get("di_Mianpei");
        loseTx = mgr.Get("Tx_lose") as LGuiText;
        loseCoin = mgr.Get("lose_coin_2") as LGuiImageNum;

        getByVideo = mgr.Get("btn_Get_Double");
        getByCard = mgr.Get("btn_DoubleCard");
        skip = mgr.Get("btn_Get_Normal");

        getByVideo_Text = mgr.Get("Tx_Get_Double") as LGuiImageNum;
        getByCard_Text = mgr.Get("Tx_DoubleCard") as LGuiImageNum;
        getByCardTx_Text = mgr.Get("Tx_Get_Normal_1") as LGuiImageNum;
        skip_Text = mgr.Get("Tx_Get_Normal_2") as LGuiImageNum;

        // Skip destroys the panel and then requests the settlement view. It raises no action
        // callback, so the mediator's clickReward stays false.
        skip.AddOnClick((b, arg, back) =>
        {
            DestroyPanel();
            if (OnShowJieSuanEndUICall != null)
            {
                OnShowJieSuanEndUICall();
            }
        },
        null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
    }



    public override void Show()
    {
        base.Show();
        if (OnShowCall != null)
        {
            OnShowCall();
        }
    }

    /// <summary>
    /// score fills the win or loss number, isDouble picks the layout, isShowVideoGet shows the
    /// video button and count, and remainNum only feeds the text. Example: RefreshPanel(-300,
    /// false, true, 2) shows mianPei with "-300", wires video to OnMianpeiByVideo and shows
    /// "今日剩余2次".
    /// </summary>
    public void RefreshPanel(long score, bool isDouble, bool isShowVideoGet, int remainNum)
    {


        remainToday.gameObject.SetActive(isShowVideoGet);
        remainToday_Text.Text = "今日剩余" + remainNum + "次";

        getByVideo.gameObject.SetActive(isShowVideoGet);
        // Exactly one of the video button and the card button is visible.
        getByCard.gameObject.SetActive(!isShowVideoGet);

        if (isDouble)
        {
            shuangbei.gameObject.SetActive(true);
            mianPei.gameObject.SetActive(false);

            winCoin.Text = score.ToString();

            getByVideo_Text.Text = "视频加倍";
            getByCard_Text.Text = "双倍卡加倍";

            getByCardTx_Text.Text = "双倍卡加倍";

            skip_Text.Text = "残忍跳过";

            getByVideo.AddOnClick(OnDoubleByVideo, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            getByCard.AddOnClick(OnDoubleByCard, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            // The BI report is sent only when the video button is visible; the mianpei branch
            // below sends its own code.
            if (isShowVideoGet) MonoSingleton<TalnotiaSDK>.Instance.BIReport(23001 + "");
        }
        else
        {
            shuangbei.gameObject.SetActive(false);
            mianPei.gameObject.SetActive(true);
            loseCoin.Text = score.ToString();

            getByVideo_Text.Text = "视频免赔";
            getByCard_Text.Text = "免赔卡免赔";

            getByCardTx_Text.Text = "免赔卡免赔";

            skip_Text.Text = "残忍跳过";

            getByVideo.AddOnClick(OnMianpeiByVideo, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            getByCard.AddOnClick(OnMianpeiByCard, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            if (isShowVideoGet) MonoSingleton<TalnotiaSDK>.Instance.BIReport(23000 + "");
        }
    }

    /// <summary>
    /// Card is implicitly 0 and Ad is 1; the mediator compares CliPopMSBtnType with 1.
    /// </summary>
    public enum MSBtnType
    {
        Card,
        Ad,
    }


    public override void OnShow()
    {
        base.OnShow();
        EventStop.gameObject.SetActive(true);
        StopEvent();
    }
    /// <summary>
    /// The callback runs before base.BeforeDispose, so the mediator's no-click counting happens
    /// first.
    /// </summary>
    public override void BeforeDispose()
    {
        if (OnDisposeCallBack != null)
        {
            OnDisposeCallBack();
        }
        base.BeforeDispose();
    }

    /// <summary>
    /// Destroys the panel through UIManager by its registered Name.
    /// </summary>
    public void DestroyPanel()
    {
        UIManager.DestroyUI(Name);
    }

    /// <summary>
    /// Only the main module is toggled; the pop-up's visibility is managed by UIDoubleCardResult
    /// itself.
    /// </summary>
    public void SetPanelActive(bool isActive)
    {
        mgr.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// These four handlers ignore their arguments and just forward to the callbacks; a null
    /// callback makes the click do nothing.
    /// </summary>
    void OnDoubleByVideo(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnDoubleByVideoCall != null)
        {
            OnDoubleByVideoCall();
        }
    }
    void OnDoubleByCard(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnDoubleByCardCall != null)
        {
            OnDoubleByCardCall();
        }
    }

    void OnMianpeiByVideo(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnMianpeiByVideoCall != null)
        {
            OnMianpeiByVideoCall();
        }
    }
    void OnMianpeiByCard(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnMianpeiByCardCall != null)
        {
            OnMianpeiByCardCall();
        }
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

    /// <summary>
    /// The mediator binds its callbacks only for a non-null view, and passing this provides it.
    /// </summary>
    protected override void RegisterMediator()
    {
        this.AddMediator(new UIDoublePanelMediator(UIDoublePanelMediatorName, this));
    }

}
