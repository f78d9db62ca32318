/*
 * Builds and updates the four player head widgets on the game table: OnCreate picks four anchors
 * from the panel manager, CreateHead builds one head module per local seat (1 to 4, stored at
 * index seat minus 1), and the other methods change money, score, state badges, chat bubbles and
 * effects on those modules. OnCreate must run first, and CreateHead must have built a seat's head
 * before the methods that read it without a check. headSitData, remainMoney and liuGuangDic hold
 * the per-seat state, while fxObjs, tempEmotionPrefab, emotionDestroyTimer and mySequence track
 * live effects so OnReset can release them. Many methods end by reporting a named step to
 * TransMgr.TransCompleted, either at once or from a timer.
 */
using DG.Tweening;
using LGui;
using System;
using System.Collections.Generic;
using UnityEngine;
using static LGui.LGuiText;

/// <summary>
/// 游戏场景 玩家头像界面
/// </summary>
public class UIUserInfoPanel : ModuleUI
{
    public new const string UIUserInfoMediatorName = "UIUserInfoMediatorName";
    /// <summary>
    /// Anchored positions for the four head modules, indexed by local seat minus one; CreateHead
    /// applies the entry for a seat every time it runs.
    /// </summary>
    public Vector2[] headIconPosi = {
        new Vector2(660f, 340f),//右上家
        new Vector2(522f, 264f),//自己 
        new Vector2(789f, 102f),//左下家
        new Vector2(660f, 268f)//中间 
    };

    /// <summary>
    /// Layout used when IsRoom2v2Match is set; only slot 2 differs, with its x at 920 instead of
    /// 789.
    /// </summary>
    public Vector2[] headIcon2v2Posi = {
        new Vector2(660f, 340f),//右上家
        new Vector2(522f, 264f),//自己 
        new Vector2(920f, 102f),//左下家
        new Vector2(660f, 268f)//中间 
    };

    public Vector2[] GetHeadIconPos
    {
        get
        {
            // Read only when a head is positioned, so switching IsRoom2v2Match affects a head at
            // its next CreateHead, ChangeHeadPosForHorse or ResetHeadPos.
            return IsRoom2v2Match ? headIcon2v2Posi : headIconPosi;
        }
    }

    public bool IsRoom2v2Match = false;


    private LGuiRootMgr gameUIPanelMgr;

    /// <summary>
    /// Parent anchors for the four heads, filled in OnCreate in local-seat order, so index 0 is the
    /// own seat.
    /// </summary>
    public LGuiBase[] headIconParentList = new LGuiBase[4];
    /// <summary>
    /// One slot per local seat, filled with empty records in OnCreate; the head module inside stays
    /// null until CreateHead builds it and is then reused, also across OnReset.
    /// </summary>
    public HeadSitData[] headSitData = new HeadSitData[4];
    /// <summary>
    /// Keyed by the 1-based local seat id, unlike the zero-based arrays; holds one effect object
    /// per head, created hidden by CreateHead and destroyed in OnReset.
    /// </summary>
    private Dictionary<int, GameObject> liuGuangDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Last money value written per seat by the list overload of RefreshTxMoney; a delta update
    /// adds to this, so it starts from 0 rather than from the coin shown by CreateHead or the
    /// ChargeData overload.
    /// </summary>
    private float[] remainMoney = new float[4];

    /// <summary>
    /// Single slot shared by all seats for the current motion emotion (ids 0 to 11); showing a new
    /// one despawns the previous one first.
    /// </summary>
    public GameObject tempEmotionPrefab;
    /// <summary>
    /// Timer that despawns tempEmotionPrefab; kept outside AddTimer so PlayGameEmotion and OnReset
    /// can cancel it.
    /// </summary>
    public Timer emotionDestroyTimer;


    /// <summary>
    /// Raised with the PlayerData bound to a head when that head's di_Headicon node is clicked.
    /// </summary>
    public Action<object> BtnHeadClickCall;
    /// <summary>
    /// Raised with the 1-based seat and the message id for every message id of 16 or more.
    /// </summary>
    public Action<int, int> OnPlayChatTxtSoundCall;
    /// <summary>
    /// Raised by CreateHead for the own seat with the value of GetOwnHeadRightBorderRatio.
    /// </summary>
    public Action<float> RefreshLeftRatioCallBack;

    /// <summary>
    /// Most recent magic-emotion tween; each PlayMagicEmotion call overwrites it, so OnReset kills
    /// only the latest one.
    /// </summary>
    Sequence mySequence;

    /// <summary>
    /// Spawned effects still alive, so OnReset can despawn whatever their timers have not yet
    /// removed.
    /// </summary>
    List<Transform> fxObjs = new List<Transform>();

    /// <summary>
    /// Parallel to magicFlyEmotions: the entry at msgId minus 32 is shown where the flying effect
    /// lands.
    /// </summary>
    string[] magicStaticEmotions = {
                "Avatar/Magic/Fx_Magic_Boom",
                "Avatar/Magic/Fx_Magic_Cuizi",
                "Avatar/Magic/Fx_Magic_Egg",
                "Avatar/Magic/Fx_Magic_Rose",
                "Avatar/Magic/Fx_Magic_Banzhuan",
                "Avatar/Magic/Fx_Magic_Dabian",
                "Avatar/Magic/Fx_Magic_Bixin",
                "Avatar/Magic/Fx_Magic_Coingun"
            };
    /// <summary>
    /// Effects that travel between heads, indexed by msgId minus 32, so valid ids are 32 to 39.
    /// </summary>
    string[] magicFlyEmotions = {
                "Avatar/Magic/Fx_Magic_Boom_Fly",
                "Avatar/Magic/Fx_Magic_Cuizi_Fly",
                "Avatar/Magic/Fx_Magic_Egg_Fly",
                "Avatar/Magic/Fx_Magic_Rose_Fly",
                "Avatar/Magic/Fx_Magic_Banzhuan_Fly",
                "Avatar/Magic/Fx_Magic_Dabian_Fly",
                "Avatar/Magic/Fx_Magic_Bixin_Fly",
                "Avatar/Magic/Fx_Magic_Coingun_Fly"
            };
    /// <summary>
    /// Keys are node names inside a head module and values are the image names ResetUserState
    /// assigns to them; SetUserState matches a UserState by the entry's position in enumeration.
    /// </summary>
    public Dictionary<string, string> UserStateName = new Dictionary<string, string>()
        {
            { "Tingpai","PlayingGUI_tingpaitishi" },
            { "Guohu","PlayingGUI_chijihutishi" },
            { "Dianpao","PlayingGUI_dianpaotishi" },
            { "Zimo","PlayingGUI_zimotishi" },
            { "Chihu","PlayingGUI_chihutishi" },
        };

    protected override void InitPanel()
    {
    }

    //玩家的头像右边界占屏幕宽的比例
    public float GetOwnHeadRightBorderRatio()
    {
        // The formula adds half the canvas width, treating the mask's anchored x as measured from
        // the canvas centre; it needs the own seat's head to exist.
        Vector2 canvasSize = LGuiGlobal.CanvasRectTransform.sizeDelta;
        RectTransform rectTransform = headSitData[0].headIconMgr.Get("Headicon_Mask").GetComponent<RectTransform>();

        // Right edge is anchored x plus half the mask width, shifted to a left origin and divided
        // by canvas width; e.g. canvas 1920, x -600, width 200 gives (-600 + 100 + 960) / 1920,
        // about 0.24.
        return ((rectTransform.anchoredPosition +
            new Vector2(rectTransform.sizeDelta.x / 2, 0)).x + canvasSize.x / 2) / canvasSize.x;
    }

