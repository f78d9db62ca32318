/*
 * Draws the panel that lists the winning tiles, each with a multiplier and a tile count. It also
 * holds an auto-win toggle and, in 2v2 rooms, self and partner tabs. OnCreate builds the module
 * and records the original sizes of the yellow and transparent backgrounds, and UpdateBgSize
 * computes every later resize as a change from those sizes. RefreshHuDetailInfo picks the layout:
 * an empty reset, one summed entry for long jipinghu lists, or one entry per tile with the
 * background grown to fit. The tabs set huTypePage for the mediator, and the auto toggle talks to
 * the game through facade notifications.
 */
using LGui;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全部胡牌和类型文字介绍
/// </summary>
public class UIHuInfoPanel : ModuleUI
{
    public const string UIHuInfoMediatorName = "UIHuInfoMediatorName";

    public int[] mjArray = new int[] { 2, 0, 1, 3 };

    public LGuiRootMgr huInfoMgr;

    public LGuiBase layoutParent;

    public LGuiBase btnAutoParent;
    public LGuiBase btnAuto;

    public LGuiText guohuTimes;

    private LGuiBase bg_touming;
    private LGuiBase bg_yellow;

    private LGuiBase selfBtnOn;
    private LGuiBase selfBtnOff;
    private LGuiBase friendBtnOn;
    private LGuiBase friendBtnOff;

    public Action OnShowSelfTingInfoCall;
    public Action OnShowFriendTingInfoCall;

    private float oldWidth;
    private float oldHeight;
    float maxWidth = 614f;
    private float oldToumingWidth;
    private float oldToumingHeight;

