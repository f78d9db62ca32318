/*
 * Builds and drives the 2v2 room chat panel: a quick-phrase list, a scrolling history of text and
 * voice rows, a text input and a hold-to-talk voice button. The button handlers check one shared
 * send cooldown and then raise Action callbacks; the panel sends nothing itself, and the mediator
 * created in RegisterMediator subscribes to those callbacks. Update advances two timers. The
 * cooldown clears after chatYuYinTimeMinValue seconds, and the recording timer fills the progress
 * image and fires a timeout at chatYuYinTimeThreshold. OnCreate must run before anything else,
 * since the other methods use the widgets it looks up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LGui;
using Object = UnityEngine.Object;

/// <summary>
/// UI房间聊天面板
/// </summary>
public class UIRoom2v2ChatPanel : ModuleUI
{
    /// <summary>
    /// 中间者名称
    /// </summary>
    public new const string UIRoom2v2ChatMediatorName = "UIRoom2v2ChatMediatorName";
    private Vector3 tablePanelVector = new Vector3(-360f, -42, 0f);
    public LGuiRootMgr tableChatMgr;
    private LGuiBase vQuickChatObj;
    private LGuiBase vChatListObj;

    private LGuiScrollView chatListScrollView;
    private LGuiBase chatListContent;
    private LGuiBase quickViewContent;
    /// <summary>
    /// This is the maximum recording length in seconds. It is also the divisor for the progress
    /// fill, so at 5.5 s of 11 the bar is half full.
    /// </summary>
    public float chatYuYinTimeThreshold = 11;
    /// <summary>
    /// Used in two ways. A release at or below this many seconds counts as too short, and the send
    /// cooldown lasts this long.
    /// </summary>
    public float chatYuYinTimeMinValue = 1.0f;
    private LGuiBase Yuinzhong;
    private LGuiBase vInputBtn;
    private LGuiImage yuyinjindu;
    private LGuiInput vTextInput;
    public Action<string> OnInputBtnClickCall;
    public Action OnYuYinAuthorizeFailCall;
    public Action OnYuYinBtnPressDownCall;
    public Action OnYuYinBtnPressUpCall;
    /// <summary>
    /// Seconds recorded so far; advanced only while isAudioTimer is set and reset together with it.
    /// </summary>
    public float audioTimer = 0f;
    private bool isAudioTimer = false;
    /// <summary>
    /// One flag is shared by text, quick phrases and voice, so any send blocks the other two until
    /// Update clears it.
    /// </summary>
    private bool isCoolDownTimer = false;
    public float CoolDownTimer=0;
    public Action OnRecordingUsingCallBack;
    public Action OnRecordingStateNeedToRequestCallBack;
    public Action OnYuYinTimerTimeOutCallBack;
    public Action OnYuYinTimerTooSmallCallBack;
    public Action OnYuYinRecordSucessCallBack;
    public Action OnSendChatMsgCoolDownCallBack;

    /// <summary>
    /// The index of each phrase is bound as the click argument and looked up again in
    /// OnBtnQuickChat.
    /// </summary>
    public string[] quickTexts = new string[]
    {
        "迅速准备",
        "这次选新手场",
        "这次选中级场",
        "这次选高级场",
        "你我搭档, 横扫对手",
    };
    public LGuiBase shengyin;
    public Action<string> OnBtnQuickChatCallBack;

    public override void OnCreate(object arg)
    {
        // arg must be the module's LGuiRootMgr, because every widget below is looked up from it by
        // name.
        tableChatMgr = arg as LGuiRootMgr;
        myGameObj = tableChatMgr.Get("M_2v2_kuaijie").gameObject;
        yuyinjindu = tableChatMgr.Get("yuyinjindu") as LGuiImage;
        Yuinzhong = tableChatMgr.Get("Yuinzhong");
        shengyin = tableChatMgr.Get("shengyin");
        vQuickChatObj = tableChatMgr.Get("QuickChat");
        vChatListObj = tableChatMgr.Get("Liaotian");
        quickViewContent = tableChatMgr.Get("VContent_1");

        chatListScrollView = tableChatMgr.Get("Chat_GridVScrollView") as LGuiScrollView;
        chatListContent = tableChatMgr.Get("VContent_2");

        LGuiBase btnYuYinChange = tableChatMgr.Get("icon_kuaijieyuyin");
        btnYuYinChange.gameObject.SetActive(true);
        
        vInputBtn = tableChatMgr.Get("btn");
        vInputBtn.AddOnClick(OnInputBtnClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

        // Pressing the button starts a recording and releasing it ends one. The click handler has
        // no callback and only adds the click sound.
        btnYuYinChange.AddOnPressDown(OnYuYinBtnPressDown);
        btnYuYinChange.AddOnPressUp(OnYuYinBtnPressUp);
        btnYuYinChange.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);


        vTextInput = tableChatMgr.Get("input_text") as LGuiInput;
        // Hides every volume bar at start. The children must be named daxiao1 to daxiaoN, because
        // RefreshShengyin finds them the same way.
        for (int i = 0; i < shengyin.transform.childCount; i++)
        {
            shengyin.transform.Find("daxiao" + (i + 1)).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新声音
    /// </summary>
    /// <param name="volumn"></param>
    public void RefreshShengyin(int volumn)
    {
        // Accepts 0 up to the child count. With 5 bars a value of 5 passes, but it lights the same
        // bars as 4.
        if (volumn < 0 || volumn > shengyin.transform.childCount)
        {
            Debug.LogError(volumn + " volumn   error");
            return;
        }
        for (int i = 0; i < shengyin.transform.childCount; i++)
        {
            // Lights bars 1 through volumn+1, so a value of 0 still shows one bar.
            shengyin.transform.Find("daxiao" + (i + 1)).gameObject.SetActive(i <= volumn);
        }
    }

    public void ShowChatList(List<Room2v2ChatData> chatlist)
    {
        vQuickChatObj.gameObject.SetActive(false);
        vChatListObj.gameObject.SetActive(true);
        // All rows are destroyed first, so repeated calls never duplicate entries; a null list
        // leaves the view empty.
        chatListContent.DestroyChildren();
        if (chatlist == null)
        {
            return;
        }
        float viewHeight = tableChatMgr.Get("VViewport_2").transform.GetComponent<RectTransform>().sizeDelta.y;
        float viewWidth = tableChatMgr.Get("VViewport_2").transform.GetComponent<RectTransform>().sizeDelta.x;
        float height = viewHeight;
        // The content starts at exactly the viewport size, so a short history does not scroll.
        chatListContent.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(viewWidth, height);
        float totleHeight = 0f;
        for (var i = 0; i < chatlist.Count; i++)
        {
            if (chatlist[i].contentType == 0)
            {
                GameObject chatView = GameObject.Instantiate(Resources.Load<GameObject>("UIPrefabs/Tx_Word"));
                chatView.transform.SetParent(chatListContent.transform, false);
                string txt = StringUtils.GetPathString(new string[] { chatlist[i].speakerName, ":", chatlist[i].chat });
                Text Tx = chatView.transform.Find("Tx").GetComponent<Text>();
                Tx.text = txt;
                // Each text row is fitted and rebuilt at once so that its sizeDelta holds the real
                // height before it is added to the sum.
                Tx.GetComponent<ContentSizeFitter>().SetLayoutVertical();
                LayoutRebuilder.ForceRebuildLayoutImmediate(chatView.GetComponent<RectTransform>());

                totleHeight += chatView.GetComponent<RectTransform>().sizeDelta.y;
            }
            else
            {
                // Voice rows use a fixed-layout module. The duration is shown with two decimals,
                // so 3.456 appears as 3.46.
                LGuiRootMgr chatView = LGuiGlobal.Mgr.CreateModule(chatListContent, "M_yuyinqipao");
                (chatView.Get("Tx_mingzi_1") as LGuiText).Text = StringUtils.GetPathString(new string[] { chatlist[i].speakerName, ":" });
                (chatView.Get("miao") as LGuiText).Text = chatlist[i].chatAudioLen.ToString("#0.00");
                // Only rows whose clip was decoded get a play handler; the others show the name
                // and length but do nothing when clicked.
                if (chatlist[i].audioClip != null)
                {
                    chatView.Get("di1").AddOnClick(OnBtnPlayRecord, chatlist[i].audioClip, BtnAnimType.None);
                }
                totleHeight += chatView.GetComponent<RectTransform>().sizeDelta.y;
            }
        }
        // Gaps exist only between rows. For example, 3 rows of 40 with spacing 10 sum to 120 + 20
        // = 140.
        totleHeight += chatListContent.GetComponent<VerticalLayoutGroup>().spacing * (chatlist.Count - 1);
        // The content grows only when the rows overflow the viewport. With a 100-high viewport,
        // the 140 above becomes the height, and the anchored y is set to 140 as well.
        if (totleHeight > height)
        {
            chatListContent.CachedRectTransform.sizeDelta = new Vector2(chatListContent.transform.GetComponent<RectTransform>().sizeDelta.x, totleHeight);
            chatListContent.CachedRectTransform.anchoredPosition = new Vector2(chatListContent.CachedRectTransform.anchoredPosition.x, totleHeight);
        }
        LayoutRebuilder.ForceRebuildLayoutImmediate(chatListContent.CachedRectTransform);
        tableChatMgr.Get("VViewport_2").SetRaycastTarget(true);
    }

    public void AddChatList(Room2v2ChatData chatData)
    {
        // Returns without adding anything while the list view is hidden. Such messages appear only
        // if ShowChatList is later given a list that contains them.
        if (!chatListContent.gameObject.activeSelf)
        {
            return;
        }

        float totleHeight = 0;
        string text = "";
        if (chatData.contentType == 0)
        {
            GameObject rt = Resources.Load<GameObject>("UIPrefabs/Tx_Word");
            GameObject loadRect = GameObject.Instantiate<GameObject>(rt);
            loadRect.transform.SetParent(chatListContent.transform, false);
            text = StringUtils.GetPathString(new string[] { chatData.speakerName, ":", chatData.chat });
            Text Tx = loadRect.transform.Find("Tx").GetComponent<Text>();
            Tx.text = text;
            RectTransform lineRect = rt.transform.Find("Line").GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(loadRect.GetComponent<RectTransform>());

            totleHeight += loadRect.GetComponent<RectTransform>().sizeDelta.y;
        }
        else
        {
            // A voice row shows a fixed label as the latest-message preview instead of its
            // content.
            text = "语音消息";
            LGuiRootMgr chatView = LGuiGlobal.Mgr.CreateModule(chatListContent, "M_yuyinqipao");
            (chatView.Get("Tx_mingzi_1") as LGuiText).Text = StringUtils.GetPathString(new string[] { chatData.speakerName, ":" });
            (chatView.Get("miao") as LGuiText).Text = chatData.chatAudioLen.ToString("#0.00");
            if (chatData.audioClip != null)
            {
                chatView.Get("di1").AddOnClick(OnBtnPlayRecord, chatData.audioClip, BtnAnimType.None);
            }
            totleHeight += chatView.GetComponent<RectTransform>().sizeDelta.y;
        }
        // The new row is already a child at this point, so a gap is added only when another row
        // came before it.
        if (chatListContent.transform.childCount > 1)
        {
            totleHeight += chatListContent.GetComponent<VerticalLayoutGroup>().spacing;
        }
        // Height and scroll offset grow by the new row and its gap only, keeping the view on the
        // latest message.
        chatListContent.CachedRectTransform.sizeDelta = new Vector2(chatListContent.transform.GetComponent<RectTransform>().sizeDelta.x, chatListContent.transform.GetComponent<RectTransform>().sizeDelta.y + totleHeight);
        chatListContent.CachedRectTransform.anchoredPosition = new Vector2(chatListContent.CachedRectTransform.anchoredPosition.x, chatListContent.CachedRectTransform.anchoredPosition.y + totleHeight);
        LayoutRebuilder.ForceRebuildLayoutImmediate(chatListContent.CachedRectTransform);
        (tableChatMgr.Get("Tx_xiaoxi") as LGuiText).Text = text;   
    }

    /// <summary>
    /// Unity calls this every frame. Both timers use Time.deltaTime, so they stop advancing when
    /// the time scale is 0.
    /// </summary>
    public void Update()
    {
        if (isCoolDownTimer)
        {
            CoolDownTimer += Time.deltaTime;
            // Once the cooldown has run its length, the flag clears and sends are accepted again.
            if (CoolDownTimer >= chatYuYinTimeMinValue)
            {
                CoolDownTimer = 0;
                isCoolDownTimer = false;
            }
        }
        if (isAudioTimer)
        {
            audioTimer += Time.deltaTime;
            yuyinjindu.FillAmount = audioTimer / chatYuYinTimeThreshold;
            // The state is reset before the timeout callback. A later release then finds
            // isAudioTimer false, and StopTimer does nothing.
            if (audioTimer >= chatYuYinTimeThreshold)
            {
                audioTimer = 0;
                this.isAudioTimer = false;
                ResetYuYinJinDu();
                OnYuYinTimerTimeOutCallBack?.Invoke();
            }
        }
    }


    /// <summary>
    /// Hides the recording indicator and empties the progress fill.
    /// </summary>
    public void ResetYuYinJinDu()
    {
        Yuinzhong.gameObject.SetActive(false);
        yuyinjindu.FillAmount = 0;
    }
    public void StartYuYinJinDu()
    {
        Yuinzhong.gameObject.SetActive(true);
        yuyinjindu.FillAmount = 0;
    }

    /// <summary>
    /// The only place that sets isAudioTimer. It is called after the cooldown check in
    /// OnYuYinBtnPressDown.
    /// </summary>
    public void StartTimer()
    {
        StartYuYinJinDu();
        this.isAudioTimer = true;
    }

    /// <summary>
    /// 只有在说过话后
    /// 
    /// </summary>
    public void StopTimer()
    {
        // Guards against a second stop after a timeout has already ended the recording.
        if (!isAudioTimer)
        {
            return;
        }
        // Held for 0.8 s, the recording is too short; held for 1.2 s, it succeeds. Exactly 1.0 s
        // also counts as too short.
        if (audioTimer <= chatYuYinTimeMinValue)
        {
            OnYuYinTimerTooSmallCallBack?.Invoke();
        }
        else
        {
            //发消息
            OnYuYinRecordSucessCallBack.Invoke();
        }
        // The indicator and the timer are reset after either outcome.
        ResetYuYinJinDu();
        this.audioTimer = 0;
        this.isAudioTimer = false;
    }

    public void ShowQuickChat()
    {
        vQuickChatObj.gameObject.SetActive(true);
        vChatListObj.gameObject.SetActive(false);
        // The phrase buttons are rebuilt each time the quick list is shown.
        quickViewContent.DestroyChildren();

        for (var i = 0; i < quickTexts.Length; i++)
        {
            LGuiRootMgr chatView = LGuiGlobal.Mgr.CreateModule(quickViewContent, "Tx_Chat");
            chatView.Get("Tx_Word").GetComponent<LGuiText>().Text = quickTexts[i];
            chatView.GetComponent<LGuiBase>().AddOnClick(OnBtnQuickChat, i, BtnAnimType.None);
        }
    }

    private void OnBtnPlayRecord(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the clip that was bound in ShowChatList or AddChatList.
        AudioClip audioClip = (AudioClip)Arguments;
        MonoSingleton<SoundManager>.Instance.PlayClip(audioClip, SoundType.TableChatFx);
    }

    private void OnBtnQuickChat(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (isCoolDownTimer)
        {
            OnSendChatMsgCoolDownCallBack?.Invoke();
            return;
        }        
        // The flag is set before the callback, so the cooldown starts even if nothing is
        // subscribed.
        this.isCoolDownTimer = true;

        int index = (int)Arguments;
        string content = quickTexts[index];
        OnBtnQuickChatCallBack?.Invoke(content);
    }

    /// <summary>
    /// 按下文字输入按钮
    /// </summary>
    private void OnInputBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (isCoolDownTimer)
        {
            OnSendChatMsgCoolDownCallBack?.Invoke();
            return;
        }
        this.isCoolDownTimer = true;

        // The text is sent as typed; the input is cleared only when the panel is hidden.
        string content = vTextInput.Text;
        OnInputBtnClickCall?.Invoke(content);
    }
    /// <summary>
    /// 按下 快捷语音
    /// </summary>
    private void OnYuYinBtnPressDown(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The permission state is queried again for each branch, and states other than these four
        // do nothing. Only the success state checks the cooldown and starts recording.
        if (MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_NOT_ALLOW)
        {
            OnYuYinAuthorizeFailCall?.Invoke();
        }
        else if (MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_RECORDING)
        {
            OnRecordingUsingCallBack?.Invoke();
        }
        else if (MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_NEED_TO_REQUEST)
        {
            OnRecordingStateNeedToRequestCallBack?.Invoke();
        }
        else if (MonoSingleton<TalnotiaSDK>.Instance.CheckAudioPermission() == CheckState.STATE_SUCCESS)
        {
            if (isCoolDownTimer)
            {
                OnSendChatMsgCoolDownCallBack?.Invoke();
                return;
            }
            this.isCoolDownTimer = true;

            // The timer starts before the mediator begins recording, so the progress bar and the
            // recording start on the same press.
            StartTimer();
            OnYuYinBtnPressDownCall?.Invoke();
        }
    }
    /// <summary>
    /// 点击 快捷语音
    /// </summary>
    private void OnYuYinBtnPressUp(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // A release is ignored when no recording is running, for example after a refused
        // permission or a timeout.
        if (!isAudioTimer)
        {
            return;
        }
        StopTimer();
    }

    protected override void InitPanel()
    {
        // The panel starts hidden until a show notification arrives.
        Show(false);
    }

    /// <summary>
    /// 初始化panel数据与给coupent设置状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    public void Show(bool isShow)
    {
        // Toggles the whole module, and hiding also clears any typed text.
        myGameObj.gameObject.SetActive(isShow);
        if (!isShow)
        {
            vTextInput.Text = "";
        }
    }

    /// <summary>
    /// 给组件注册事件
    /// </summary>
    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// 请求命令中间者
    /// </summary>
    protected override void RegisterMediator()
    {
        // Passes itself as the view component, so the mediator's constructor subscribes to the
        // callbacks above.
        AddMediator(new UIRoom2v2ChatMediator(UIRoom2v2ChatMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        // A reset leaves the panel hidden and its input empty.
        Show(false);
    }

}