    public override void OnCreate(object arg)
    {
        // arg must be the game panel's LGuiRootMgr; besides the anchors, its sorting layer name
        // and its Center node are used later.
        gameUIPanelMgr = arg as LGuiRootMgr;
        headIconParentList[0] = gameUIPanelMgr.Get("BottomLeft");
        headIconParentList[1] = gameUIPanelMgr.Get("CenterRight");
        headIconParentList[2] = gameUIPanelMgr.Get("TopCenter");
        headIconParentList[3] = gameUIPanelMgr.Get("CenterLeft");
        // Every slot gets an empty record here, so later methods read the slot's fields directly
        // and check only the head module.
        for (int i = 0; i < headSitData.Length; i++)
        {
            headSitData[i] = new HeadSitData();
        }
    }

    public void HideHead(int localSeatId)
    {
        // localSeatId is 1-based; values outside 1 to 4 throw IndexOutOfRangeException.
        int index = localSeatId - 1;
        if (headSitData[index].headIconMgr != null)
        {
            headSitData[index].headIconMgr.gameObject.SetActive(false);
        }
    }

    public void CreateHead(int localSeatId, PlayerData playerData)
    {
        LGuiRootMgr headIconMgr = null;
        int index = localSeatId - 1;
        if (headSitData[index].headIconMgr == null)
        {
            // The module is built only on the first call for a seat and given FX sorting order 900
            // on layer Main; later calls reuse it.
            headSitData[index].headIconMgr = LGuiGlobal.Mgr.CreateModule(headIconParentList[index], "playing_Headicon", 0, gameUIPanelMgr.mSortingLayerName);
            Singleton<UIManager>.instance.SetFxOrder(headSitData[index].headIconMgr.gameObject, 900, "Main");
        }
        headIconMgr = headSitData[index].headIconMgr;
        // Position is reapplied on every call, taken from the table chosen by IsRoom2v2Match.
        headIconMgr.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = GetHeadIconPos[index];
        headIconMgr.gameObject.SetActive(true);

        LGuiImage icon_HeadIcon = headIconMgr.Get("icon_HeadIcon") as LGuiImage;
        LGuiText tx_Money = headIconMgr.Get("Tx_money") as LGuiText;
        //显示头像
        Singleton<GameTableMgr>.instance.LoadIcon(playerData.pic, (texture) =>
            {
                // The texture callback may arrive later; a null texture or a destroyed icon only
                // logs a warning and leaves the old image.
                if (texture != null && icon_HeadIcon != null)
                {
                    icon_HeadIcon.Texture = texture;
                    LGuiImageEx logEx = icon_HeadIcon.transform.parent.GetComponent<LGuiImageEx>();
                    if (logEx != null)
                    {
                        logEx.OnImageChange();
                    }
                }
                else
                {
                    Debug.LogWarning("load pic fail:" + playerData.pic);
                }
            });

        //显示当前的金额
        tx_Money.Text = GameUtility.GetMoneyTxt(playerData.tableCoin);

        //显示头像附近跟牌局输赢金额等信息
        LGuiText tx_Score = headIconMgr.Get("Tx_score") as LGuiText;
        // Score starts at 0 for every call; RefreshTxScore updates it later.
        tx_Score.Text = "0";

        LGuiBase topUp = headIconMgr.Get("TopUp");
        topUp.gameObject.SetActive(false);

        // Seat 3 gets its own offsets for the TopUp label and the state_Headicon1 badge, seat 2
        // for the badge only; other seats keep their prefab positions.
        if (localSeatId == 3)
        {
            topUp.transform.localPosition = new Vector2(-482f, -132f);
            ((LGuiBase)headIconMgr.Get("state_Headicon1")).transform.localPosition = (new Vector2(-604f, -126f));
        }
        if (localSeatId == 2)
        {
            ((LGuiBase)headIconMgr.Get("state_Headicon1")).transform.localPosition = (new Vector2(-604f, -115));
        }

        // On a reused seat the existing effect is just hidden; otherwise one is instantiated under
        // the head at sibling index 5, hidden, and stored so RefreshHeadAnimate can show it.
        if (liuGuangDic.ContainsKey(localSeatId))
        {
            liuGuangDic[localSeatId].SetActive(false);
        }
        else
        {
            GameObject liuGuangObj = Instantiate(Resources.Load(GameConstDataMgr.PlatFormEffectMap("Avatar/Effects/Fx_UI_Time")) as GameObject,
                                        Vector3.zero, Quaternion.identity, (Transform)headIconMgr.transform);
            liuGuangObj.transform.SetSiblingIndex(5);
            liuGuangObj.transform.localPosition = new Vector3(-569.7f,-160.1f,0f);
            liuGuangObj.SetActive(false);
            liuGuangDic.Add(localSeatId, liuGuangObj);
        }
        // The head's PlayerData is bound to the click and forwarded as args to BtnHeadClickCall.
        headIconMgr.Get("di_Headicon").AddOnClick((receiveObj, args, backArg) =>
        {
            BtnHeadClickCall?.Invoke(args);
        }, playerData, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        // ResetUserState takes a zero-based seat, hence the minus one.
        ResetUserState(headIconMgr, localSeatId -1);

        // A nonzero guo_hu_count wins over ting: with ting true and a count of 2, only the GuoHu
        // badge is shown and its number reads 2.
        if (playerData.ting && playerData.guo_hu_count == 0)
        {
            SetUserState(headIconMgr, UserState.Ting);
        }
        if (playerData.guo_hu_count > 0)
        {
            SetUserState(headIconMgr, UserState.GuoHu);
            var lguiNum = headIconMgr.Get("Guohu_Num") as LGuiImageNum;
            if (lguiNum != null)
                lguiNum.Text = playerData.guo_hu_count.ToString();
        }

        // Only the own seat reports the border ratio, after its head has been positioned.
        if (localSeatId == 1)
        {
            RefreshLeftRatioCallBack?.Invoke(GetOwnHeadRightBorderRatio());
        }

    }

    /// <summary>
    /// 控制显示金额
    /// </summary>
    /// <param name="state"></param>
    public void SetUserMoneyTextActive(bool state)
    {
        // Seats whose head was never created are skipped.
        for (int index = 0; index < headSitData.Length; index++)
        {
            var mgr = headSitData[index].headIconMgr;
            if (mgr == null)
                continue;
            (mgr.Get("Tx_money") as LGuiText).gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// 控制显示分数
    /// </summary>
    /// <param name="state"></param>
    public void SetUserScoreTextActive(bool state)
    {
        for (int index = 0; index < headSitData.Length; index++)
        {
            var mgr = headSitData[index].headIconMgr;
            if (mgr == null)
                continue;
            (mgr.Get("Tx_score") as LGuiText).gameObject.SetActive(state);
        }
    }
    public void RefreshTxMoney(TxMoneyData txMoneyData)
    {
        LGuiRootMgr headIconMgr = null;
        List<long> moneys = txMoneyData.moneys;
        bool isDelta = txMoneyData.isDelta;
        // moneys is read by position in local-seat order, so moneys[0] is the own seat; more than
        // four entries throw.
        for (int i = 0; i < moneys.Count; i++)
        {
            // Seats marked Leave by UserLeave or UserHide keep their last shown amount.
            if (headSitData[i].seatState != SeatState.Leave)
            {
                headIconMgr = headSitData[i].headIconMgr;
                if (headIconMgr == null)
                    continue;
                LGuiText tx_Money = headIconMgr.Get("Tx_money") as LGuiText;
                float targetValue = 0;

                // Delta example: remainMoney 1000 and an entry of -200 give 800; absolute mode
                // shows the entry itself. Both store the result for the next delta.
                if (isDelta)
                {
                    targetValue = remainMoney[i] + moneys[i];
                }
                else
                {
                    targetValue = moneys[i];
                }

                remainMoney[i] = targetValue;
                tx_Money.Text = GameUtility.GetMoneyTxt(targetValue);
            }
        }
        // Completion is reported even when every seat was skipped.
        TransMgr.Instance.TransCompleted("RefreshTextMoney");
    }

    public void RefreshHeadAnimate(DirectionInfo directionInfo,int localSeat)
    {
        // localSeat is the 1-based key used by liuGuangDic.
        int index = localSeat;
        if (liuGuangDic.ContainsKey(index))
        {
            liuGuangDic[index].gameObject.SetActive(true);
        }
        // Every other head's effect is hidden, so at most one shows; an unknown seat hides all of
        // them.
        foreach (KeyValuePair<int, GameObject> key in liuGuangDic)
        {
            if(key.Key != index)
            {
                key.Value.SetActive(false);
            }
        }
    }

    public void RefreshTxMoney(ChargeData chargeData)
    {
        LGuiRootMgr headIconMgr = null;

        // Unlike the list overload, this sets the text directly and leaves remainMoney unchanged.
        headIconMgr = headSitData[chargeData.localSeatId - 1].headIconMgr;
        if (headIconMgr == null)
        {
            Debug.LogError("RefreshTxMoney Error, headIcon is null!!");
            return;
        }
        headIconMgr.Get("Tx_money").GetComponent<LGuiText>().Text = GameUtility.GetMoneyTxt(chargeData.tableCoin);
    }

    public void RefreshTxScore(TxScoreData data)
    {
        LGuiRootMgr headIconMgr = null;
        List<ScoreItem> scores = data.scores;
        bool isDelta = data.isDelta;
        for (int i = 0; i < scores.Count; i++)
        {
            // Each score item carries its own 1-based seat, so the list may be in any order or
            // cover only some seats.
            int index = scores[i].localSeat - 1;
            if (headSitData[index] == null || headSitData[index].seatState == SeatState.Leave)
            {
                continue;
            }
            headIconMgr = headSitData[index].headIconMgr;
            if (headIconMgr == null)
                continue;
            LGuiText tx_Score = headIconMgr.Get("Tx_score") as LGuiText;
            // Scores use the same formatting as Tx_money.
            tx_Score.Text = GameUtility.GetMoneyTxt(scores[i].score);
        }
    }

    /// <summary>
    /// 展示牌桌表情
    /// </summary>
    /// <param name="requestTableChatData"></param>
    public void PlayGameEmotion(RequestTableChatData requestTableChatData)
    {
        // The emotion is shown at targetLocalSeatId; sendLocalSeatId is not read here.
        int seatId = requestTableChatData.targetLocalSeatId;
        int emotionId = requestTableChatData.msgId;
        // Text lines for message ids 16 and up: id 16 maps to entry 0, so ids 16 to 30 have a
        // line.
        string[] emotionArray = new string[] { "快点啊，我等的花都谢啦", "敢不敢好好打牌啊", "给一个碰下撒", "喝口茶等自摸", "你这样以后没朋友",
                                              "来啊，互相伤害啊", "让我再想想", "快点啦，时间很宝贵", "一路屁胡走向胜利", "上碰下自摸大家要小心喽",
                                              "好汉不胡头三把", "先胡不算胡后胡金满桌", "卡卡卡，卡得人火大呀", "很高兴能和大家一起打牌呀","打错了怎么办" };
        // Bubble offsets per zero-based seat, relative to the head module.
        Vector2[] posVectors = new Vector2[] { new Vector2(-608f, -94f), new Vector2(-736f, -300f), new Vector2(-724, -300f), new Vector2(-526f, -126f) };
        // Motion effects for ids 0 to 11, one per id.
        string[] emotionName = new string[] { "UI/Motion/Motion_Angry", "UI/Motion/Motion_Break", "UI/Motion/Motion_Bye", "UI/Motion/Motion_Chuckle",
                                               "UI/Motion/Motion_Crazy", "UI/Motion/Motion_Cry", "UI/Motion/Motion_Despise", "UI/Motion/Motion_Laugh",
                                               "UI/Motion/Motion_Like", "UI/Motion/Motion_Love", "UI/Motion/Motion_Proud", "UI/Motion/Motion_Stun" };
        // Seats outside 1 to 4 are ignored.
        if (seatId - 1 < headSitData.Length && seatId - 1 >= 0 )
        {
            int index = seatId - 1;
            LGuiRootMgr headIconMgr = headSitData[index].headIconMgr;
            if (headIconMgr == null)
            {
                return;
            }

            // Ids split into ranges: 16 and up are text lines, 0 to 11 motion effects, 12 to 15
            // hand gestures.
            if (emotionId >= 16)
            {
                // The sound callback fires for every id of 16 or more, including ids past the text
                // table, which then show no bubble.
                OnPlayChatTxtSoundCall?.Invoke(seatId, emotionId);
                if (emotionId - 16 < emotionArray.Length)
                {
                    string name = "";
                    // Seats 1 and 4 use M_TalkArea, seats 2 and 3 M_TalkArea_right.
                    if (index == 0 || index == 3)
                    {
                        name = "M_TalkArea";
                    }
                    else
                    {
                        name = "M_TalkArea_right";
                    }
                    LGuiRootMgr mTalk = LGuiGlobal.Mgr.CreateModule(headIconMgr.gameObject, name);
                    mTalk.transform.localPosition = posVectors[index];
                    LGuiBase guiBaseText = mTalk.Get("Text");
                    guiBaseText.GetComponent<LGuiText>().Text = emotionArray[emotionId - 16];
                    Vector2 bgSize = guiBaseText.GetComponent<RectTransform>().sizeDelta;
                    // Width is estimated as font size times character count: font 24 and 8
                    // characters give 192.
                    float chatWidth = guiBaseText.GetComponent<LGuiText>().FontSize * emotionArray[emotionId - 16].Length;

                    LGuiBase LGuiBaseTalk = mTalk.Get("Talk");

                    // If the estimate fits the text node's width the bubble gets 60 extra units
                    // (192 gives 252 by 70); otherwise it takes the fixed 345 by 100 size.
                    if (chatWidth <= bgSize.x)
                    {
                        LGuiBaseTalk.GetComponent<RectTransform>().sizeDelta = new Vector2(chatWidth + 60, 70);
                    }
                    else
                    {
                        LGuiBaseTalk.GetComponent<RectTransform>().sizeDelta = new Vector2(345, 100);
                    }

                    // The bubble is destroyed 2 seconds later through AddTimer.
                    AddTimer(Timer.Register(2f, () =>
                    {
                        if(mTalk!=null)
                            Destroy(mTalk.gameObject);
                    }));
                }
            }
            else
            {
                if (emotionId < 12)
                {
                    // Only one motion effect exists at a time across all seats; a running one is
                    // despawned and its timer cancelled before the new one appears.
                    if(tempEmotionPrefab != null && emotionDestroyTimer != null)
                    { 
                        Singleton<FXManager>.instance.DespawnFX(tempEmotionPrefab.transform);
                        tempEmotionPrefab = null;
                        Timer.Cancel(emotionDestroyTimer);
                    }
                    GameObject emotionPrefab = Singleton<FXManager>.instance.GetFXPrefab(emotionName[emotionId], headIconMgr.transform);
                    Singleton<UIManager>.instance.SetFxOrder(emotionPrefab, 801, "UI");
                    emotionPrefab.transform.localPosition = new Vector2(-570f, -150f);
                    tempEmotionPrefab = emotionPrefab;
                    // This timer is stored in emotionDestroyTimer instead of going through
                    // AddTimer, so the next call or OnReset can cancel it.
                    emotionDestroyTimer = Timer.Register(2.0f, () => {
                        if (tempEmotionPrefab != null)
                        {
                            Singleton<FXManager>.instance.DespawnFX(tempEmotionPrefab.transform);
                            tempEmotionPrefab = null;
                        }
                        Timer.Cancel(emotionDestroyTimer); 
                        },null,false,false,null,false);
                }
                else
                {
                    // gesData carries the 1-based seat and the gesture and goes out as a
                    // HandAction notification.
                    HandGesData gesData = new HandGesData();
                    gesData.localSeat = seatId;

                    switch (emotionId)
                    {
                        //点赞
                        case 12:
                            gesData.ActionType = HandActionType.DianZan;
                            break;
                        //愤怒
                        case 13:
                            gesData.ActionType = HandActionType.FenNu;
                            requestTableChatData.msgId = 16;
                            PlayGameEmotion(requestTableChatData);
                            break;
                        //哈欠
                        case 14:
                            gesData.ActionType = HandActionType.HeCha;
                            requestTableChatData.msgId = 19;
                            PlayGameEmotion(requestTableChatData);
                            break;
                        //催牌
                        case 15:
                            gesData.ActionType = HandActionType.CuiPai;
                            break;
                        default:
                            break;
                    }
                    ApplicationFacade.Instance.SendNotification("HandAction", gesData);
                }

            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// 玩家聊天
    /// </summary>
    /// <param name="data"></param>
    public void PlayUserChat(TableChatData data)
    {
        // Same offsets, module choice and bubble sizing as the text branch of PlayGameEmotion, but
        // with free text from data.chat.
        Vector2[] posVectors = new Vector2[] { new Vector2(-608f, -94f), new Vector2(-736f, -300f), new Vector2(-724, -300f), new Vector2(-526f, -126f) };

        int index = data.localSeatId - 1;
        // localSeatId must be 1 to 4 and that seat's head must exist; neither is checked here.
        LGuiRootMgr headIconMgr = headSitData[index].headIconMgr;

        string name = "";
        if (index == 0 || index == 3)
        {
            name = "M_TalkArea";
        }
        else
        {
            name = "M_TalkArea_right";
        }

        LGuiRootMgr mTalk = LGuiGlobal.Mgr.CreateModule(headIconMgr.gameObject, name);
        mTalk.transform.localPosition = posVectors[index];
        LGuiBase guiBaseText = mTalk.Get("Text");
        guiBaseText.GetComponent<LGuiText>().Text = data.chat;
        Vector2 bgSize = guiBaseText.GetComponent<RectTransform>().sizeDelta;
        // Sizing example: font 20 and a 12-character chat give 240; if the text node is at least
        // 240 wide the bubble is 300 by 70.
        float chatWidth = guiBaseText.GetComponent<LGuiText>().FontSize * data.chat.Length;

        LGuiBase LGuiBaseTalk = mTalk.Get("Talk");

        if (chatWidth <= bgSize.x)
        {
            LGuiBaseTalk.GetComponent<RectTransform>().sizeDelta = new Vector2(chatWidth + 60, 70);
        }
        else
        {
            LGuiBaseTalk.GetComponent<RectTransform>().sizeDelta = new Vector2(345, 100);
        }

        AddTimer(Timer.Register(2f, () =>
        {
            if (mTalk != null)
                Destroy(mTalk.gameObject);
        }));
    }

    /// <summary>
    /// 播放魔法表情
    /// </summary>
    /// <param name="requestTableChatData"></param>
    public void PlayMagicEmotion(RequestTableChatData requestTableChatData)
    {
        // sendLocalSeatId picks the head the effect starts from and targetLocalSeatId the head it
        // flies to; both are 1-based.
        int emotionId = requestTableChatData.msgId;
        int seatId = requestTableChatData.sendLocalSeatId;
        int targetLocalSeat = requestTableChatData.targetLocalSeatId;
        // Despite its name, targetHeadIcon is the sender's head; without it nothing is shown.
        LGuiRootMgr targetHeadIcon = headSitData[seatId - 1].headIconMgr;
        if (targetHeadIcon == null)
        {
            return;
        }

        // msgId must fall in 32 to 39 to index the two effect tables.
        if (emotionId - 32 < 0 || emotionId - 32 >= magicFlyEmotions.Length)
        {
            return;
        }

        // The flying effect is parented to the sender's head and placed at a fixed local offset.
        GameObject sendPrefab = Singleton<FXManager>.instance.GetFXPrefab(magicFlyEmotions[emotionId - 32], targetHeadIcon.transform);

        if (sendPrefab == null)
        {
            return;
        }
        Singleton<UIManager>.instance.SetFxOrder(sendPrefab, 801, "UI");
        sendPrefab.transform.localPosition = new Vector2(-570f, -164f);

        //发送表情的初始位置
        Vector3 sendVec = (targetHeadIcon.transform.position);

        //接受表情的headIcon获取
        LGuiRootMgr receiveHeadIcon = headSitData[targetLocalSeat - 1].headIconMgr;
        if (receiveHeadIcon == null)
        {
            return;
        }

        Vector3 receiveVec = (receiveHeadIcon.transform.position);

        // Move target in the sender head's local space: world offset from sender to receiver plus
        // the start offset, e.g. sender at (0,0), receiver at (400,200) and start (-570,-164) give
        // (-170,36).
        Vector3 flyVec = receiveVec - sendVec + sendPrefab.transform.localPosition;
        float flyTime = 0.6f;
        bool isBiXin = false;
        float fxLen = 2.0f;
        if (magicFlyEmotions[emotionId - 32] == "Avatar/Magic/Fx_Magic_Bixin_Fly")
        {
            isBiXin = true;
        }
        // The coin effect instead flies to the panel's Center node, measured from the sender's
        // Headicon_Mask, and its landing effect lasts 4 seconds instead of 2.
        if(magicFlyEmotions[emotionId - 32] == "Avatar/Magic/Fx_Magic_Coingun_Fly")
        {
            fxLen = 4.0f;
            Vector3 pos = gameUIPanelMgr.Get("Center").transform.position - targetHeadIcon.Get("Headicon_Mask").transform.position;
            flyVec = pos + sendPrefab.transform.localPosition;
        }
        // For the Bixin effect a hand effect appears first and the flight waits 1 second; the hand
        // is despawned when the move starts.
        float startDelay = 0f;
        GameObject hand = null;
        if (isBiXin)
        {
            startDelay = 1.0f;
            hand = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Magic/Fx_Magic_Bixin_Hand", targetHeadIcon.transform);
            if (hand != null)
            {
                Singleton<UIManager>.instance.SetFxOrder(hand, 801, "UI");
                hand.transform.localPosition = new Vector2(-570f, -164f);
            }
        }

        // Only the latest sequence is kept in mySequence; an earlier one keeps running on its own.
        mySequence = DOTween.Sequence();
        mySequence.Append(sendPrefab.transform.DOLocalMove(flyVec, flyTime).OnStart(()=>{
            if(hand != null){
                Singleton<FXManager>.instance.DespawnFX(hand.transform);
        }}))
            .OnComplete(() =>
            {
                // A sound plays on landing only when chatTextDic has an entry for this msgId.
                if (GameConstDataMgr.chatTextDic.ContainsKey(emotionId))
                {
                    SoundName closeChatSoundName = GameConstDataMgr.chatTextDic[emotionId];
                    MonoSingleton<SoundManager>.Instance.PlaySound(closeChatSoundName, SoundType.TableChatFx, false, true);
                }
                // The landing effect shares the flying one's parent and takes its end position;
                // the flying one is despawned only when the landing one was spawned.
                GameObject receivePrefab = Singleton<FXManager>.instance.GetFXPrefab(magicStaticEmotions[emotionId - 32],
                    sendPrefab.transform.parent);
                if (receivePrefab != null)
                {
                    Singleton<UIManager>.instance.SetFxOrder(receivePrefab, 801, "UI");
                    receivePrefab.transform.localPosition = flyVec;
                    Singleton<FXManager>.instance.DespawnFX(sendPrefab.transform);

                    fxObjs.Add(receivePrefab.transform);
                    // The landing effect is tracked in fxObjs and despawned after fxLen seconds.
                    AddTimer(Timer.Register(fxLen, () =>
                    {
                        if (receivePrefab != null)
                        {
                            Singleton<FXManager>.instance.DespawnFX(receivePrefab.transform);
                            fxObjs.Remove(receivePrefab.transform);
                        }
                    }));
                }
            }).SetDelay(startDelay);
    }
    public void ShowYuyinkuang(FriendRoomYuyinArgu argu)
    {
        int seatId = argu.localSeatId;
        int index = seatId - 1;
        LGuiRootMgr headIconMgr = headSitData[index].headIconMgr;
        LGuiBase yuyinKuang = headIconMgr.Get("Yuyinkuang");
        yuyinKuang.gameObject.SetActive(true);

        // The Yuyinkuang node stays visible for argu.duraion seconds; each call adds its own
        // timer, and every timer hides the node when it fires.
        AddTimer(Timer.Register(argu.duraion, () => { yuyinKuang.gameObject.SetActive(false); }));
    }
    /// <summary>
    /// 展示飞鸟效果
    /// </summary>
    public void PlayBirdFlyFx()
    {
       // Reads the bird result from the table proxy; birdEndSeatIds are mapped to local view seats
       // with GetViewPos.
       GameTableProxy tableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        BirdResultData birdResultData = tableProxy.GetGameTableData.tableWinData.birdResultData;
        List<int> seatIds = new List<int>();
        for (int i = 0; i< birdResultData.birdEndSeatIds.Count; i++)
        {
            seatIds.Add(tableProxy.GetViewPos(birdResultData.birdEndSeatIds[i]));
        }
        // The sound plays once for the whole batch, and only when at least one seat is listed.
        if (seatIds.Count > 0)
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.game_zhaniao, SoundType.HumanPai, false, true);
        for (int i = 0; i < seatIds.Count; i++)
        {
            int index = seatIds[i] - 1;
            // Only the upper bound is checked; each listed seat must also have a created head.
            if (index < headSitData.Length)
            {
                Transform headIcon = headSitData[index].headIconMgr.Get("icon_HeadIcon").transform;
                Transform sendPos = gameUIPanelMgr.Get("Center").transform;//获取发送飞碟起点位置
                GameObject glows = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Zhaniao_Fly", sendPos);//加载飞碟预制
                Singleton<UIManager>.instance.SetFxOrder(glows, 801, gameUIPanelMgr.mSortingLayerName);
                glows.transform.localPosition = (Vector3.zero);
                // The flying effect starts at the Center node and tweens in world space to the
                // head icon over 1.5 seconds, matching the timer that swaps it for the head
                // effect.
                glows.transform.DOMove(headIcon.position, 1.5f);
                fxObjs.Add(glows.transform);
                AddTimer(Timer.Register(1.5f, () =>
                {
                    if (glows != null)
                    {
                        Singleton<FXManager>.instance.DespawnFX(glows.transform);
                        fxObjs.Remove(glows.transform);
                    }
                    // The head effect lasts another 1.5 seconds, so each seat's sequence ends
                    // after 3 seconds.
                    GameObject fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Zhaniao_Head", headIcon);
                    fx.transform.localPosition = Vector3.zero;
                    Singleton<UIManager>.instance.SetFxOrder(fx, 801, gameUIPanelMgr.mSortingLayerName);
                    fxObjs.Add(fx.transform);
                    AddTimer(Timer.Register(1.5f, () =>
                    {
                        if (fx != null)
                        {
                            Singleton<FXManager>.instance.DespawnFX(fx.transform);
                            fxObjs.Remove(fx.transform);
                        }
                    }));
                }));
            }
        }

        // Completion is reported after 3 seconds, the sum of the two 1.5-second stages, whether or
        // not any seat was listed.
        AddTimer(Timer.Register(3f, () => 
        {
            Singleton<TransMgr>.instance.TransCompleted("BirdFlyFxAnimate");
        }));
    }
    /// <summary>
    /// 展示鸟的倍数
    /// </summary>
    public void ShowBirdBeishu()
    {
        // Badge positions per zero-based view seat.
        Vector2[] pos = new Vector2[] { new Vector2(-550f, -54f), new Vector2(-575f, -57f), new Vector2(-465f, -138f), new Vector2(-550f, -54f) };
        GameTableProxy tableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        BirdResultData birdResultData = tableProxy.GetGameTableData.tableWinData.birdResultData;
        for (int i=0;i< birdResultData.birdResult.Count; i++)
        {
            // birdResult is indexed by i, which GetViewPos maps to a view seat before the head and
            // position are picked.
            int index = tableProxy.GetViewPos(i) - 1;
            GameObject beishuBg = headSitData[index].headIconMgr.Get("Dazhong2").gameObject;
            GameObject beishuYlg = headSitData[index].headIconMgr.Get("dz_ying").gameObject;
            GameObject beishuShu = headSitData[index].headIconMgr.Get("dz_shu").gameObject;
            LGuiText txBeishuYlg = headSitData[index].headIconMgr.Get("Tx_ying_shuzi") as LGuiText;
            LGuiText txBeishuShu = headSitData[index].headIconMgr.Get("Tx_shu_shuzi") as LGuiText;
            beishuBg.transform.GetComponent<RectTransform>().anchoredPosition = pos[index];
            // The sign picks the node: 2 shows dz_ying with "+2倍", -1 shows dz_shu with "-1倍", and
            // 0 hides the Dazhong2 background.
            if (birdResultData.birdResult[i] > 0)
            {
                beishuBg.SetActive(true);
                beishuYlg.SetActive(true);
                beishuShu.SetActive(false);
                txBeishuYlg.Text = "+" + birdResultData.birdResult[i] + "倍";
            }
            else if (birdResultData.birdResult[i] < 0)
            {
                beishuBg.SetActive(true);
                beishuYlg.SetActive(false);
                beishuShu.SetActive(true);
                txBeishuShu.Text = birdResultData.birdResult[i] + "倍";
            }
            else
            {
                beishuBg.SetActive(false);
            }
        }

        // After 2 seconds every head's Dazhong2 is hidden, which needs all four heads created,
        // then completion is reported.
        AddTimer(Timer.Register(2f, () =>
        {
            for (int i = 0; i < headSitData.Length; i++)
            {
                headSitData[i].headIconMgr.Get("Dazhong2").gameObject.SetActive(false);
            }
            Singleton<TransMgr>.instance.TransCompleted("ShowBirdBeiShu");
        }));
        
    }
    public void ShowZhuangIcon(int zhuangLocalSeatId)
    {
        int index = zhuangLocalSeatId - 1;
        // A seat id below 1 only logs an error; otherwise all four heads must exist.
        if (index >= 0)
        {
            for (int i = 0; i < headSitData.Length; i++)
            {
                LGuiImage icon_HeadIcon = (LGuiImage)headSitData[i].headIconMgr.Get("state_Headicon1");
                // The chosen seat gets the PlayingGUI_zhuang image and is activated; the others
                // get an empty image name but keep their active state.
                if (i == index)
                {
                    icon_HeadIcon.ImageName = "PlayingGUI_zhuang";
                    icon_HeadIcon.gameObject.SetActive(true);
                }
                else
                {
                    icon_HeadIcon.ImageName = "";
                }
            }
        }
        else
        {
            Debug.LogError("ShowZhuangIcon index <0 ");
            return;
        }
    }

    private void ResetUserState(LGuiRootMgr parent,int localSeat)
    {
        // Positions per zero-based seat; only index 2 differs.
        Vector2[] pos = new Vector2[] { new Vector2(-572f, -94f), new Vector2(-572f, -94f), new Vector2(-494f, -129f), new Vector2(-572f, -94f) };
        int i = 0;
        //重置反馈动画
        foreach (KeyValuePair<string, string> strKey in UserStateName)
        {
            LGuiImage LGuiImage = parent.Get(strKey.Key) as LGuiImage;
            if (LGuiImage != null)
            {
                LGuiImage.ImageName = strKey.Value;
                LGuiImage.gameObject.SetActive(false);
                LGuiImage.transform.localPosition = pos[localSeat];
            }
            ++i;
        }
    }

    public void RefreshGuohuInfo(GuoHuData data)
    {
        // The 1-based seat picks the head; its GuoHu badge is shown and the number set from
        // passTime.
        LGuiRootMgr parentTopMgr = headSitData[data.localSeatId- 1].headIconMgr;
        SetUserState(parentTopMgr, UserState.GuoHu);
        var LGuiImageNum = parentTopMgr.Get("Guohu_Num") as LGuiImageNum;
        if (LGuiImageNum != null)
            LGuiImageNum.Text = data.passTime.ToString();
        TransMgr.Instance.TransCompleted("RefreshUserGuohuInfo");
    }

    


    public void ShowUserGameState(UserStateData data)
    {
        // A null data object shows nothing but still reports completion.
        if (data != null)
        {
            LGuiRootMgr parentTopMgr = headSitData[data.localSeatId - 1].headIconMgr;
            SetUserState(parentTopMgr, data.state);
        }
        TransMgr.Instance.TransCompleted("ShowUserGameState");
    }

    
    private void SetUserState(LGuiRootMgr parent, UserState state)
    {
        if (parent == null)
        {
            Debug.LogError("ShowUserState parent = null");
            return;
        }
        // Values 0 to 4 show only the image whose enumeration position equals the value and hide
        // the other four; e.g. value 2 shows the third entry enumerated.
        if ((int)state >= 0 && (int)state <= 4)
        {
            int i = 0;
            //显示反馈动画 需要自身显示的消失
            foreach (KeyValuePair<string, string> strKey in UserStateName)
            {
                LGuiImage LGuiImage = parent.Get(strKey.Key) as LGuiImage;
                if (LGuiImage != null)
                {
                    LGuiImage.gameObject.SetActive(i == (int)state);
                }
                ++i;
            }
        }
        else if (state == UserState.Null)
        {
            // UserState.Null hides every state image; any other value outside 0 to 4 changes
            // nothing.
            foreach (KeyValuePair<string, string> strKey in UserStateName)
            {
                parent.Get(strKey.Key).gameObject.SetActive(false);
            }
        }
    }

    #region RxMediator
    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // The panel hands itself to a new UIUserInfoMediator registered under its NAME.
        AddMediator(new UIUserInfoMediator(UIUserInfoMediator.NAME, this));
    }
    #endregion

    //玩家离开房间
    public void UserLeave(int localSeatId)
    {
        GameTableProxy tableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        GameTableData tableData = tableProxy.GetGameTableData;
        // The own seat is not marked as left here and reports no completion.
        if (localSeatId == tableProxy.SelfViewPos)
        {
            return;
        }
        // During a game the head stays visible with the TopUp label set and state badges cleared;
        // after GameOver only the seat state changes.
        if (!(tableData.tableState == TableState.GameOver))
        {
            headSitData[localSeatId - 1].headIconMgr.Get("TopUp").gameObject.SetActive(true);
            (headSitData[localSeatId - 1].headIconMgr.Get("Tx_TopUp") as LGuiText).Text = "已离开";
            SetUserState(headSitData[localSeatId - 1].headIconMgr, UserState.Null);
        }
        // Leave makes RefreshTxMoney and RefreshTxScore skip this seat until UserReady or OnReset
        // sets another state.
        headSitData[localSeatId - 1].seatState = SeatState.Leave;
        TransMgr.Instance.TransCompleted("UserLeave");
    }

    public void UserHide(int localSeatId)
    {
        GameTableProxy tableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        GameTableData tableData = tableProxy.GetGameTableData;
        if (localSeatId == tableProxy.SelfViewPos)
        {
            return;
        }
        // Only after GameOver is the head hidden and the seat's userId cleared to -1.
        if (tableData.tableState == TableState.GameOver)
        {
            headSitData[localSeatId - 1].userId = -1;
            headSitData[localSeatId - 1].headIconMgr.gameObject.SetActive(false);
        }
        headSitData[localSeatId - 1].seatState = SeatState.Leave;
        TransMgr.Instance.TransCompleted("UserHide");
    }

    //玩家发送准备
    public void UserReady(int localSeatId)
    {
        // The seat state is set even when no head exists; only the label update depends on the
        // head.
        headSitData[localSeatId - 1].seatState = SeatState.Ready;
        if (headSitData[localSeatId - 1].headIconMgr != null)
        {
            headSitData[localSeatId - 1].headIconMgr.Get("TopUp").gameObject.SetActive(true);
            (headSitData[localSeatId - 1].headIconMgr.Get("Tx_TopUp") as LGuiText).Text = "已准备";
        }
        else
        {
            Logger.LogError("UserReady  headSitData[localSeatId - 1].headIconMgr = null, localSeatId = {0}", localSeatId);
        }
    }

    public void ResetUserStatus()
    {
        for (int i = 0; i < headSitData.Length; ++i)
        {
            LGuiRootMgr parent = headSitData[i].headIconMgr;
            // Unity's bool conversion skips seats whose head was never created or has been
            // destroyed.
            if (parent)
            {
                parent.Get("TopUp").gameObject.SetActive(false);
                ResetLaPaoZuoState(parent);
                ResetUserChickenIcon(parent);
            }
        }
    }

    public override void OnReset()
    {
        base.OnReset();
        // Every seat returns to NULL with userId -1; the head modules themselves are kept for
        // reuse by CreateHead.
        for (int i = 0; i < headSitData.Length; ++i)
        {
            LGuiRootMgr parent = headSitData[i].headIconMgr;
            headSitData[i].seatState = SeatState.NULL;
            headSitData[i].userId = -1;
            if (parent)
            {
                var lguiImg = parent.Get("state_Headicon1") as global::LGui.LGuiImage;
                if (lguiImg)                
                    lguiImg.ImageName = "";
                // Seat index 0, the own seat, keeps its avatar, money, score and visibility; the
                // other heads are cleared and hidden.
                if (i > 0)
                {
                    var lguiImg1 = parent.Get("icon_HeadIcon") as global::LGui.LGuiImage;
                    if (lguiImg1)
                        lguiImg1.ImageName = "";
                    var lguiText1 = parent.Get("Tx_money") as global::LGui.LGuiText;
                    if (lguiText1)
                        lguiText1.Text ="";
                    var lguiText2 = parent.Get("Tx_score") as global::LGui.LGuiText;
                    if (lguiText2)
                        lguiText2.Text = "";
                    parent.gameObject.SetActive(false);
                }
                parent.Get("TopUp").gameObject.SetActive(false);
                // Children at sibling index 6 and beyond are hidden, while the first six keep
                // their state.
                for (int k = 0; k < parent.transform.childCount; k++)
                {
                    if(k >= 6)
                    {
                        parent.transform.GetChild(k).gameObject.SetActive(false);
                    }
                }
                // ErRen, when the module has it, is turned back on.
                var tem = parent.Get("ErRen");
                if(tem != null)
                {
                    tem.gameObject.SetActive(true);
                }
                ResetLaPaoZuoState(parent);
                ResetUserChickenIcon(parent);
                SetUserState(parent, UserState.Null);
            }
        }

        // The pending motion effect and its timer are released, so the next PlayGameEmotion finds
        // no earlier effect to despawn.
        if(tempEmotionPrefab != null)
        {
            tempEmotionPrefab = null;
        }
        if( emotionDestroyTimer != null)
        {
            emotionDestroyTimer.Cancel(false);
            emotionDestroyTimer = null;
        }

        // Kill(false) stops the latest magic tween without running its OnComplete, so no landing
        // effect is spawned for it.
        if (mySequence != null)
        {
            mySequence.Kill(false);
            mySequence = null;
        }
        // Effects still tracked are despawned and the list cleared.
        foreach (var obj in fxObjs)
        {
            if (obj != null)
            {
                Singleton<FXManager>.instance.DespawnFX(obj);
            }
        }
        fxObjs.Clear();

        // liuGuangDic effects are destroyed at once and the dictionary cleared, so the next
        // CreateHead instantiates new ones.
        foreach (KeyValuePair<int, GameObject> liguang in liuGuangDic)
        {
            DestroyImmediate(liguang.Value);
        }
        liuGuangDic.Clear();
    }

    public void OnGameOver()
    {
        // Hides every head's effect but keeps the objects for reuse.
        foreach (KeyValuePair<int, GameObject> liguang in liuGuangDic)
        {
            liguang.Value.SetActive(false);
        }
    }

    /// <summary>
    /// 放到麻将桌动画表现之上层
    /// </summary>
    private void SetToMaiMaLayer()
    {
        for (int i = 0; i < headSitData.Length; i++)
        {
            if (headSitData[i].headIconMgr == null)
                continue;
            // An override-sorting Canvas is added where missing, putting each head at order 803 on
            // the Main layer.
            Canvas canvas = headSitData[i].headIconMgr.gameObject.GetComponent<Canvas>();
            if (canvas == null)
                canvas = headSitData[i].headIconMgr.gameObject.AddComponent<Canvas>();
            if (canvas != null)
            {
                canvas.overrideSorting = true;
                canvas.sortingLayerName = "Main";
                canvas.sortingOrder = 803;
            }
        }
    }

    private void ResetOriginalLayer()
    {
        for (int i = 0; i < headSitData.Length; i++)
        {
            if (headSitData[i].headIconMgr == null)
                continue;
            // Any Canvas on a head root is destroyed, which undoes SetToMaiMaLayer.
            Canvas canvas = headSitData[i].headIconMgr.gameObject.GetComponent<Canvas>();
            if (canvas != null)
            {
                DestroyImmediate(canvas);
            }
        }
    }

    public void ChangeHeadPosForHorse()
    {
        // The own head moves 300 right and 60 down from its normal position: (660,340) becomes
        // (960,280).
        Vector2 self_PosForHouse = new Vector2(GetHeadIconPos[0].x + 300, GetHeadIconPos[0].y - 60);
        if (headSitData[0].headIconMgr != null)
        {
            headSitData[0].headIconMgr.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = self_PosForHouse;
        }

        SetToMaiMaLayer();

        // Completion is reported 0.1 seconds later rather than at once.
        AddTimer(Timer.Register(0.1f, () => 
        {
            TransMgr.Instance.TransCompleted("ChangeSelfHeadPosForHorse");
        }));
    }


    public void ResetHeadPos()
    {
        if (headSitData[0].headIconMgr != null)
        {
            headSitData[0].headIconMgr.gameObject.transform.GetComponent<RectTransform>().anchoredPosition = GetHeadIconPos[0];
        }

        // Position is restored before the sorting canvases are removed, and completion is reported
        // at once.
        ResetOriginalLayer();

        TransMgr.Instance.TransCompleted("ResetSelfHeadPos");
    }

    private void ResetLaPaoZuoState(LGuiRootMgr parent)
    {
        if (parent != null)
        {
            // Only heads with a Huaibei node are touched; it and the La, Pao and Zuo roots are
            // shown with all their children hidden, ready for ShowLaPaoZuoInfo.
            LGuiBase huaibei = parent.Get("Huaibei");
            if (huaibei != null)
            {
                huaibei.gameObject.SetActive(true);
                LGuiBase la = parent.Get("La");
                LGuiBase pao = parent.Get("Pao");
                LGuiBase zuo = parent.Get("Zuo");
                la.gameObject.SetActive(true);
                for (int i = 0; i < la.transform.childCount; i++)
                {
                    la.transform.GetChild(i).gameObject.SetActive(false);
                }

                pao.gameObject.SetActive(true);
                for (int i = 0; i < pao.transform.childCount; i++)
                {
                    pao.transform.GetChild(i).gameObject.SetActive(false);
                }

                zuo.gameObject.SetActive(true);
                for (int i = 0; i < zuo.transform.childCount; i++)
                {
                    zuo.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }



    public void ShowLaPaoZuoInfo(LaPaoZuoData data)
    {
        if (data == null || data.dataDict == null)
        {
            return;
        }

        // Huaibei positions per zero-based seat, and stacking offsets for up to three visible
        // roots.
        Vector2[] posVec = { new Vector2(-515f, -120f), new Vector2(-675f, -120f), new Vector2(-600f, -215f), new Vector2(-515f, -120f) };
        List<Vector2> posVector = new List<Vector2>
            {
                new Vector2(0f, 0f),
                new Vector2(0f, -36f),
                new Vector2(0f, -72f)
            };
        // dataDict keys are 1-based local seats.
        foreach (KeyValuePair<int, LaPaoZuoItemData> dataItem in data.dataDict)
        {
            int seat = dataItem.Key;
            LaPaoZuoItemData item = dataItem.Value;

            if (item != null)
            {
                LGuiRootMgr headIconMgr = headSitData[seat - 1].headIconMgr;
                if (headIconMgr == null)
                {
                    Debug.LogError("ShowLaPaoZuoInfo parent = null");
                    // A missing head ends the whole call at once, skipping remaining entries and
                    // the completion report.
                    return;
                }

                LGuiBase huaibei = headIconMgr.Get("Huaibei");
                if (huaibei != null)
                {
                    huaibei.transform.localPosition = posVec[seat - 1];
                }

                for (int i = 0; i < 2; ++i)
                {
                    // Seat 2 fills markers in reverse name order: with laCount 1, seat 1 shows
                    // La01 and hides La02, seat 2 shows La02 and hides La01. Counts of 2 or more
                    // show both.
                    int value = seat == 2 ? 2 - i : i + 1;
                    int step = i + 1;
                    LGuiBase la = headIconMgr.Get("La0" + value);
                    if (la != null)
                    {
                        la.gameObject.SetActive(step <= item.laCount);
                    }
                    LGuiBase pao = headIconMgr.Get("Pao0" + value);
                    if (pao != null)
                    {
                        pao.gameObject.SetActive(step <= item.paoCount);
                    }
                    LGuiBase zuo = headIconMgr.Get("Zuo0" + value);
                    if (zuo != null)
                    {
                        zuo.gameObject.SetActive(step <= item.zuoCount);
                    }
                }

                LGuiBase laRoot = headIconMgr.Get("La");
                LGuiBase zuoRoot = headIconMgr.Get("Zuo");
                LGuiBase paoRoot = headIconMgr.Get("Pao");

                List<GameObject> gameObjects = new List<GameObject>();
                // Roots with a zero count are hidden; the others stack downward 36 units apart in
                // La, Pao, Zuo order, so counts 0, 2, 1 put Pao at y 0 and Zuo at y -36.
                laRoot.gameObject.SetActive(item.laCount != 0);
                if (item.laCount != 0)
                {
                    gameObjects.Add(laRoot.gameObject);
                }

                paoRoot.gameObject.SetActive(item.paoCount != 0);
                if (item.paoCount != 0)
                {
                    gameObjects.Add(paoRoot.gameObject);
                }

                zuoRoot.gameObject.SetActive(item.zuoCount != 0);
                if (item.zuoCount != 0)
                {
                    gameObjects.Add(zuoRoot.gameObject);
                }

                for (int i = 0; i < gameObjects.Count; i++)
                {
                    gameObjects[i].transform.localPosition = posVector[i];
                }
            }
        }

        TransMgr.Instance.TransCompleted("ShowUserLaPaoZuoIcon");
    }

    public void ShowDaPiaoScore(List<int> scores)
    {
        GameTableProxy tableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        // scores is indexed by i and mapped to view seats with GetViewPos; each needs a created
        // head.
        for (int i = 0; i < scores.Count; i++)
        {
            int index = tableProxy.GetViewPos(i) - 1;
            LGuiRootMgr parent = headSitData[index].headIconMgr;
            parent.Get("Dapiaobeishu").gameObject.SetActive(true);
            (parent.Get("beishu_piao") as LGuiText).Text = scores[i] + "分";
            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Dapiao_Head", parent.Get("Dapiaobeishu").transform);

            // The head effect is despawned after 1 second; the Dapiaobeishu node itself stays
            // visible.
            AddTimer(Timer.Register(1f, () =>
            {
                if (prefab != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                    fxObjs.Remove(prefab.transform);
                }
            }));
        }

        // Completion is reported at once, before the effects end.
        TransMgr.Instance.TransCompleted("ShowUserDaPiaoScoreIcon");
    }

    public void ResetUserChickenIcon(LGuiRootMgr parent)
    {
        if (parent != null)
        {
            // Hides the Zhuoji node and both type markers.
            parent.Get("Zhuoji").gameObject.SetActive(false);
            parent.Get("chongfeng").gameObject.SetActive(false);
            parent.Get("zeren").gameObject.SetActive(false);
        }
    }
    public void ShowUserChickenIcon(ChickenAnimData data)
    {
        LGuiRootMgr headIconMgr = null;

        headIconMgr = headSitData[data.localSeatId - 1].headIconMgr;

        if (headIconMgr != null)
        {
            // Zhuoji shows for every type; JI_CHONGFENGJI and JI_ZERENJI each add their own
            // marker, and other types show only Zhuoji.
            headIconMgr.Get("Zhuoji").gameObject.SetActive(true);
            if (data.chickType == GyChickenType.JI_CHONGFENGJI)
            {
                headIconMgr.Get("chongfeng").gameObject.SetActive(true);
            }
            else if (data.chickType == GyChickenType.JI_ZERENJI)
            {
                headIconMgr.Get("zeren").gameObject.SetActive(true);
            }
        }
    }

    public void PlayLittleTaskFx(Vector3 littleTaskPosi,int addCoin)
    {
        // Runs only once the own head exists.
        if (headSitData != null && headSitData.Length > 0 && headSitData[0].headIconMgr != null)
        {
            GameObject fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Guohu_Stars");
            Singleton<UIManager>.instance.SetFxOrder(fx, 802, gameUIPanelMgr.mSortingLayerName);
            // The effect starts at the given world position and is reparented under the own avatar
            // keeping that position, so tweening its local position to zero moves it onto the
            // avatar centre in 1 second.
            fx.transform.position = littleTaskPosi;
            fx.transform.SetParent(headSitData[0].headIconMgr.Get("icon_HeadIcon").transform, true);
            
            fx.transform.DOLocalMove(Vector3.zero,1.0f).OnComplete(()=> 
            {
                if (fx != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(fx.transform);
                }
                
                // On arrival the M_Addcoin module is created, moved under the avatar 70 units
                // right, and shows the amount with a plus sign, e.g. +50.
                LGuiRootMgr addCoinMgr = LGuiGlobal.Mgr.CreateModule(headIconParentList[0], "M_Addcoin", 0, "GamePopUp");
                addCoinMgr.transform.SetParent(headSitData[0].headIconMgr.Get("icon_HeadIcon").transform, false);
                addCoinMgr.transform.localPosition = new Vector3(70f, 0f, 0f);
                (addCoinMgr.Get("Addcoin_num") as LGuiImageNum).Text = "+" + addCoin.ToString();

                GameObject goldfx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flygold_B");
                Singleton<UIManager>.instance.SetFxOrder(goldfx, 802, gameUIPanelMgr.mSortingLayerName);
                goldfx.transform.SetParent(headSitData[0].headIconMgr.Get("icon_HeadIcon").transform, true);
                goldfx.transform.localPosition = Vector3.zero;
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.commonRewardInterface, SoundType.Fx);

                // The coin label and gold effect are removed half a second later.
                AddTimer(Timer.Register(0.5f, () => 
                {
                    DestroyImmediate(addCoinMgr.gameObject);
                    if (goldfx != null)
                    {
                        Singleton<FXManager>.instance.DespawnFX(goldfx.transform);
                    }
                }));
            });
        }
    }

    /// <summary>
    /// Per-seat record; userId -1 marks a seat without a user, as set here and by UserHide and
    /// OnReset.
    /// </summary>
    public class HeadSitData
    {
        public LGuiRootMgr headIconMgr;
        public int userId;
        public SeatState seatState;
        public bool isBoy;
        public HeadSitData()
        {
            userId = -1;
            headIconMgr = null;
        }
    }

    /// <summary>
    /// NULL is the value after construction or OnReset, Ready is set by UserReady, and Leave by
    /// UserLeave or UserHide.
    /// </summary>
    public enum SeatState
    {
        NULL = 0,
        Leave = 1,
        Playing = 2,
        Ready = 3,
    }
}
