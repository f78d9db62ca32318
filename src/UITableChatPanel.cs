/*
 * Builds the single-table chat popup. OnCreate looks up the tab buttons and content areas in the
 * supplied LGuiRootMgr, and InitTableChat fills the emotion and quick-phrase lists. Every chat
 * choice goes through OnBtnEmotion, which hides the panel with a HideTableChat notification, sends
 * a sendTableChat request with a numeric message id, and files an analytics report chosen by the
 * id's range. Ids run 0–11 for the twelve emotions, 12–15 for the four hand buttons, and 16–30 for
 * the fifteen quick phrases.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Game.View;
using LGui;
public class UITableChatPanel : ModuleUI
{
    public const string UITableChatMediatorName = "UITableChatMediatorName";
    /// <summary>
    /// The index in this array is the message id sent for that emotion, so reordering entries
    /// changes the id sent for each icon.
    /// </summary>
    public string[] emotions = new string[]{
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
        "Icon_motion_stun",
         };
    /// <summary>
    /// A phrase's id is its index plus 16, which places it after the emotion and hand ids.
    /// </summary>
    public string[] texts = new string[]{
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
        "打错了怎么办",

     };

    public LGuiRootMgr tableChatMgr;
    public LGuiBase btnMotion;
    public LGuiBase btnQuick;
    /// <summary>
    /// The selected tab: 0 shows emotions and 1 shows quick phrases. RefreshBtnStatus derives all
    /// tab and content visibility from this value.
    /// </summary>
    public int ShowPage;

    public LGuiBase motionOff;
    public LGuiBase motionOn;
    public LGuiBase quickOff;
    public LGuiBase quickOn;

    public LGuiBase motionContent;
    public LGuiBase motionViewContent;
    public LGuiBase quickContent;
    public LGuiBase quickViewContent;
    public LGuiScrollView quickScrollView;

    public override void OnCreate(object arg)
    {
        // The argument must be an LGuiRootMgr; otherwise the as cast gives null and the next
        // lookup throws.
        tableChatMgr = arg as LGuiRootMgr;
        myGameObj = tableChatMgr.Get("M_Chat").gameObject;

        motionOff = tableChatMgr.Get("Off_1");
        motionOn = tableChatMgr.Get("On_1");
        quickOff = tableChatMgr.Get("Off_2");
        quickOn = tableChatMgr.Get("On_2");


        (tableChatMgr.Get("tx_cost") as LGuiText).Text = "每次200金币";

        btnMotion = tableChatMgr.Get("btn_Motion");
        btnMotion.AddOnClick(OnBtnMotion, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnQuick = tableChatMgr.Get("btn_Quick");
        btnQuick.AddOnClick(OnBtnQuick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);

        motionContent = tableChatMgr.Get("Motion");
        motionViewContent = tableChatMgr.Get("VContent_2");
        quickContent = tableChatMgr.Get("QuickChat");
        quickViewContent = tableChatMgr.Get("VContent_1");

        quickScrollView = tableChatMgr.Get("QuickChat_GridVScrollView") as LGuiScrollView;



        RefreshBtnStatus();

        var h1 = tableChatMgr.Get("Hand01");
        var h2 = tableChatMgr.Get("Hand02");
        var h3 = tableChatMgr.Get("Hand03");
        var h4 = tableChatMgr.Get("Hand04");

        // The hand buttons use fixed ids 12–15, directly after the twelve emotion ids. The
        // emotions array must keep twelve entries for the ranges in OnBtnEmotion to hold.
        h1.AddOnClick(OnBtnEmotion, 12, BtnAnimType.EmotionFX, ClickType.Open, SoundName.clickInterface);
        h2.AddOnClick(OnBtnEmotion, 13, BtnAnimType.EmotionFX, ClickType.Open, SoundName.clickInterface);
        h3.AddOnClick(OnBtnEmotion, 14, BtnAnimType.EmotionFX, ClickType.Open, SoundName.clickInterface);
        h4.AddOnClick(OnBtnEmotion, 15, BtnAnimType.EmotionFX, ClickType.Open, SoundName.clickInterface);
    }




    /// <summary>
    /// Any ShowPage value other than 0 or 1 hides both content areas and all four tab-state
    /// objects.
    /// </summary>
    private void RefreshBtnStatus()
    {
        motionOff.gameObject.SetActive(ShowPage == 1);
        motionOn.gameObject.SetActive(ShowPage == 0);
        quickOff.gameObject.SetActive(ShowPage == 0);
        quickOn.gameObject.SetActive(ShowPage == 1);
        motionContent.gameObject.SetActive(ShowPage == 0);
        quickContent.gameObject.SetActive(ShowPage == 1);
    }
    public void InitTableChat()
    {
        Show(true);

        // Existing children are destroyed first so that opening the panel repeatedly does not
        // stack duplicate entries.
        motionViewContent.DestroyChildren();
        for (int i = 0; i < emotions.Length; i++)
        {
            var mgr = LGuiGlobal.Mgr.CreateModule(motionViewContent, "Motions", 0, "");
            var newImage = mgr.Get("new image");
            newImage.GetComponent<LGuiImage>().ImageName = emotions[i];
            newImage.AddOnClick(OnBtnEmotion, i, BtnAnimType.EmotionFX, ClickType.Open, SoundName.clickInterface); ;

        }

        quickViewContent.DestroyChildren();
        // The scroll content is sized for one more row than there are phrases: (15 + 1) * 66 =
        // 1056.
        quickViewContent.transform.GetComponent<RectTransform>().sizeDelta = new UnityEngine.Vector2(0, (texts.Length + 1) * 66);//66= 62 + 4
        for (var i = 0; i < texts.Length; ++i)
        {
            var mgr = LGuiGlobal.Mgr.CreateModule(quickViewContent, "Tx_Chat", 0, "");
            mgr.Get("Tx_Word").GetComponent<LGuiText>().Text = texts[i];
            // The click is added to the row's root LGuiBase, so the whole row acts as the button.
            mgr.GetComponent<LGuiBase>().AddOnClick(OnBtnEmotion, i + 16, BtnAnimType.None, ClickType.Open, SoundName.clickInterface); ;

        }
    }


    private void OnBtnMotion(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowPage = 0;
        RefreshBtnStatus();
        MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)STKeys.al012).ToString(), null);
    }

    private void OnBtnQuick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ShowPage = 1;
        RefreshBtnStatus();
    }

    private void OnBtnEmotion(LGuiBase ReceiveObj, object Arguments, object backArg)
    {

        // This is sent first so that the mediator closes the panel before the chat request goes
        // out.
        ApplicationFacade.Instance.SendNotification("HideTableChat");
        // Arguments is the int registered with AddOnClick; unboxing fails for any other type.
        int emotionId = (int)Arguments;
        RequestTableChatData quditData = new RequestTableChatData();
        quditData.type = "text";
        quditData.msgId = emotionId;
        ApplicationFacade.Instance.SendNotification("sendTableChat", quditData);
        // Example: id 5 files an emotion report, 13 a hand report, and 20 (the fifth quick phrase)
        // a phrase report.
        if (emotionId < 12)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)STKeys.al020).ToString(), new List<string>() { emotionId.ToString() });
        }
        else if (emotionId < 16 && emotionId >= 12)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)STKeys.al001).ToString(), new List<string>() { emotionId.ToString() });
        }
        else if (emotionId >= 16)
        {
            MonoSingleton<TalnotiaSDK>.Instance.BIReport(((int)STKeys.al002).ToString(), new List<string>() { emotionId.ToString() });
        }
    }

    protected override void InitPanel()
    {
        this.Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// Showing always returns to the emotion tab; hiding leaves ShowPage as it was.
    /// </summary>
    public void Show(bool isShow)
    {
        if (isShow)
        {
            myGameObj.gameObject.SetActive(isShow);
            ShowPage = 0;
            RefreshBtnStatus();
        }
        else
        {
            myGameObj.gameObject.SetActive(isShow);
        }
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        this.AddMediator(new UITableChatMediator(UITableChatMediatorName, this));
    }

    public override void OnReset()
    {
        base.OnReset();
        Show(false);
        ShowPage = 0;
    }

}
