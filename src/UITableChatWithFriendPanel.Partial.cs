/*
 * Drives the chat panel at a friend table. OnCreate takes the LGuiRootMgr passed in and finds the
 * tab buttons, their on and off marks and the three content pages. It builds the icon and phrase
 * lists and hooks the send button, the ZhiDing button and five toggles that set
 * friendJingYinSelectNumber. ShowPage picks the page (0 icons, 1 quick phrases, 2 text input), and
 * RefreshBtnStatus makes the marks, pages and ZhiDing button agree with it. Show, OnReset and
 * InitPanel set myGameObj's visibility, and showing restarts on page 0. OnCreate must run first,
 * since these use the objects it looks up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Game.View;
using UnityEngine.EventSystems;
using DG.Tweening;
using LGui;
public partial class UITableChatWithFriendPanel : ModuleUI

{
    public const string UITableChatMediatorName = "UITableChatMediatorName";

    public Action<int> OnQuickZhidingBtnClickCall;
    public Action<string> OnSendInputEditTextCallBack;

    public Action OnZhiDingTileBtnClick;
    public Action OnOperateTimerOutCallback;

    public LGuiRootMgr friendChatMgr;

    public LGuiBase btnMotion;
    public LGuiBase btnQuick;
    public LGuiBase btnInput;

    public int ShowPage;

    public LGuiBase motionOff;
    public LGuiBase motionOn;

    public LGuiBase quickOff;
    public LGuiBase quickOn;

    public LGuiBase inputOff;
    public LGuiBase inputOn;

    public LGuiBase motionContent;
    public LGuiBase motionViewContent;

    public LGuiBase quickContent;
    public LGuiBase quickViewContent;
    public LGuiBase quickNineLogo;
    public LGuiBase quickCrossLogo;
    public LGuiBase quickElevenLogo;
    public LGuiBase quickOceanLogo;

    public LGuiBase inputContent;
    public LGuiBase inputViewContent;

    public override void OnCreate(object arg)
    {
        // arg must be an LGuiRootMgr; anything else leaves friendChatMgr null and the next line
        // throws.
        friendChatMgr = arg as LGuiRootMgr;
        myGameObj = friendChatMgr.Get("M_Chat").gameObject;

        motionOff = friendChatMgr.Get("Off_1");
        motionOn = friendChatMgr.Get("On_1");
        quickOff = friendChatMgr.Get("Off_2");
        quickOn = friendChatMgr.Get("On_2");
        inputOff = friendChatMgr.Get("Off_3");
        inputOn = friendChatMgr.Get("On_3");

        quickNineLogo = friendChatMgr.Get("quick_nine");
        quickCrossLogo = friendChatMgr.Get("quick_other");
        quickElevenLogo = friendChatMgr.Get("quick_11");
        quickOceanLogo = friendChatMgr.Get("quick_ocean");

        btnMotion = friendChatMgr.Get("btn_Motion");
        btnMotion.AddOnClick(OnBtnMotion, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnQuick = friendChatMgr.Get("btn_Quick");
        btnQuick.AddOnClick(OnBtnQuick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnInput = friendChatMgr.Get("btn_Input");
        btnInput.AddOnClick(OnBtnInput, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        motionContent = friendChatMgr.Get("Motion");
        motionViewContent = friendChatMgr.Get("VContent_2");
        quickContent = friendChatMgr.Get("QuickChat");
        quickViewContent = friendChatMgr.Get("VContent_1");
        inputContent = friendChatMgr.Get("ChatInput");
        inputViewContent = friendChatMgr.Get("VContent_3");

        // Both lists are built before RefreshBtnStatus below, and each call clears its container
        // first, so calling again replaces the items rather than appending.
        InitFriendQuickChat1();
        InitFriendQuickChat2();

        sendChatButton = friendChatMgr.Get("btnSure").GetComponent<Button>();
        // The send and ZhiDing buttons and the toggles are Unity UI components, hooked through
        // onClick and onValueChanged rather than AddOnClick like the tab buttons above.
        sendChatButton.onClick.AddListener(OnSendChatButtonClick);

        chatInputField = friendChatMgr.Get("etInput").GetComponent<InputField>();

        zhidingBtn = friendChatMgr.Get("btn_ZhiDing").GetComponent<Button>();
        zhidingBtn.onClick.AddListener(() =>
        {
            if (OnZhiDingTileBtnClick != null)
            {
                OnZhiDingTileBtnClick();
            }
        });

        _chatTglJingShen = friendChatMgr.Get("tgl_jings").GetComponent<Toggle>();
        // Each toggle sets friendJingYinSelectNumber to its own code when it turns on (tgl_jings
        // 3, tgl_9 1, tgl_love 4, tgl_son 0, tgl_fulis 2). Turning off sets FriendJingYinNone
        // whichever toggle was last on, so the stored value is that of the last event received.
        _chatTglJingShen.onValueChanged.AddListener(c =>
        {
            if (c)
            {
                friendJingYinSelectNumber = 3;
            }
            else
            {
                friendJingYinSelectNumber = FriendJingYinNone;
            }
        });
        _chatTglNine = friendChatMgr.Get("tgl_9").GetComponent<Toggle>();
        _chatTglNine.onValueChanged.AddListener(c =>
        {
            if (c)
            {
                friendJingYinSelectNumber = 1;
            }
            else
            {
                friendJingYinSelectNumber = FriendJingYinNone;
            }
        });

        _chatTglOcean = friendChatMgr.Get("tgl_love").GetComponent<Toggle>();
        _chatTglOcean.onValueChanged.AddListener(c =>
        {
            if (c)
            {
                friendJingYinSelectNumber = 4;
            }
            else
            {
                friendJingYinSelectNumber = FriendJingYinNone;
            }
        });

        _chatTglNormal = friendChatMgr.Get("tgl_son").GetComponent<Toggle>();
        _chatTglNormal.onValueChanged.AddListener(c =>
        {
            if (c)
            {
                friendJingYinSelectNumber = 0;
            }
            else
            {
                friendJingYinSelectNumber = FriendJingYinNone;
            }
        });

        _chatTglFulis = friendChatMgr.Get("tgl_fulis").GetComponent<Toggle>();
        _chatTglFulis.onValueChanged.AddListener(c =>
        {
            if (c)
            {
                friendJingYinSelectNumber = 2;
            }
            else
            {
                friendJingYinSelectNumber = FriendJingYinNone;
            }
        });

        // Runs after zhidingBtn and every tab object above are found, since it uses them; ShowPage
        // is still its default 0 here, so the icon page shows.
        RefreshBtnStatus();

        chatHistory = friendChatMgr.Get("chat_histroy");
        chatHistoryTweenAlpha = chatHistory.GetComponent<LGuiTweenAlpha>();

        friendQuickInteractiveLogoMgr = friendChatMgr.Get("QuickInteractiveLogoMgr");

    }

    /// <summary>
    /// Builds icon items into the emotion container. It clears that container
    /// first, so only the icons remain.
    /// </summary>
    public void InitFriendQuickChat2()
    {
        motionViewContent.DestroyChildren();
        for (var index = 0; index < iconSprites.Length; ++index)
        {
            LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(motionViewContent, "image", 0, "");
            mgr.Get("Image").GetComponent<LGuiImage>().ImageName = iconSprites[index];
            // Icon index i and phrase index i reach the same OnBtnQuickChatClick with the same
            // argument, so the index alone does not tell an icon from a phrase.
            mgr.GetComponent<LGuiBase>().AddOnClick(OnBtnQuickChatClick, index, BtnAnimType.EmotionFX, ClickType.Open, SoundName.clickInterface);
        }
    }

    /// <summary>
    /// Builds the quick chat text buttons into the quick chat container.
    /// </summary>
    public void InitFriendQuickChat1()
    {
        quickViewContent.DestroyChildren();
        for (var i = 0; i < quickChatStr.Length; ++i)
        {
            LGuiRootMgr mgr = LGuiGlobal.Mgr.CreateModule(quickViewContent, "btn_", 0, "");
            mgr.Get("Label").GetComponent<LGuiText>().Text = quickChatStr[i];
            mgr.GetComponent<LGuiBase>().AddOnClick(OnBtnQuickChatClick, i, BtnAnimType.EmotionFX, ClickType.Open, SoundName.clickInterface);
        }
    }

    private void OnBtnMotion(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Each tab handler only sets ShowPage and leaves all visibility to RefreshBtnStatus.
        ShowPage = 0;
        RefreshBtnStatus();
    }

    private void RefreshBtnStatus()
    {
        motionOff.gameObject.SetActive(ShowPage != 0);
        motionOn.gameObject.SetActive(ShowPage == 0);
        quickOff.gameObject.SetActive(ShowPage != 1);
        quickOn.gameObject.SetActive(ShowPage == 1);
        // For pages 0 to 2 this equals ShowPage != 2, like the two lines above; for any other
        // value every on mark and page is hidden, and motionOff and quickOff show while inputOff
        // does not.
        inputOff.gameObject.SetActive(ShowPage == 0 || ShowPage == 1);
        inputOn.gameObject.SetActive(ShowPage == 2);
        motionContent.gameObject.SetActive(ShowPage == 0);

        quickContent.gameObject.SetActive(ShowPage == 1);
        inputContent.gameObject.SetActive(ShowPage == 2);
        // ResetQuickChat runs on every page change, not only when the quick page is left.
        ResetQuickChat();

        // ZhiDing is offered only on the quick-phrase page.
        zhidingBtn.gameObject.SetActive(ShowPage == 1);
    }
    public void InitTableChat()
    {
        Show(true);
    }

    private void OnBtnQuick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowPage = 1;
        RefreshBtnStatus();
    }

    private void OnBtnInput(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowPage = 2;
        RefreshBtnStatus();
    }

    protected override void InitPanel()
    {
        // The panel starts hidden; InitTableChat or Show(true) makes it visible.
        this.Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    public void Show(bool isShow)
    {
        myGameObj.gameObject.SetActive(isShow);
        if (isShow)
        {
            // Every show starts on the icon page, whatever page was open when it was hidden.
            ShowPage = 0;
            RefreshBtnStatus();
        }
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        this.AddMediator(new UITableChatWithFriendMediator(UITableChatMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
        // Show(false) leaves ShowPage alone, so it is set back to 0 here; Show(true) would also
        // reset it on the next showing.
        ShowPage = 0;
    }

}
