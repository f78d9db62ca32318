/*
 * Builds and fills a personal profile popup. OnCreate creates the "Personal_Main" module, caches
 * its widgets, adds one clickable icon for each entry of spIcon, and hides the panel.
 * ShowPersonInfo passes non-null info to InitPersonInfo. InitPersonInfo fills the shared header
 * (name, ID, coins, head texture, totals) and then picks one of two layouts: a main layout with
 * selectable pattern rows built from gameInfoList, or an in-game layout that shows only the mode
 * named by selectMode. The pattern rows, patternList, allListData and patternChildIndex all use
 * the same positions, so OnBtnPattern, RefreshPatternStatus and RefreshInfoMain read matching
 * entries. Magic icon clicks are passed on through OnBtnMagicClickCall, and closing is passed on
 * through CloseCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using Random = UnityEngine.Random;

public class UIPersonInfoPanel : BaseUI
{
    public const string UIPersonInfoMediatorName = "UIPersonInfoMediatorName";
    public const string Name = "UIPersonInfoPanel";
    public LGuiRootMgr personInfoMgr;
    public LGuiBase infoContent;
    public LGuiBase honerContent;//暂时未用到
    public LGuiBase headframContent;
    /// <summary>
    /// Row modules created under patternParent, in the same order as the stats are added to
    /// allListData, so position i in both lists refers to the same game mode.
    /// </summary>
    List<LGuiRootMgr> patternList = new List<LGuiRootMgr>();
    /// <summary>
    /// Tab labels matched by OnBtnLeftBar. The position of the matching label becomes ShowPage, and
    /// infoContent is visible only while ShowPage is 0.
    /// </summary>
    public string[] toggleName = new string[] { "资料" };
    public LGuiBase infoMain;
    public LGuiBase patternParent;
    public LGuiText txPattern_1;
    public LGuiText txPattern_2;
    public LGuiText txPattern_3;
    public LGuiText txPattern_4;
    public LGuiBase mahjongContent;
    public LGuiBase btnRank;
    public LGuiText txAllGame_main;
    public LGuiText txWinRate_main;
    public LGuiBase magicContent;
    public LGuiBase infoInGame;
    public LGuiText txGameType;
    public LGuiText txSingleAllGame;
    public LGuiText txSingleWinRate;
    public LGuiText txAllGame_inGame;
    public LGuiText txWinRate_inGame;
    public LGuiText userName;
    public LGuiText txJinbi;
    public LGuiImage iconHead;
    public LGuiBase level;
    public LGuiBase btnChangeModel_1;
    public LGuiBase btnChangeModel_2;
    public LGuiText txUserId;
    public LGuiText txPei;//配
    public LGuiText txShuang;//双
    LGuiBase Icon_pei_1;//配
    LGuiBase Icon_shuang_1;//双
    public LGuiBase Content;//主Rect
    /// <summary>
    /// Per-mode stats in the order their pattern rows were created. OnBtnPattern indexes this list
    /// with a row's click argument. Show(false) replaces it with a new empty list.
    /// </summary>
    public List<InfoListData> allListData = new List<InfoListData>();
    public int targetUserId;
    public int ShowPage;
    /// <summary>
    /// Image names for the magic icons built in OnCreate. An icon's position here plus 32 is the
    /// value later passed to OnBtnMagicClickCall.
    /// </summary>
    public string[] spIcon = new string[] { "Magic_Boom", "Magic_Cuizi", "Magic_Egg", "Magic_Rose", "Magic_Rock", "Magic_Shit", "Magic_Bixin", "Magic_Moneygun" };
    /// <summary>
    /// Maps playMode keys to display labels. InitPersonInfo logs an error and stops when a mode is
    /// missing here, so every mode the server can send needs an entry added in OnCreate.
    /// </summary>
    private Dictionary<string, string> DicPlayMode = new Dictionary<string, string>();
    public Action<int> OnBtnMagicClickCall;

    private static float mSelectedOffsetY = 0.025f;
    /// <summary>
    /// Computed once at type initialization: 0.025 + 0.01 = 0.035.
    /// </summary>
    private static float mBoxY = mSelectedOffsetY + 0.01f;
    /// <summary>
    /// Static, so all instances share it. It holds the original Tx_Cost text, which InitPersonInfo
    /// passes to string.Format with chatChip as the only argument.
    /// </summary>
    private static string m_Tx_CostTemplate = "";

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // The "as" cast leaves startEndParam null when showArg is not a PersonInfoParam.
        startEndParam = createUIMsg.showArg as PersonInfoParam;
        DicPlayMode["xueliu"] = "血流";
        DicPlayMode["xuezhan"] = "血战";
        DicPlayMode["erren"] = "二人";
        DicPlayMode["jipinghu"] = "广东";
        DicPlayMode["dazhong"] = "大众";
        DicPlayMode["huaibei"] = "淮北";
        DicPlayMode["beifangtuidaohu"] = "推倒胡";
        DicPlayMode["xueliuhongzhong"] = "血流红中";
        DicPlayMode["guiyang"] = "贵阳捉鸡";
        personInfoMgr = LGuiGlobal.Mgr.CreateModule(Root, "Personal_Main", 0, SortingLayerName);
        // Read before InitPersonInfo overwrites Tx_Cost, so every later format call starts from
        // the untouched template.
        m_Tx_CostTemplate = (personInfoMgr.Get("Tx_Cost") as LGuiText).Text;
        personInfoMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
        Content = personInfoMgr.Get("Content").SetTweenType(LGui.TweenType.PopUp);
        infoContent = personInfoMgr.Get("Info");
        // Must run after infoContent is assigned. ShowPage is still 0 here, so the info page
        // shows.
        RefreshBtnStatus();
        //资料
        userName = personInfoMgr.Get("Name_1") as LGuiText;
        txJinbi = personInfoMgr.Get("Tx_Jinbi_1") as LGuiText;
        iconHead = personInfoMgr.Get("name_headicon") as LGuiImage;
        HeadBG = personInfoMgr.Get("HeadBG");
        // The overlay starts hidden. The head icon click set in InitPersonInfo shows it, and a
        // click on the overlay itself hides it again.
        HeadBG.gameObject.SetActive(false);
        HeadBG.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            HeadBG.gameObject.SetActive(false);
        },
        null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
        Icon_pei_1 = personInfoMgr.Get("Icon_pei_1");
        Icon_pei_1.gameObject.SetActive(false);
        Icon_shuang_1 = personInfoMgr.Get("Icon_shuang_1");
        Icon_shuang_1.gameObject.SetActive(false);
        txUserId = personInfoMgr.Get("Tx_ID") as LGuiText;
        txPei = personInfoMgr.Get("Tx_pei_1") as LGuiText;
        txShuang = personInfoMgr.Get("Tx_shuang_1") as LGuiText;

        infoMain = personInfoMgr.Get("Info_Main");
        patternParent = personInfoMgr.Get("patterns");
        txPattern_1 = personInfoMgr.Get("Tx_Pattern1_1") as LGuiText;
        txPattern_2 = personInfoMgr.Get("Tx_Pattern2_1") as LGuiText;
        txPattern_3 = personInfoMgr.Get("Tx_Pattern3_1") as LGuiText;
        txPattern_4 = personInfoMgr.Get("Tx_Pattern4_1") as LGuiText;
        mahjongContent = personInfoMgr.Get("Mahjong");
        txAllGame_main = personInfoMgr.Get("Tx_Total_num_01") as LGuiText;
        txWinRate_main = personInfoMgr.Get("Tx_Win_num_01") as LGuiText;
        txAllGame_inGame = personInfoMgr.Get("Tx_Total_num") as LGuiText;
        txWinRate_inGame = personInfoMgr.Get("Tx_Win_num") as LGuiText;
        magicContent = personInfoMgr.Get("HContent");
        // Each icon is a new Magic_Icon module under magicContent, and its click argument is 32 +
        // i. For example, "Magic_Rose" at position 3 sends 35.
        for (int i = 0; i < spIcon.Length; i++)
        {
            LGuiBase lg = LGuiGlobal.Mgr.CreateModule(magicContent, "Magic_Icon").Get("new image");
            lg.GetComponent<LGuiImage>().ImageName = spIcon[i];
            lg.AddOnClick(OnBtnMagic, 32 + i, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
        }

        infoInGame = personInfoMgr.Get("Info_InGame");
        txGameType = personInfoMgr.Get("Tx_Xuezhan_2") as LGuiText;
        txSingleAllGame = personInfoMgr.Get("Tx_All1_1_2_1") as LGuiText;
        txSingleWinRate = personInfoMgr.Get("Tx_All2_1_2_1_1") as LGuiText;
        personInfoMgr.Get("Tx_All2_3").gameObject.SetActive(false);
        // Both card counters start at "0" until RefreshCard receives bag data.
        txShuang.Text = "0";
        txPei.Text = "0";
        // Hides the panel and resets ShowPage and allListData, so the panel stays hidden until it
        // is shown.
        Show(false);
    }

    /// <summary>
    /// Resets both counters to "0", then scans every bag entry. Item kind 4515 writes its count to
    /// txPei, and 4513 writes its count to txShuang. If a kind appears more than once, the last
    /// entry wins; if it is absent, the counter stays "0".
    /// </summary>
    public void RefreshCard(BagData bagData)
    {
        txShuang.Text = "0";
        txPei.Text = "0";
        for (int i = 0; i < bagData.details.Count; i++)
        {
            if (bagData.details[i].itemKindId == 4515)
            {
                txPei.Text = bagData.details[i].itemNum.ToString();
            }
            if (bagData.details[i].itemKindId == 4513)
            {
                txShuang.Text = bagData.details[i].itemNum.ToString();
            }
        }
    }

    /// <param name="sourceType">0企业入口1商城特殊类型2房间内特殊类型3item-倍数4item-成就 5推荐牌谱 6推荐列表</param>
    public void ShowPersonInfo(UserDetailInfo userDetailInfo, string selectMode, int sourceType)
    {
        // Null info is ignored, and the panel keeps whatever it showed before.
        if (null != userDetailInfo)
        {
            InitPersonInfo(userDetailInfo, selectMode, sourceType);
        }
    }
    /// <summary>
    /// 面板赋值
    /// </summary>
    public void InitPersonInfo(UserDetailInfo userDetailInfo, string selectMode, int sourceType)
    {
        //cost
        (personInfoMgr.Get("Tx_Cost") as LGuiText).Text = string.Format(m_Tx_CostTemplate, userDetailInfo.chatChip);
        // The header fields are filled first, before branching on isMain, so both layouts share
        // the same header values.
        txUserId.Text = "ID:" + userDetailInfo.reqUserId;
        string headIconUrl = userDetailInfo.udata.purl;
        // Inverts the sex flag: udata.sex == 0 gives sex 1 and selects DetailAtlas_26; any other
        // value gives 0 and selects DetailAtlas_19.
        int sex = userDetailInfo.udata.sex == 0 ? 1 : 0;
        string sexImageName = "";
        if (sex != 0)
        {
            sexImageName = "DetailAtlas_26";
        }
        else
        {
            sexImageName = "DetailAtlas_19";
        }
        (personInfoMgr.Get("icon_Sex_1") as LGuiImage).ImageName = sexImageName;
        bool isSelf = userDetailInfo.userId == userDetailInfo.reqUserId;
        bool isReq = userDetailInfo.userId == userDetailInfo.reqUserId;
        // Uses the main layout when userId equals reqUserId, or for any sourceType other than 0
        // and 1. For example, another user opened with sourceType 1 gets the in-game layout, while
        // sourceType 5 gets the main layout.
        bool isMain = isSelf || !(sourceType == 0 || sourceType == 1);
        infoMain.gameObject.SetActive(isMain);
        infoInGame.gameObject.SetActive(!isMain);
        // Stored so the head icon click below can receive it as its argument.
        targetUserId = userDetailInfo.reqUserId;
        userName.Text = GameUtility.FilterChar(userDetailInfo.udata.name);
        personInfoMgr.Get("Icon_zuanshi_1").gameObject.SetActive(false);
        txAllGame_inGame.Text = "" + userDetailInfo.totalGameCnt;
        txAllGame_main.Text = "" + userDetailInfo.totalGameCnt;
        #region log
        // Zero games shows "0%" without dividing. Otherwise the decimal cast avoids integer
        // division: 7 wins in 12 games gives 58.333…, rounded to "58.33%".
        if (userDetailInfo.totalGameCnt == 0)
        {
            txWinRate_inGame.Text = "0%";
            txWinRate_main.Text = "0%";
        }
        else
        {
            txWinRate_inGame.Text = (Math.Round((decimal)userDetailInfo.totalWinCnt / userDetailInfo.totalGameCnt * 100, 2)) + "%";
            txWinRate_main.Text = (Math.Round((decimal)userDetailInfo.totalWinCnt / userDetailInfo.totalGameCnt * 100, 2)) + "%";
        }
        #endregion

        txJinbi.Text = userDetailInfo.udata.chip;
        // The click argument is targetUserId. Ids below 10000 also send BI event 21026 with that
        // id, and every click shows HeadBG.
        iconHead.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            int uid = (int)Arguments;
            if (uid < 10000)
            {
                MonoSingleton<TalnotiaSDK>.Instance.BIReport(21026.ToString(), new List<string>() { uid.ToString() });
            }
            HeadBG.gameObject.SetActive(true);
        }, targetUserId, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);

        // The texture arrives through a callback. When both the texture and iconHead are non-null,
        // the texture is copied to iconHead and to the "Head" image, and the parent's LGuiImageEx
        // is notified. Otherwise only a warning is logged.
        Singleton<GameTableMgr>.instance.LoadIcon(headIconUrl, delegate (UnityEngine.Texture texture)
        {
            if (iconHead != null && texture != null)
            {
                iconHead.Texture = texture;
                (personInfoMgr.Get("Head") as LGuiImage).Texture = texture;
                iconHead.transform.parent.GetComponent<LGuiImageEx>().OnImageChange();
            }
            else
            {
                Debug.LogWarning("load pic fail:" + headIconUrl);
            }
        });
        if (isMain)
        {
            // The two card icons appear only when the panel shows the requester's own data.
            Icon_pei_1.gameObject.SetActive(isReq);
            Icon_shuang_1.gameObject.SetActive(isReq);
            // Old rows are destroyed and patternList is cleared before rebuilding, so patternList
            // holds only the rows created below.
            patternParent.DestroyChildren();
            patternList.Clear();
            // With no game data, one default row labelled with the "xueliu" mode is shown at index
            // 0, with zero stats and "暂无" for the best pattern. Its click is bound to the Pick_On
            // child.
            if (userDetailInfo.gameInfoList.Count == 0)
            {
                LGuiRootMgr patternMgr = LGuiGlobal.Mgr.CreateModule(patternParent, "Pattern");
                patternList.Add(patternMgr);
                patternMgr.Get("Pattern_Pick_On").AddOnClick(OnBtnPattern, 0, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
                //默认值
                LGuiText tx1 = patternMgr.Get("Tx_Pattern_Pick_On") as LGuiText;
                LGuiText tx2 = patternMgr.Get("Tx_Pattern_Pick_Off") as LGuiText;
                tx1.Text = DicPlayMode["xueliu"];
                tx2.Text = DicPlayMode["xueliu"];
                txPattern_1.Text = "0";
                txPattern_2.Text = "0%";
                txPattern_3.Text = "暂无";
                txPattern_4.Text = "0";
                patternChildIndex = 0;
                RefreshPatternStatus();
            }
            else
            {
                // data is the entry matching selectMode. maxIndex and maxChildIndex track the
                // entry with the most games, and patternChildMax is the position of the next row.
                InfoListData data = null;
                int maxIndex = 0;
                int maxCount = 0;
                int patternChildMax = 0;
                int maxChildIndex = 0;
                for (int i = 0; i < userDetailInfo.gameInfoList.Count; i++)
                {
                    // An unknown mode logs an error and leaves the method. Rows built so far stay
                    // in place, but no stats are shown and no selection is highlighted.
                    if (!DicPlayMode.ContainsKey(userDetailInfo.gameInfoList[i].playMode))
                    {
                        Debug.LogError("请配置 DicPlayMode：" + userDetailInfo.gameInfoList[i].playMode);
                        return;
                    }
                    //添加牌谱列表
                    LGuiRootMgr patternMgr = LGuiGlobal.Mgr.CreateModule(patternParent, "Pattern");
                    patternList.Add(patternMgr);
                    // The row's click argument is its own position, which is also its position in
                    // allListData.
                    patternMgr.GetComponent<LGuiBase>().AddOnClick(OnBtnPattern, patternChildMax, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
                    (patternMgr.Get("Tx_Pattern_Pick_On") as LGuiText).Text = DicPlayMode[userDetailInfo.gameInfoList[i].playMode];
                    (patternMgr.Get("Tx_Pattern_Pick_Off") as LGuiText).Text = DicPlayMode[userDetailInfo.gameInfoList[i].playMode];

                    //添加当局游戏信息
                    if (userDetailInfo.gameInfoList[i].gameCnt > maxCount)
                    {
                        maxIndex = i;
                        maxChildIndex = patternChildMax;
                        maxCount = userDetailInfo.gameInfoList[i].gameCnt;
                    }
                    if (selectMode != null)
                    {
                        if (selectMode == userDetailInfo.gameInfoList[i].playMode)
                        {
                            data = userDetailInfo.gameInfoList[i];
                            patternChildIndex = patternChildMax;
                        }
                    }
                    allListData.Add(userDetailInfo.gameInfoList[i]);
                    patternChildMax++;
                }
                // Without a selectMode match, the most-played mode is shown. For example, game
                // counts 3, 10, 10 select the second row.
                if (data == null)
                {
                    data = userDetailInfo.gameInfoList[maxIndex];
                    patternChildIndex = maxChildIndex;
                }
                RefreshInfoMain(data);
                RefreshPatternStatus();
            }
        }
        else
        {
            // In-game layout: the card icons are hidden, and only the stats for selectMode are
            // shown.
            Icon_pei_1.gameObject.SetActive(false);
            Icon_shuang_1.gameObject.SetActive(false);
            string mode = selectMode;
            // selectMode must be non-null here, because Dictionary.ContainsKey throws
            // ArgumentNullException on a null key.
            if (!DicPlayMode.ContainsKey(mode))
            {
                Debug.LogError("请配置 DicPlayMode：" + mode);
                return;
            }
            InfoListData data = null;
            // Takes the first entry whose playMode equals selectMode. If none matches, data stays
            // null and the stats show zero.
            for (int i = 0; i < userDetailInfo.gameInfoList.Count; i++)
            {
                if (selectMode == userDetailInfo.gameInfoList[i].playMode)
                {
                    mode = userDetailInfo.gameInfoList[i].playMode;
                    data = userDetailInfo.gameInfoList[i];
                    break;
                }
            }
            txGameType.Text = DicPlayMode[mode];
            txSingleAllGame.Text = data == null ? "0" : "" + data.gameCnt;
            // Zero wins or zero games short-circuits to "0%" before the division, which also
            // prevents dividing by zero.
            if (data == null || data.winCnt == 0 || data.gameCnt == 0)
            {
                txSingleWinRate.Text = "0%";
            }
            else
            {
                txSingleWinRate.Text = (Math.Round((decimal)data.winCnt / data.gameCnt * 100, 2)) + "%";
            }
        }
    }

    /// <summary>
    /// Updates only the coin text and leaves the other fields as they are.
    /// </summary>
    public void RefreshTxt(string coin)
    {
        txJinbi.Text = coin;
    }

    /// <summary>
    /// Position of the highlighted row in patternList. InitPersonInfo and OnBtnPattern set it
    /// before calling RefreshPatternStatus.
    /// </summary>
    public int patternChildIndex;
    /// <summary>
    ///选择牌谱
    /// </summary>
    private void OnBtnPattern(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The row's position, bound when the row was created.
        int index = (int)Arguments;
        if (allListData.Count == 0)
        {
            Debug.LogWarning("allListData.Count is 0");
            return;
        }
        // Set before both refreshes, because RefreshPatternStatus reads it.
        patternChildIndex = index;
        RefreshInfoMain(allListData[index]);
        RefreshPatternStatus();
    }

    /// <summary>
    /// 刷新牌谱选中状态
    /// </summary>
    void RefreshPatternStatus()
    {
        // In the selected row, the Pick_On button and on-text are visible. Every other row shows
        // only its off-text.
        for (int i = 0; i < patternList.Count; i++)
        {
            patternList[i].Get("Pattern_Pick_On").gameObject.SetActive(i == patternChildIndex);
            patternList[i].Get("Tx_Pattern_Pick_On").gameObject.SetActive(i == patternChildIndex);
            patternList[i].Get("Tx_Pattern_Pick_Off").gameObject.SetActive(i != patternChildIndex);
        }
    }

    /// <summary>
    /// 刷新牌谱具体内容
    /// </summary>
    void RefreshInfoMain(InfoListData infoListData)
    {
        // Clears the previously drawn tiles first, so switching modes never leaves an old hand on
        // screen.
        mahjongContent.DestroyChildren();
        txPattern_1.Text = "" + infoListData.gameCnt;
        if (infoListData.gameCnt == 0)
        {
            txPattern_2.Text = "0%";
        }
        else
        {
            txPattern_2.Text = (Math.Round((decimal)infoListData.winCnt / infoListData.gameCnt * 100, 2)) + "%";
        }
        // A best hand is shown only when maxBeishu is positive and maxFanPattern is non-empty. In
        // that case the tiles are also drawn into mahjongContent; otherwise the placeholders are
        // shown.
        if (infoListData.maxBeishu <= 0 || infoListData.maxFanPattern == "")
        {
            txPattern_3.Text = "暂无";
            txPattern_4.Text = "0";
        }
        else
        {
            txPattern_3.Text = infoListData.maxFanPattern;
            txPattern_4.Text = "" + infoListData.maxBeishu;

            //画牌
            GameUtility.DrawTiles(infoListData.maxBeishuTiles, new TileDrawData(
                mahjongContent.transform,
                1.3f,
                GameConstDef.MjSize.x * 700f,
                600f,
                14f,
                -215f,
                Vector3.zero,
                Vector3.zero,
                Vector3.zero,
                Vector3.zero,
                Vector3.zero,
                Vector3.zero,
                new Vector3(0, 17, -70),
                new Vector3(0, 0, -50),
                new Vector3(50, 0, 0)
            ), true, false);
        }
    }
    /// <summary>
    /// For each entry in laiziTiles equal to tile, calls ShowLaiziTag(5, 1.1f) on mj's MJItem, so
    /// duplicate entries make the call once per match. A null list or a missing MJItem does
    /// nothing.
    /// </summary>
    private void JudgeShowLaizi(MaxBeishuTilesData maxBeishuTilesData, int tile, GameObject mj)
    {
        if (maxBeishuTilesData.laiziTiles != null)
        {
            for (int j = 0; j < maxBeishuTilesData.laiziTiles.Count; j++)
            {
                if (maxBeishuTilesData.laiziTiles[j] == tile)
                {
                    var mjItem = mj.GetComponent<MJItem>();
                    if (mjItem != null)
                    {
                        mjItem.ShowLaiziTag(5, 1.1f);
                    }
                }
            }
        }
    }

    private void OnBtnMagic(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Forwards the icon value bound in OnCreate (32 + position in spIcon).
        OnBtnMagicClickCall?.Invoke((int)Arguments);
    }

    private void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        CloseCommon();
    }

    private void OnBtnLeftBar(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The argument is a tab label. A label not found in toggleName leaves ShowPage unchanged.
        string value = (string)Arguments;
        for (int i = 0; i < toggleName.Length; i++)
        {
            if (value == toggleName[i])
            {
                ShowPage = i;
                RefreshBtnStatus();
                return;
            }
        }
    }
    public void RefreshBtnStatus()
    {
        // Only page 0 exists in toggleName, and infoContent is the page it toggles.
        infoContent.gameObject.SetActive(ShowPage == 0);
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void CloseCommon()
    {
        // Hides the panel first, which also resets the page and stats list, then notifies
        // CloseCallBack.
        Show(false);
        CloseCallBack?.Invoke();
    }

    public Action CloseCallBack; //关闭瞬时回调

    protected override void InitPanel()
    {
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    public override void Show()
    {
        // After the base show, turns EventStop on and calls StopEvent.
        base.Show();
        EventStop.gameObject.SetActive(true);
        StopEvent();
    }

    /// <summary>
    /// Works through UIManager by Name rather than on this instance directly. Hiding also resets
    /// ShowPage to 0 and replaces allListData; showing replays Content's pop-up tween.
    /// </summary>
    public void Show(bool isShow)
    {
        if (isShow)
        {
            UIManager.ShowUI(Name);
        }
        else
        {
            UIManager.HideUI(Name);
        }

        if (!isShow)
        {
            ShowPage = 0;
            RefreshBtnStatus();
            allListData = new List<InfoListData>();
        }
        else
        {
            Content.PlayTween();
        }
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIPersonInfoMediator(UIPersonInfoMediatorName, this));
    }
    public override void OnReset()
    {
        base.OnReset();
        // Clears the viewed user id together with the base reset.
        targetUserId = 0;
    }

    public Action OnDisposeCallback;
    public PersonInfoParam startEndParam;
    private LGuiBase HeadBG;
    public override void BeforeDispose()
    {
        // Runs the dispose callback before the base teardown.
        OnDisposeCallback?.Invoke();
        base.BeforeDispose();
    }

    public override int TypeZ()
    {
        return 9000;
    }
}
