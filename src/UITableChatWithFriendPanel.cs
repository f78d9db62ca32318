/*
 * Builds and drives the four-player chat popup, created as a module under the parent's
 * M_Game_PopUp on the parent's sorting layer. It offers three tabs (emotions, quick phrases and a
 * friend chat history), four quick tile-request buttons, a tile-request button and a free-text
 * input. Chat choices are sent directly as notifications, while tile and text actions are exposed
 * as callbacks that UITableChatWithFriendMediator subscribes to. The public waitForResult and
 * beginZhiDingTileFlag fields are state shared with that mediator, and a coroutine clears them
 * when a result does not arrive in time.
 */
using LGui;
using Hotfix;
using PureMVC.Patterns.Mediator;
using PureMVC.Patterns.Observer;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITableChatWithFriendPanel : ModuleUI
{
    /// <summary> 四人聊天面板 </summary>
    public LGuiRootMgr tableChatMgr;

    #region 聊天界面按钮
    /// <summary> 切换到表情按钮 </summary>
    public LGuiBase btnMotion;
    /// <summary> 切换到快捷词 按钮 </summary> 
    public LGuiBase btnQuick;
    /// <summary> 切换到好友按钮 </summary>
    public LGuiBase btnFriend;
    /// <summary> 当前页面显示 0：表情 1：快捷语 2：好友 </summary>
    public int ShowPage = 0;

    /// <summary>
    /// Each tab has an On object and an Off object, and RefreshBtnStatus shows exactly one of each
    /// pair.
    /// </summary>
    public LGuiBase motionOff, motionOn, quickOff, quickOn, friendOn, friendOff;

    /// <summary>
    /// The *ViewContent objects hold the generated rows and are emptied before each rebuild.
    /// </summary>
    public LGuiBase motionContent, motionViewContent, quickContent, quickViewContent, friendContent, friendViewContent;
    #endregion

    #region 指定发牌
    /// <summary> 指定摇牌按钮 </summary>
    public LGuiBase zhidingTileBtn;
    /// <summary> 快捷指定摇色按钮 万筒条 </summary>
    public LGuiBase quickZhiDingBtn1;
    public LGuiBase quickZhiDingBtn2;
    public LGuiBase quickZhiDingBtn3;
    /// <summary> 快捷指定摇色按钮 字牌 </summary>
    public LGuiBase quickZhiDingBtn4;

    /// <summary> 自定义输入按钮 </summary>
    LGuiBase inputBtn;

    /// <summary> 自定义输入编辑框 </summary>
    LGuiInput inputEdit;
    #endregion

    /// <summary>
    /// The index is the message id sent for the emotion; the hand buttons continue the ids at
    /// 12–15.
    /// </summary>
    public string[] emotions = new string[]
    {
        "Icon_motion_angry",
        "Icon_motion_break",
        "Icon_motion_bye",
        "Icon_motion_chuckle",
        "Icon_motion_crazy",
        "Icon_motion_cry",
        "Icon_motion_despise",
        "Icon_motion_laugh",
        "Icon_motion_like",
        "Icon_motion_love",
        "Icon_motion_proud",
        "Icon_motion_stun"
    };

    /// <summary>
    /// A phrase's message id is its index plus 16, giving 16–30 for these fifteen entries.
    /// </summary>
    public string[] texts = new string[]
    {
        "快点啊，我等的花都谢啦",
        "敢不敢好好打牌啊",
        "给一个碰下撒",
        "喝口茶等自摸",
        "你这样以后没朋友",
        "来啊，互相伤害啊",
        "让我再想想",
        "快点啦，时间很宝贵",
        "一路屁胡走向胜利",
        "上碰下自摸大家要小心喽",
        "好汉不胡头三把",
        "先胡不算胡后胡金满桌",
        "卡卡卡，卡得人火大呀",
        "很高兴能和大家一起打牌呀",
        "打错了怎么办"
    };

    public const string UITableChatWithFriendMediatorName = "UITableChatWithFriendMediatorName";

    public override void OnCreate(object arg)
    {
        LGuiRootMgr UITableChatParent = arg as LGuiRootMgr;
        //初始化4人桌聊天面板
        tableChatMgr = LGuiGlobal.Mgr.CreateModule(UITableChatParent.Get("M_Game_PopUp"), "M_Chat_2v2", 0, UITableChatParent.mSortingLayerName);
        // myGameObj is the object that Show toggles, so the whole popup hides and shows with it.
        myGameObj = tableChatMgr.Get("M_Chat_2v2").gameObject;
        motionOff = tableChatMgr.Get("Off_1");
        motionOn = tableChatMgr.Get("On_1");
        quickOff = tableChatMgr.Get("Off_2");
        quickOn = tableChatMgr.Get("On_2");
        friendOn = tableChatMgr.Get("On_3");
        friendOff = tableChatMgr.Get("Off_3");

        btnMotion = tableChatMgr.Get("btn_Motion");
        btnMotion.AddOnClick(OnBtnMotion,null,BtnAnimType.None,ClickType.Open, BtnClickSound.SoundName.clickInterface);
        btnQuick = tableChatMgr.Get("btn_Quick");
        btnQuick.AddOnClick(OnBtnQuick, null, BtnAnimType.None, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        btnFriend = tableChatMgr.Get("btn_duiwu");
        btnFriend.AddOnClick(OnBtnFriend, null, BtnAnimType.None, ClickType.Open, BtnClickSound.SoundName.clickInterface);

        motionContent = tableChatMgr.Get("motionParent");
        motionViewContent = tableChatMgr.Get("VContent_2_1");
        quickContent = tableChatMgr.Get("quick_chat");
        quickViewContent = tableChatMgr.Get("VContent_1");
        friendContent = tableChatMgr.Get("friend_chat");
        friendViewContent = tableChatMgr.Get("VContent_2_2");

        RefreshBtnStatus();

        LGuiBase Hand01 = tableChatMgr.Get("Hand01");
        LGuiBase Hand02 = tableChatMgr.Get("Hand02");
        LGuiBase Hand03 = tableChatMgr.Get("Hand03");
        LGuiBase Hand04 = tableChatMgr.Get("Hand04");

        // Fixed ids 12–15 follow the twelve emotion ids, and OnBtnEmotion's threshold of 16 counts
        // them with the emotions for reporting.
        Hand01.AddOnClick(OnBtnEmotion, 12, BtnAnimType.EmotionFX, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        Hand02.AddOnClick(OnBtnEmotion, 13, BtnAnimType.EmotionFX, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        Hand03.AddOnClick(OnBtnEmotion, 14, BtnAnimType.EmotionFX, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        Hand04.AddOnClick(OnBtnEmotion, 15, BtnAnimType.EmotionFX, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        //聊天面板指定发牌按钮相关
        zhidingTileBtn = tableChatMgr.Get("btn_zhidingyaopai");
        zhidingTileBtn.AddOnClick(OnZhidingTileBtnClick, null, BtnAnimType.Scale, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        quickZhiDingBtn1 = tableChatMgr.Get("di_1");
        quickZhiDingBtn2 = tableChatMgr.Get("di_2");
        quickZhiDingBtn3 = tableChatMgr.Get("di_3");
        quickZhiDingBtn4 = tableChatMgr.Get("di_4");
        // The argument, 0–3, is the index the mediator looks up in its quick request strings.
        quickZhiDingBtn1.AddOnClick(OnQuickZhidingBtnClick, 0, BtnAnimType.Scale, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        quickZhiDingBtn2.AddOnClick(OnQuickZhidingBtnClick, 1, BtnAnimType.Scale, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        quickZhiDingBtn3.AddOnClick(OnQuickZhidingBtnClick, 2, BtnAnimType.Scale, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        quickZhiDingBtn4.AddOnClick(OnQuickZhidingBtnClick, 3, BtnAnimType.Scale, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        inputBtn = tableChatMgr.Get("intput_btn");
        inputBtn.AddOnClick(OnInputEditBtnClick, null, BtnAnimType.Scale, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        inputEdit = tableChatMgr.Get("input") as LGuiInput;
        tableChatMgr.Get("di_List_Playing").SetRaycastTarget(true);
        // The panel starts hidden; the mediator shows it on ShowTableChat.
        Show(false);
    }

    void RefreshBtnStatus()
    {
        // Unlike the single-table panel, Off is shown for every tab that is not selected. A
        // ShowPage value outside 0–2 therefore shows all three tabs as off and no content.
        motionOff.gameObject.SetActive(ShowPage != 0);
        motionOn.gameObject.SetActive(ShowPage == 0);
        quickOff.gameObject.SetActive(ShowPage!=1);
        quickOn.gameObject.SetActive(ShowPage == 1);
        friendOff.gameObject.SetActive(ShowPage != 2);
        friendOn.gameObject.SetActive(ShowPage == 2);

        motionContent.gameObject.SetActive(ShowPage == 0);
        quickContent.gameObject.SetActive(ShowPage == 1);
        friendContent.gameObject.SetActive(ShowPage == 2);
    }


    /// <summary>
    /// The mediator fills these callbacks: the int is the quick button index, and the string is the
    /// entered text.
    /// </summary>
    public System.Action<int> OnQuickZhidingBtnClickCall;
    public System.Action<string> OnSendInputEditTextCallBack;
    public System.Action OnZhiDingTileBtnClick;
    public System.Action OnOperateTimerOutCallback;

    /// <summary>
    /// True while a tile request awaits its result. It blocks re-arming and keeps the timeout
    /// coroutine running.
    /// </summary>
    public bool waitForResult = false;
    /// <summary>
    /// The tile-request button sets this through the mediator, and the next SelectOneTile
    /// notification consumes it.
    /// </summary>
    public bool beginZhiDingTileFlag = false;

    /// <summary> 初始化4人桌聊天面板表情和快捷语句 </summary>
    public void InitTableChat()
    {
        motionViewContent.DestroyChildren();
        for (int i = 0; i < emotions.Length; i++)
        {
            LGuiBase image = LGuiGlobal.Mgr.CreateModule(motionViewContent, "Motions", 0, "")
                .Get("new image");
            image.GetComponent<LGuiImage>().ImageName = emotions[i];
            image.AddOnClick(OnBtnEmotion, i, BtnAnimType.EmotionFX, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        }

        quickViewContent.DestroyChildren();
        // The scroll content has room for one more row than there are phrases: (15 + 1) * 66 =
        // 1056.
        quickViewContent.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (texts.Length+1) * 66);
        for (int i = 0; i < texts.Length; i++)
        {
            LGuiRootMgr UITableChatBtn = LGuiGlobal.Mgr.CreateModule(quickViewContent, "Tx_Chat", 0, "");
            (UITableChatBtn.Get("Tx_Word") as LGuiText).Text = texts[i];
            UITableChatBtn.GetComponent<LGuiBase>().AddOnClick(OnBtnEmotion, i + 16, BtnAnimType.None, ClickType.Open, BtnClickSound.SoundName.clickInterface);
        }
    }

    public void InitFriendChatHistory(List<Room2v2ChatData> chatList)
    {
        // The history is rebuilt from the full list each time, so it is replaced rather than
        // appended; a null list throws.
        friendViewContent.DestroyChildren();
        for (int i = 0; i < chatList.Count; i++)
        {
            LGuiRootMgr UITableChatBtn = LGuiGlobal.Mgr.CreateModule(friendViewContent, "Tx_Chat", 0, "");
            // Each row's text is built by StringUtils.GetPathString from the speaker name, ":" and
            // the message.
            UITableChatBtn.Get("Tx_Word").GetComponent<LGuiText>().Text =
                StringUtils.GetPathString(
                    chatList[i].speakerName, ":", chatList[i].chat);
            UITableChatBtn.Get("Line").gameObject.SetActive(false);
        }
    }

    private void OnBtnMotion(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowPage = 0;
        RefreshBtnStatus();
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(21003.ToString(), null);
    }

    private void OnBtnQuick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowPage = 1;
        RefreshBtnStatus();
    }

    private void OnBtnFriend(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowPage = 2;
        RefreshBtnStatus();
    }

    private void OnBtnEmotion(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The mediator handles this notification with Show(false), which also resets
        // waitForResult.
        ApplicationFacade.Instance.SendNotification(Notifications.HideTableChat);
        int index = (int)Arguments;
        RequestTableChatData svgData = new RequestTableChatData();
        svgData.type = "text";
        svgData.msgId = index;
        ApplicationFacade.Instance.SendNotification(Notifications.sendTableChat, svgData);
        // Ids below 16 (emotions and hand buttons) share one report code, and phrases from 16 up
        // share the other; no id is attached to either report.
        if (index < 16) MonoSingleton<TalnotiaSDK>.Instance.BIReport(21004.ToString(), null);
        else MonoSingleton<TalnotiaSDK>.Instance.BIReport(21005.ToString(), null);
    }

    void OnZhidingTileBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnZhiDingTileBtnClick?.Invoke();
    }

    void OnQuickZhidingBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        int index = (int)Arguments;
        if (OnQuickZhidingBtnClickCall != null)
        {
            OnQuickZhidingBtnClickCall(index);
        }
    }

    void OnInputEditBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        string editText = inputEdit.Text;
        // Null or empty input sends nothing and leaves the field as it is.
        if (string.IsNullOrEmpty(editText)) return;
        if (OnSendInputEditTextCallBack != null)
        {
            OnSendInputEditTextCallBack(editText);
            // The field is cleared only when a subscriber received the text; without a subscriber,
            // the typed text stays.
            inputEdit.Text = "";
        }
    }

    public void StartOperteTime()
    {
        // The coroutine is started by name so that ResetWaitForResult can stop it with
        // StopCoroutine(string), which only stops coroutines started by name.
        StartCoroutine("OperateZhiDingTileTimer");
    }

    IEnumerator OperateZhiDingTileTimer()
    {
        // This counts checks, not seconds. The first check runs immediately and each later one
        // follows a one-second wait, so timer reaches 3 on the third check, about two seconds
        // after the start.
        int timer = 0;
        while (true)
        {
            //没有得到结果的时候定时3秒触发超时回调
            if (!waitForResult) break;
            timer++;
            if (timer >= 3 && waitForResult)
            {
                if (OnOperateTimerOutCallback != null)
                {
                    OnOperateTimerOutCallback();
                }
                // This is cleared after the callback runs; the mediator's callback also clears
                // both flags.
                waitForResult = false;
                break;
            }
            yield return new WaitForSeconds(1);
        }
        yield return null;
    }

    /// <summary>
    /// 在发牌的时候，服务器并没有下发定制牌的信息过来，则需要在这里重置
    /// </summary>
    public void ResetWaitForResult()
    {
        waitForResult = false;
        // Stopping the timer means a pending timeout callback cannot fire after the reset.
        StopCoroutine("OperateZhiDingTileTimer");
    }

    /// <summary>
    /// 走Pop流程
    /// </summary>
    protected override void InitPanel()
    {
        Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    public void Show(bool isShow)
    {
        myGameObj.SetActive(isShow);
        if (isShow)
        {
            ShowPage = 0;
            RefreshBtnStatus();
            // Any armed tile request is cleared each time the panel opens, so a tile click after
            // reopening is not taken as a request.
            beginZhiDingTileFlag = false;
        }
        else
        {
            // Hiding always ends the wait and stops the timeout coroutine.
            ResetWaitForResult();
        }
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new UITableChatWithFriendMediator(UITableChatWithFriendMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        // Hiding also ends any pending wait; ShowPage is then set to the emotion tab for the next
        // opening.
        Show(false);
        ShowPage = 0;
    }
}
