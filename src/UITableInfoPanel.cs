/*
 * Drives the in-game table overlay: remaining tile count, team score, round counter, Wi-Fi icon,
 * start and ready buttons, tenpai arrows over the player's hand, and a set of timed effects.
 * OnCreate fetches every widget by name from the LGuiRootMgr passed in and hides the optional
 * ones, and later public calls show or refresh them. Effects come from FXManager, are tracked in
 * fxObjs and are despawned by a Timer. Several of them report to TransMgr when they finish. Arrow
 * state lives in three linked collections (arrows, arrowIndexDic, tingsAction): RefreshArrow fills
 * them, RefreshMJSelect reads them and DisableArrows empties them.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using System.Collections;
using System;

public class UITableInfoPanel : ModuleUI
{
    public const string UITableInfoMediatorName = "UITableInfoMediatorName";
    LGuiRootMgr gameUIPanelMgr;

    //出牌剩余数量
    private LGuiText remainCount;
    //玩家信息
    private LGuiBase Info;
    //出牌提示箭头
    private LGuiBase Playing_arrows;
    LGuiRootMgr Playing_Tips;
    private LGuiBase btn_Cancel_Playing;
    private LGuiBase btn_Yes_Playing;
    private LGuiBase FanPaiFX;
    //开始按钮
    private LGuiBase btnStart;
    private LGuiBase btnReady;
    //更换桌子按钮
    private LGuiBase btn_Change;

    //队伍分数
    private LGuiBase duiyouObj;
    private LGuiText duiyouText;
    //好友房局数
    private LGuiBase haoyoujushu;
    private LGuiText haoyoujushuText;

    /// <summary>
    /// Arrow widgets in creation order. Values in arrowIndexDic index into this list, so the two
    /// must be filled and cleared together.
    /// </summary>
    private List<LGuiRootMgr> arrows = new List<LGuiRootMgr>();
    private LGuiImage WiFiIcon;
    public Action OnStartBtnShowCall;

    /// <summary>
    /// Maps a Wi-Fi level to an icon name. Levels 3 and 4 share one image and 0 and 1 share
    /// another. RefreshWIFI ignores any level not listed here.
    /// </summary>
    private Dictionary<int, string> wifiPicDic = new Dictionary<int, string>
    {
        {3,"PlayingGUI_92"},//良好
        {4,"PlayingGUI_92"},//优秀
        {2,"PlayingGUI_109"},//一般
        {1,"PlayingGUI_111"},//差
        {0,"PlayingGUI_111"},//非常差
    };

    private List<Vector3> arrowsPosis = new List<Vector3>();

    /// <summary>
    /// Maps each hand tile that received an arrow to that arrow's position in arrows.
    /// RefreshMJSelect walks it to raise or lower arrows.
    /// </summary>
    private Dictionary<MJItem, int> arrowIndexDic = new Dictionary<MJItem, int>();

    private SelfOwnHandHandler ownHand;

    //箭头选中情况下向上的偏移量 
    private float arrowUpOffset = 33f;

    //箭头y轴偏移
    private float arrowYPosi = 146f;

    //fapaifx偏移
    private float fapaiFXYPosi = 54f;

    //听牌操作action
    private List<TingAction> tingsAction = new List<TingAction>();

    //出的总牌数
    public int totalMjNum;

    /// <summary>
    /// Start value given to InitInfo; OnReset restores totalMjNum from it.
    /// </summary>
    public int MjTotalCount;

    // 四个玩家的父节点，用于播放各座位的特效
    public string[] parentNames = new string[]{ "1", "2", "3", "4"};

    // 手指引导，老玩家点击了开始游戏，就不再有手指提示了
    bool isHandClick;

    /// <summary>
    /// Effect offsets per view seat, indexed like parentNames. Index 0 is view seat 1, so index 2
    /// uses parent "3" and offset (20,194).
    /// </summary>
    public Vector2[] vector2s = new Vector2[] { new Vector2(4,-246),
                                                new Vector2(394,90),
                                                new Vector2(20,194),
                                                new Vector2(-394,86)};

    /// <summary>
    /// Each effect spawned here is added to this list and removed when its timer ends. OnReset
    /// despawns whatever is still listed.
    /// </summary>
    private List<Transform> fxObjs = new List<Transform>();

    public Action BtnStartClickCall;
    public Action BtnReadyClickCall;
     LGuiBase Drops_place;

    /// <summary>
    /// Expects arg to be the panel's LGuiRootMgr, and each widget is fetched by its name under that
    /// root. Both button handlers hide their own button before invoking the callback, so a second
    /// tap cannot fire it again until the button is shown.
    /// </summary>
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        FanPaiFX = gameUIPanelMgr.Get("FanPaiFX");
        remainCount = gameUIPanelMgr.Get("Tx_batter") as LGuiText;
        WiFiIcon = gameUIPanelMgr.Get("WiFiIcon") as LGuiImage;
        Playing_arrows = gameUIPanelMgr.Get("Playing_arrows");
        var icon_batter = gameUIPanelMgr.Get("icon_batter") as LGuiImage;
        icon_batter.ImageName = GameConstDataMgr.PlatFormPicMap("PlayingGUI_72");
        var text = gameUIPanelMgr.Get("Tx_End").GetComponent<LGuiText>();
        text.Text = "桌子已解散，请重新开始游戏";
        gameUIPanelMgr.Get("Playing_End").gameObject.SetActive(false);
        btnStart= gameUIPanelMgr.Get("btn_Start");
        btnStart.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            btnStart.gameObject.SetActive(false);
            BtnStartClickCall?.Invoke();
        },  null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        btn_Change = gameUIPanelMgr.Get("btn_Change");
        btn_Change.gameObject.SetActive(false);
        // Start is wired first and then hidden. OnEndGameUIClick shows it again.
        btnStart.gameObject.SetActive(false);
        btnReady = gameUIPanelMgr.Get("btn_ready");
        btnReady.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            btnReady.gameObject.SetActive(false);
            BtnReadyClickCall?.Invoke();
        }, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        btnReady.gameObject.SetActive(false);

        duiyouObj = gameUIPanelMgr.Get("duiwufen");
        duiyouText = gameUIPanelMgr.Get("duiwu_text") as LGuiText;
        duiyouObj.gameObject.SetActive(false);

        Drops_place= gameUIPanelMgr.Get("Drops_place");

        // The icon starts at level 4 until a reading arrives.
        RefreshWIFI(4);

        haoyoujushu = gameUIPanelMgr.Get("Haoyou_Jushu");
        haoyoujushuText = gameUIPanelMgr.Get("Tx_Jushu") as LGuiText;
        haoyoujushu.gameObject.SetActive(false);

        // Runs once here, and each further call would add another 10 units.
        AdjustOwnMJPos();
    }

    /// <summary>
    /// On curved or bottom-bar screens the arrow container is raised by 10 local units, e.g. y 0
    /// becomes 10.
    /// </summary>
    public void AdjustOwnMJPos()
    {
        if(DeviceInfoManager.Instance.IsCurvedScreen() || DeviceInfoManager.Instance.IsBottomBar())
        {
            var oldVec = Playing_arrows.transform.localPosition;
            Playing_arrows.transform.localPosition = new Vector3(oldVec.x, oldVec.y + 10, oldVec.z);
        }
    }

    public void RefreshWIFI(int level)
    {
        // Unknown levels, e.g. 5 or -1, leave the current icon unchanged.
        if (!wifiPicDic.ContainsKey(level)) return;

        WiFiIcon.ImageName = wifiPicDic[level];
    }

    /// <summary>
    /// Places a deal effect above a tile. x comes from projecting the tile's world position through
    /// the own camera, and y is fixed at fapaiFXYPosi (54). The last deal uses a different prefab.
    /// The effect is removed after 0.4 s, and the null check covers the object being destroyed
    /// before the timer fires.
    /// </summary>
    public void SpawnFaPaiFX(FaiPaiFXData faiPaiFXData)
    {
        var posi = faiPaiFXData.posi;
        var isLast = faiPaiFXData.isLast;

        var posix = GameUtility.ViewPosiX(posi, CameraMgrPanel.ownCamera);
        GameObject go = null;
        if(!isLast)
            go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Fapai", FanPaiFX.transform);
        else
            go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Fapai_01", FanPaiFX.transform);

        go.transform.localPosition = new Vector3(posix, fapaiFXYPosi, 0);
        Singleton<UIManager>.instance.SetFxOrder(go, 801, gameUIPanelMgr.mSortingLayerName);
        fxObjs.Add(go.transform);
        AddTimer(Timer.Register(0.4f, () =>
        {
            if (go != null)
            {
                Singleton<FXManager>.instance.DespawnFX(go.transform);
                fxObjs.Remove(go.transform);
            }
        }));
    }

    /// <summary>
    /// Sets both the start value and the running count, so OnReset can later restore the start
    /// value.
    /// </summary>
    public void InitInfo(int count)
    {
        MjTotalCount = count;
        totalMjNum = MjTotalCount;
        remainCount.Text = count.ToString();
    }

    /// <summary>
    /// Takes num as the new remaining count. Later DeleteCount calls subtract from it.
    /// </summary>
    public void RefreshRemainCount(int num, bool isReconnect)
    {
        totalMjNum = num;
        remainCount.Text = num.ToString();
    }
    public void SetDuiWuFenState(bool isShow)
    {
        duiyouObj.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 当前桌子的所有人的总分拿来给队伍分刷新
    /// </summary>
    /// <param name="scoreData"></param>
    public void RefreshTotalUserScore(TxScoreData scoreData)
    {
        // Does nothing if the label, the data or its list is missing. Only local seats 1 and 3 are
        // summed, e.g. 12 at seat 1, -4 at seat 3 and 30 at seat 2 give 8. The label and sum are
        // then passed to StringUtils.GetPathString to build the text.
        if (duiyouText != null && scoreData != null && scoreData.scores != null)
        {
            int scoreCount = 0;
            for (int i = 0; i < scoreData.scores.Count; i++)
            {
                var data = scoreData.scores[i];
                if (data.localSeat == 1 || data.localSeat == 3)
                {
                    scoreCount += data.score;
                }
            }
            duiyouText.Text = StringUtils.GetPathString(new string[] { "队伍分:", scoreCount.ToString() });
        }
    }

    /// <summary>
    /// Sets the team score from a value computed by the caller, using the same label as
    /// RefreshTotalUserScore.
    /// </summary>
    public void RefreshDuiWuFen(int fenshu)
    {
        duiyouText.Text = StringUtils.GetPathString(new string[] { "队伍分:", fenshu.ToString() });
    }

    /// <summary>
    /// Counts down drawn tiles. Values above 4 are ignored and the result is clamped at zero, e.g.
    /// 3 left minus 4 shows 0, while num 5 changes nothing.
    /// </summary>
    public void DeleteCount(int num)
    {
        if (num <= 4)
        {
            totalMjNum = totalMjNum - num >= 0 ? totalMjNum - num : 0;
            remainCount.Text = totalMjNum.ToString();
        }
    }

    protected override void InitPanel() { }

    /// <summary>
    /// All work is delayed 0.9 s by a timer. TransCompleted("RefreshArrow") is sent on both the win
    /// path and the normal path, so the transition queue is released either way once the proxy
    /// exists.
    /// </summary>
    public void RefreshArrow(List<TingAction> tings)
    {

        AddTimer(Timer.Register(0.9f, () =>
        {
            var proxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (proxy == null)
                return;

            // A player who has already won gets no arrows.
            if(proxy.GetSelfPlayerState == PlayerState.Win){
                TransMgr.Instance.TransCompleted("RefreshArrow");
                return;
            }

            tingsAction = tings;
            // Find returns null if the hand object is absent, and ownHand is then null, so no
            // arrows are placed.
            ownHand = GameObject.Find("OwnMahjongChild_1")?.GetComponent<SelfOwnHandHandler>();
            if (ownHand != null)
            {
                var myMj = ownHand.GeTMyMjList();
                // index counts the arrows made in this call. It matches their position in arrows
                // only while that list started empty, which DisableArrows ensures.
                int index = 0;
                if (tings != null)
                {
                    for (int i = 0; i < tings.Count; i++)
                    {
                        for (int j = 0; j < myMj.Count; j++)
                        {
                            // Every hand tile whose value equals an action's PlayTile gets its own
                            // arrow, so two copies of a tile get two arrows. If one tile matches
                            // several actions, the later index replaces the earlier one in
                            // arrowIndexDic.
                            if (myMj[j].mjV == tings[i].PlayTile)
                            {
                                var arrow = LGuiGlobal.Mgr.CreateModule(Playing_arrows, "Playing_arrow", 0, gameUIPanelMgr.mSortingLayerName);
                                // x follows the tile's screen position, and y is the resting
                                // height arrowYPosi (146).
                                arrow.transform.GetComponent<RectTransform>().anchoredPosition =
                                    new Vector2(GameUtility.ViewPosiX(myMj[j].transform.position, CameraMgrPanel.ownCamera), arrowYPosi);
                                if (arrowIndexDic != null)
                                {
                                    arrowIndexDic[myMj[j]] = index;
                                }
                                index++;
                                if (arrows != null)
                                {
                                    arrows.Add(arrow);
                                }
                            }
                        }
                    }
                }

                // Syncs the new arrows with tiles that are already selected.
                RefreshMJSelect();
            }
            TransMgr.Instance.TransCompleted("RefreshArrow");
        }));
    }

    /// <summary>
    /// Raises the arrow of each selected tile to arrowYPosi + arrowUpOffset (146 + 33 = 179) and
    /// puts the rest back at 146. For a selected tile it sends ShowTingInfo with the tips of the
    /// first action whose PlayTile matches, or null when none does. If no tile is selected,
    /// HideTingInfo is sent once at the end.
    /// </summary>
    public void RefreshMJSelect()
    {
        var proxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;

        if (proxy.GetSelfPlayerState == PlayerState.Win)
            return;

        bool isSelectSomething = false;
        if (arrowIndexDic != null)
        {
            foreach (KeyValuePair<MJItem, int> item in arrowIndexDic)
            {
                MJItem key = item.Key;
                Vector2 Posi = arrows[item.Value].transform.GetComponent<RectTransform>().anchoredPosition;
                if (key.isSelect)
                {
                    isSelectSomething = true;
                    List<TingTips> tingTips = null;
                    if (tingsAction != null)
                    {
                        foreach (TingAction tingAction in tingsAction)
                        {
                            if (tingAction.PlayTile == key.mjV)
                            {
                                tingTips = tingAction.tingTips;
                                break;
                            }
                        }
                    }
                    ApplicationFacade.Instance.SendNotification("ShowTingInfo", tingTips, null);
                    arrows[item.Value].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(Posi.x, arrowYPosi + arrowUpOffset);
                }
                else
                {
                    arrows[item.Value].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(Posi.x, arrowYPosi);
                }
            }
        }
        if (!isSelectSomething)
        {
            ApplicationFacade.Instance.SendNotification("HideTingInfo");
        }
    }

    /// <summary>
    /// Hides the tips first, then destroys the arrow objects immediately. All three arrow
    /// collections are emptied together, so no index in arrowIndexDic can point past the arrows
    /// list.
    /// </summary>
    public void DisableArrows()
    {
        ApplicationFacade.Instance.SendNotification("HideTingInfo");
        foreach (var item in arrows)
        {
            DestroyImmediate(item.gameObject);
        }
        arrows.Clear();
        tingsAction.Clear();
        arrowIndexDic.Clear();
    }

    /// <summary>
    /// Shows the table-dissolved banner for 3 s, reveals the start button and notifies listeners
    /// through OnStartBtnShowCall.
    /// </summary>
    public void OnEndGameUIClick()
    {
        gameUIPanelMgr.Get("Playing_End").gameObject.SetActive(true);
        AddTimer(Timer.Register(3, () =>
        {
            gameUIPanelMgr.Get("Playing_End").gameObject.SetActive(false);
        }));
        btnStart.gameObject.SetActive(true);
        OnStartBtnShowCall?.Invoke();
    }

    public void ShowReadyBtn(bool isShow)
    {
        btnReady.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// After 10 s points the guide hand at the start button, unless isHandClick is set.
    /// </summary>
    IEnumerator HandCountTimer()
    {
        yield return new WaitForSeconds(10);
        
        if (!isHandClick)
        {

            UIHandManager.Instance.TweenHand2Target(btnStart, "Main");
        }
        yield return null;
    }

    public void BtnStartShowHand()
    {
        UIHandManager.Instance.TweenHand2Target(btnStart, "Main");
    }

    /// <summary>
    /// Unity stops a coroutine by name only when it was started with the same name string.
    /// </summary>
    public void StopHandCountTimer()
    {
        this.StopCoroutine("HandCountTimer");
    }

    /// <summary>
    /// 结算动画
    /// </summary>
    public void PlayEndGameAnimate()
    {
        // Plays the end-game effect at the centre anchor, removes it after 1.5 s and then reports
        // EndGameAnimate. HideOption is sent at once, not after the effect.
        var parentTransform = gameUIPanelMgr.Get("Center").transform;
        var go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Endgame", parentTransform);
        Singleton<UIManager>.instance.SetFxOrder(go, 801, gameUIPanelMgr.mSortingLayerName);
        go.transform.localPosition = Vector3.zero;
        fxObjs.Add(go.transform);
        AddTimer(Timer.Register(1.5f, () =>
        {
            if (go != null)
            {
                Singleton<FXManager>.instance.DespawnFX(go.transform);
                fxObjs.Remove(go.transform);
            }
            Singleton<TransMgr>.instance.TransCompleted("EndGameAnimate");
        }));

        ApplicationFacade.Instance.SendNotification("HideOption");
    }

    /// <summary>
    /// 手指引导
    /// </summary>
    /// <param name="isReconnect"></param>
    public void PlayFxUIFigerAnimate(DingQueData dingQueData, bool isReconnect)
    {
        // Nothing appears on a reconnect or when isHuAndGang is set, and both the finger effect
        // and the tip also need zuanViewPos to be 1.
        if (!isReconnect && !dingQueData.isHuAndGang)
        {
            var proxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
            if (proxy.GetGameTableData.zuanViewPos == 1)
            {
                var parentTransform = gameUIPanelMgr.Get("BottomRight").transform;
                var go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Finger", parentTransform);
                Singleton<UIManager>.instance.SetFxOrder(go, 801, null);

                ownHand = GameObject.Find("OwnMahjongChild_1")?.GetComponent<SelfOwnHandHandler>();
                if (ownHand != null)
                {
                    List<MJItem> selfMJ = ownHand.GeTMyMjList();
                    // With an empty hand the effect keeps its prefab position. Otherwise half the
                    // canvas width is subtracted from the projected x of the last tile in the
                    // list, e.g. 1700 on a 1920-wide canvas gives 740, and y is fixed at 20.
                    if (selfMJ.Count > 0)
                    {
                        Vector2 scaledSize = LGuiGlobal.CanvasRectTransform.sizeDelta;
                        go.GetComponent<RectTransform>().anchoredPosition =
                            new Vector2(GameUtility.ViewPosiX(selfMJ[selfMJ.Count - 1].gameObject.transform.position, CameraMgrPanel.ownCamera) - scaledSize.x / 2, 20);
                    }
                }
                else
                {
                    //适配机型 检测不到棋牌的手牌了，写死在右下角，比较靠近最右边的那张牌的位置
                    go.transform.localPosition = new Vector3(-70, 20, 0);
                }

                fxObjs.Add(go.transform);
                // The finger effect is removed after 2 s and, unlike the settlement effects, sends
                // no TransCompleted.
                AddTimer(Timer.Register(2f, () =>
                {
                    if (go != null)
                    {
                        Singleton<FXManager>.instance.DespawnFX(go.transform);
                        fxObjs.Remove(go.transform);
                    }
                }));
            }
            // Shows the first-play tip under the same condition as the finger effect.
            if (proxy.GetGameTableData.zuanViewPos == 1)
            {
                GameTipsData gameTipsData = new GameTipsData();
                gameTipsData.tips = "你是庄家，请先出牌";
                ApplicationFacade.Instance.SendNotification("ShowClientTips", gameTipsData);
            }
        }
    }

    /// <summary>
    /// 血战 -- 花猪（查叫查花猪） -- 逃跑玩家
    /// </summary>
    public void PlayDetailChangeAnimate(DetailChangeData detailChangeData)
    {
        //主要承担赔偿类钱（查花猪、查大叫）赔偿顺门/对家动画特效播放顺序
        var proxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        // With isNotNeedOpSeatIds, every seat whose deltaScore is negative gets the effect, e.g.
        // deltas [-5, 10, 0, -5] play it for seats 0 and 3; otherwise the loserSeatId entries are
        // used. Seat ids go through GetViewPos minus 1 to become 0-based indexes into parentNames
        // and vector2s.
        if (detailChangeData.isNotNeedOpSeatIds)
        {
            for (int i = 0; i < detailChangeData.deltaScore.Count; i++)
            {
                if (detailChangeData.deltaScore[i] < 0)
                {
                    int index = proxy.GetViewPos(i) - 1;
                    _playDetailChangeAnimate(detailChangeData, index);
                }
            }
        }
        else
        {
            foreach (int i in detailChangeData.loserSeatId)
            {
                int index = proxy.GetViewPos(i) - 1;
                _playDetailChangeAnimate(detailChangeData, index);
            }
        }
    }

    /// <summary>
    /// Chooses a prefab from the type. Any other type leaves fxPath empty, so nothing plays and
    /// nothing is reported. Each call reports once, 1.5 s later, so a change with two losers
    /// reports twice.
    /// </summary>
    private void _playDetailChangeAnimate(DetailChangeData detailChangeData, int index)
    {
        var fxPath = "";
        switch (detailChangeData.type)
        {
            case "HuaZhu":
                fxPath = "Avatar/Effects/Fx_UI_Huazhu";
                break;
            case "ChaDaJiao":
                fxPath = "Avatar/Effects/Fx_UI_Weitingpai";
                break;
            case "TuiShui":
                fxPath = "Avatar/Effects/Fx_UI_Tuishui";
                break;
        }
        // index must be 0 to 3 to fit parentNames and vector2s.
        var parentTransform = gameUIPanelMgr.Get(parentNames[index]).transform;
        if (parentTransform && fxPath != "")
        {
            var go = Singleton<FXManager>.instance.GetFXPrefab(fxPath, parentTransform);
            Singleton<UIManager>.instance.SetFxOrder(go, 801, gameUIPanelMgr.mSortingLayerName);
            go.transform.localPosition = vector2s[index];
            fxObjs.Add(go.transform);
            AddTimer(Timer.Register(1.5f, () =>
            {
                if (go.transform != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(go.transform);
                    fxObjs.Remove(go.transform);
                }
                if (detailChangeData != null && detailChangeData.type == "HuaZhu")
                {
                    Singleton<TransMgr>.instance.TransCompleted("HuaZhuAnimate");
                }
                else if (detailChangeData != null && detailChangeData.type == "ChaDaJiao")
                {
                    Singleton<TransMgr>.instance.TransCompleted("ChaDaJiaoAnimate");
                }
                else if (detailChangeData != null && detailChangeData.type == "TuiShui")
                {
                    Singleton<TransMgr>.instance.TransCompleted("TuiShuiAnimate");
                }
            }));
        }
    }

    public void PlayYiPaoDuoXiangAnimate(YiPaoDuoXiangData yiPaoDuoXiangData)
    {
        // localSeatId 1 to 4 becomes index 0 to 3, e.g. seat 2 uses parent "2" and offset
        // (394,90).
        int index = yiPaoDuoXiangData.localSeatId - 1;

        //一炮多响
        var parentTransform = gameUIPanelMgr.Get(parentNames[index]).transform;
        if (parentTransform)
        {
            var go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Yipaoduoxiang", parentTransform);
            Singleton<UIManager>.instance.SetFxOrder(go, 801, gameUIPanelMgr.mSortingLayerName);
            go.transform.localPosition = vector2s[index];
            fxObjs.Add(go.transform);
            AddTimer(Timer.Register(1.55f, () =>
            {
                if (go != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(go.transform);
                    fxObjs.Remove(go.transform);
                }
                // Reported after 1.55 s even if the effect object is gone, but only when the
                // parent transform was found.
                Singleton<TransMgr>.instance.TransCompleted("YiPaoDuoXiang");
            }));
        }
    }

    public void PlayBirdTextAnimate()
    {
        // Centre-anchored bird effect, removed after 1.5 s, after which BirdTextAnimate is
        // reported.
        var parentTransform = gameUIPanelMgr.Get("Center").transform;
        var go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Zhaniao", parentTransform);
        Singleton<UIManager>.instance.SetFxOrder(go, 801, gameUIPanelMgr.mSortingLayerName);
        go.transform.localPosition = Vector3.zero;
        fxObjs.Add(go.transform);
        AddTimer(Timer.Register(1.5f, () =>
        {
            if (go != null)
            {
                Singleton<FXManager>.instance.DespawnFX(go.transform);
                fxObjs.Remove(go.transform);
            }
            Singleton<TransMgr>.instance.TransCompleted("BirdTextAnimate");
        }));
    }

    public void RefreshSuiPian()
    {
        // Shows the drop area with an intro effect and a hover marker for 2 s, then resets the
        // hover and hides the area. OnReset does the same cleanup at once.
        Drops_place.gameObject.SetActive(true);
        var go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Drops_In", Drops_place.transform);
        // This effect is ordered on the "End" sorting layer rather than the panel's own layer.
        Singleton<UIManager>.instance.SetFxOrder(go, 801, "End");
        go.transform.localPosition = Vector3.zero;
        fxObjs.Add(go.transform);
        MonoSingleton<HoverBtnManger>.Instance.HoverBtn("Drops_place", gameUIPanelMgr, gameUIPanelMgr.transform);

        AddTimer(Timer.Register(2, () => {
            if (go != null)
            {
                Singleton<FXManager>.instance.DespawnFX(go.transform);
                fxObjs.Remove(go.transform);
            }
            MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn("Drops_place");
            Drops_place.gameObject.SetActive(false);
        }));
    }

    public void ShowJushu(string jushuText)
    {
        haoyoujushu.gameObject.SetActive(true);
        haoyoujushuText.Text = jushuText;
    }

    protected override void InitDataAndSetComponentState() { }
    protected override void RegisterComponent() { }
    protected override void RegisterMediator()
    {
        // Registers UITableInfoMediator with this panel as its view.
        AddMediator(new UITableInfoMediator(UITableInfoMediatorName, this));
    }

    /// <summary>
    /// Returns the panel to its idle state. The guide hand is reset, the running count is restored
    /// to MjTotalCount while its label is blanked, and the drop area and start button are hidden.
    /// Leftover effects are despawned and the arrows are cleared through DisableArrows.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        MonoSingleton<UIHandManager>.Instance.HandReset();
        totalMjNum = MjTotalCount;
        remainCount.Text = "";
        MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn("Drops_place");
        Drops_place.gameObject.SetActive(false);
        btnStart.gameObject.SetActive(false);
        foreach (var item in fxObjs)
        {
            if (item != null)
            {
                Singleton<FXManager>.instance.DespawnFX(item.transform);
            }
        }
        gameUIPanelMgr.Get("Playing_End").gameObject.SetActive(false);
        DisableArrows();
    }
}