    public override void OnCreate(object arg)
    {
        LGuiRootMgr mgr = arg as LGuiRootMgr;
        // The module is created under the caller's "CenterRight" node, and its sorting layer is
        // reused for every entry created later.
        huInfoMgr = LGuiGlobal.Mgr.CreateModule(mgr.Get("CenterRight"), "M_Playing_Auto_2v2", 0, mgr.mSortingLayerName);//创建信息面板

        myGameObj = huInfoMgr.Get("M_Playing_Auto_2v2").gameObject;

        bg_touming = huInfoMgr.Get("di_touming");
        bg_yellow = huInfoMgr.Get("M_Playing_Auto");

        btnAutoParent = huInfoMgr.Get("btn_Auto");
        btnAuto = huInfoMgr.Get("bg_Auto");
        btnAuto.AddOnClick(OnBtnClick);

        huInfoMgr.Get("Tx_Auto").GetComponent<LGuiText>().Text = "自动胡牌";
        btn_Auto_on = huInfoMgr.Get("btn_Auto_on");
        btn_Auto_on.gameObject.SetActive(false);
        layoutParent = huInfoMgr.Get("Win");

        selfBtnOn = huInfoMgr.Get("btn_ziji_on");
        selfBtnOn.AddOnClick(OnSelfBtnOnClick);
        selfBtnOff = huInfoMgr.Get("btn_ziji_off");
        selfBtnOff.AddOnClick(OnSelfBtnOffClick);


        friendBtnOn = huInfoMgr.Get("btn_duiyou_on");
        friendBtnOn.AddOnClick(OnFriendBtnOnClick);
        friendBtnOff = huInfoMgr.Get("btn_duiyou_off");
        friendBtnOff.AddOnClick(OnFriendBtnOffClick);
        // All four tab buttons start hidden, and only InitHuInfo in a 2v2 match shows them.
        selfBtnOn.gameObject.SetActive(false);
        selfBtnOff.gameObject.SetActive(false);
        friendBtnOn.gameObject.SetActive(false);
        friendBtnOff.gameObject.SetActive(false);

        // These base sizes must be read before any resize, because UpdateBgSize measures growth
        // from them.
        oldWidth = bg_yellow.transform.GetComponent<RectTransform>().rect.width;
        oldHeight = bg_yellow.transform.GetComponent<RectTransform>().rect.height;

        oldToumingWidth = bg_touming.transform.GetComponent<RectTransform>().rect.width;
        oldToumingHeight = bg_touming.transform.GetComponent<RectTransform>().rect.height;

        Show(false);
    }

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
    }

    public bool isXueZhanWin;
    private bool Is2v2Match;
    public int huTypePage;

    /// <summary>
    /// Redraws only while the panel is visible, so refreshes sent to a hidden panel are dropped.
    /// </summary>
    public void RefreshHuInfo(HuPaiInfo huPaiInfo,string playMode="")
    {
        if (myGameObj.activeSelf)
        {
            RefreshHuDetailInfo(huPaiInfo,playMode);
        }
    }
    public bool isCloseBtnAutoHu ;
    public void InitHuInfo(HuPaiInfo huPaiInfo,bool is2v2Match=false,string playMode="")
    {
        Is2v2Match = is2v2Match;
        // A 2v2 match starts on the player's own tab. Outside 2v2 the tabs stay hidden and
        // huTypePage keeps its last value.
        if (Is2v2Match)
        {
            huTypePage = 0;
            selfBtnOn.gameObject.SetActive(true);
            selfBtnOff.gameObject.SetActive(false);
            friendBtnOn.gameObject.SetActive(false);
            friendBtnOff.gameObject.SetActive(true);
        }
        RefreshHuDetailInfo(huPaiInfo, playMode);
    }

    void RefreshHuDetailInfo(HuPaiInfo huPaiInfo,string playMode="")
    {
        // With no winning tiles, both backgrounds go back to their base size and all entries are
        // removed.
        if (huPaiInfo == null || huPaiInfo.hupaiDetails == null)//无听牌
        {
            float height = oldHeight;
            UpdateBgSize(oldWidth, height);
            layoutParent.DestroyChildren();
            return;
        }

        // A jipinghu hand with more than 13 winning entries is shown as one summary entry instead
        // of a grid.
        if (huPaiInfo.hupaiDetails.Count > 13 && playMode == "jipinghu")
        {
            InitHuAll(huPaiInfo);
            return;
        }
        InitExplicitlyTingInfo(huPaiInfo);
    }


    private void InitExplicitlyTingInfo(HuPaiInfo huPaiInfo)
    {
        // While isXueZhanWin is set by RefreshHeight, the base height is fixed at 170.
        float height = isXueZhanWin ? 170 : oldHeight;
        int num = 3;
        int lineMaxCount = 4;
        // Entries are laid out three per line for up to four lines (12 entries), and each further
        // group of up to four adds a 162-wide column. Example: 5 entries give lineCount 2,
        // lineCount2 0 and size (614, height + 96). 14 entries give lineCount 4, lineCount2
        // ceil(2/4) = 1 and size (776, height + 288). 2 entries give (oldWidth + 162, height).
        int lineCount = Mathf.CeilToInt(huPaiInfo.hupaiDetails.Count / (num * 1f));
        lineCount = huPaiInfo.hupaiDetails.Count > num * lineMaxCount ? lineMaxCount : lineCount;

        int lineCount2 = huPaiInfo.hupaiDetails.Count > num * lineMaxCount ? Mathf.CeilToInt((huPaiInfo.hupaiDetails.Count - num * lineMaxCount) / (lineMaxCount * 1f)) : 0;
        if (huPaiInfo.hupaiDetails.Count > num)
        {
            UpdateBgSize(maxWidth + 162 * lineCount2, height + (lineCount - 1) * 96);
        }
        else
        {
            UpdateBgSize(oldWidth + (huPaiInfo.hupaiDetails.Count - 1) * 162, height);
        }

        layoutParent.DestroyChildren();
        for (int i = 0; i < huPaiInfo.hupaiDetails.Count; i++)
        {
            LGuiRootMgr huInfoItem = LGuiGlobal.Mgr.CreateModule(layoutParent, "M_Win", 0, huInfoMgr.mSortingLayerName);
            HupaiDetail huDetail = huPaiInfo.hupaiDetails[i];
            // huData[0] picks the tile sprite, huData[1] fills the text before "倍" and huData[2]
            // the text before "张". The extra marker image is shown only when huData[2] is 0.
            string spriteName = "Rule" + huDetail.huData[0];
            huInfoItem.Get("Mahjong").GetComponent<LGuiImage>().ImageName = spriteName;
            huInfoItem.Get("Tx_Win1").GetComponent<LGuiText>().Text = "" + huDetail.huData[1];
            huInfoItem.Get("Tx_Win3").GetComponent<LGuiText>().Text = "倍";
            huInfoItem.Get("Tx_Win2").GetComponent<LGuiText>().Text = "" + huDetail.huData[2];
            huInfoItem.Get("Tx_Win4").GetComponent<LGuiText>().Text = "张";
            huInfoItem.Get("Mahjong_1").GetComponent<LGuiImage>().ImageName ="RuleUi_0";
            huInfoItem.Get("Mahjong_1").gameObject.SetActive(huDetail.huData[2] == 0);
        }
    }

    private void InitHuAll(HuPaiInfo huPaiInfo)
    {
        UpdateBgSize(oldWidth, oldHeight);
        layoutParent.DestroyChildren();
        LGuiRootMgr huInfoItem = LGuiGlobal.Mgr.CreateModule(layoutParent, "M_Win", 0, huInfoMgr.mSortingLayerName);

        // The summary entry shows only the sum of every entry's huData[2], moved right into the
        // place of the hidden multiplier text.
        int sum = 0;
        for (int i = 0; i < huPaiInfo.hupaiDetails.Count; i++)
        {
            sum += huPaiInfo.hupaiDetails[i].huData[2];
        }
        huInfoItem.Get("Mahjong").GetComponent<LGuiImage>().ImageName = "PlayingGUI_42";
        huInfoItem.Get("Tx_Win1").gameObject.SetActive(false);
        huInfoItem.Get("Tx_Win2").GetComponent<LGuiText>().Text = "" + sum;
        huInfoItem.Get("Tx_Win2").CachedRectTransform.anchoredPosition = new Vector2(30, 0);
        huInfoItem.Get("Mahjong_1").gameObject.SetActive(false);
    }

    public void CancelTuoGuan()
    {
        btn_Auto_on.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the win flag for the next height calculation and hides the auto-win button after a
    /// win.
    /// </summary>
    public void RefreshHeight(bool isWin)
    {
        isXueZhanWin = isWin;//设置是否血战胡牌
        btnAuto.gameObject.SetActive(!isWin);

        if (isCloseBtnAutoHu)
        {
            huInfoMgr.Get("btn_Auto").gameObject.SetActive(false);
        }
        else
        {
            huInfoMgr.Get("btn_Auto").gameObject.SetActive(!isWin);
        }
    }

    private LGuiBase btn_Auto_on;

    public void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Toggles the marker. Turning it off sends "SendTuoGuan"; turning it on sends
        // "SendSetTrustee" and then "HideHuInfo", which the mediator handles by hiding this panel.
        if (btn_Auto_on.gameObject.activeSelf)
        {
            btn_Auto_on.gameObject.SetActive(false);
            ApplicationFacade.Instance.SendNotification("SendTuoGuan");
        }
        else
        {
            btn_Auto_on.gameObject.SetActive(true);
            ApplicationFacade.Instance.SendNotification("SendSetTrustee");
            ApplicationFacade.Instance.SendNotification("HideHuInfo");
        }
    }


    private void OnSelfBtnOnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {

    }
    /// <summary>
    /// Switches to page 0 and swaps the on/off buttons, and the mediator's callback then redraws
    /// with the player's own info.
    /// </summary>
    private void OnSelfBtnOffClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        huTypePage = 0;
        selfBtnOn.gameObject.SetActive(true);
        selfBtnOff.gameObject.SetActive(false);
        friendBtnOn.gameObject.SetActive(false);
        friendBtnOff.gameObject.SetActive(true);

        if (OnShowSelfTingInfoCall != null)
        {
            OnShowSelfTingInfoCall();
        }
    }
    private void OnFriendBtnOnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {

    }
    /// <summary>
    /// Works like the self tab but for page 1, so the mediator redraws with the partner's info and
    /// only "RefreshFriendHuInfo" applies afterward.
    /// </summary>
    private void OnFriendBtnOffClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        huTypePage = 1;
        selfBtnOn.gameObject.SetActive(false);
        selfBtnOff.gameObject.SetActive(true);
        friendBtnOn.gameObject.SetActive(true);
        friendBtnOff.gameObject.SetActive(false);

        if (OnShowFriendTingInfoCall != null)
        {
            OnShowFriendTingInfoCall();
        }
    }

    /// <summary>
    /// Both backgrounds change by the amount the requested size differs from the base, and outside
    /// 2v2 the transparent one is a further 40 shorter. Example: a request of (oldWidth + 162,
    /// oldHeight) widens both by 162 and leaves the yellow height unchanged.
    /// </summary>
    private void UpdateBgSize(float width, float hight)
    {
        float addWidth = width - oldWidth;
        float addHight = hight - oldHeight;
        if (Is2v2Match)
        {
            bg_touming.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(addWidth + oldToumingWidth, addHight + oldToumingHeight);
        }
        else
        {
            bg_touming.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(addWidth + oldToumingWidth, addHight + oldToumingHeight-40);
        }

        bg_yellow.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(width, hight);
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIHuInfoMediator(UIHuInfoMediatorName, this));
    }

    /// <summary>
    /// Returns the panel to its first state: page 0, auto-win off, no win flag, hidden and with no
    /// entries.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        huTypePage = 0;
        btn_Auto_on.gameObject.SetActive(false);
        RefreshHeight(false);
        Show(false);
        layoutParent.DestroyChildren();
    }
}
