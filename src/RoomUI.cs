/*
 * A Unity room-selection screen with two views built into the same RoomRight container. One view
 * is a per-mode list of rooms (M_Room_Right). The other is a grid of play modes (M_Room_More).
 * InitRoomRight and InitRoomMore switch between them by hiding the other module. Room tiles are
 * pooled per play mode in roomObjsDic and refilled by RefreshScrollView, while the mode grid is
 * rebuilt each time. A guide hand cycles over selected mode tiles every ten seconds until a drag
 * or reset stops it. Clicks are forwarded to public Action hooks, and a null-conditional invoke
 * skips any hook that is unset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using LGui;
using UnityEngine.UI;
using UnityEngine.Events;
public class RoomUI : BaseUI
{
    public const string Name = "RoomUI";
    public LGuiRootMgr mgr;
    public LGui.LGuiBase HContent;
    public LGuiBase CenterRight;
    public LGuiBase BottomRight;
    /// <summary>
    /// Background of the tile whose roomId matches room.recommendRoom in the latest data refresh.
    /// It is assigned before RefreshRecomLguiBaseItemCall fires, so the listener sees the new tile.
    /// </summary>
    public LGuiBase recommonRoomLguiBase;
    public LGuiImage modeName;
    private LGuiBase btn_setting;
    private LGuiText fast_text;
    public LGuiBase btn_fast;
    /// <summary>
    /// Background of the room named as the novice room. SetTeachParent and RoomTeachReset move it,
    /// so RefreshScrollView with data must have run before either is called.
    /// </summary>
    public LGuiBase recommendRoom;
    private LGuiBase btn_out;
    public RoomItem newRoomItem;
    /// <summary>
    /// Effects spawned through FXManager in OnShow; TimerReset despawns each one and empties the
    /// list.
    /// </summary>
    public List<GameObject> fxObj = new List<GameObject>();
    /// <summary>
    /// Every tile built by RefreshRoomMoreScrollView, kept so the next rebuild or RoomDestory can
    /// destroy them.
    /// </summary>
    private List<GameObject> roomMoreObjs = new List<GameObject>();
    /// <summary>
    /// Pool of room tile modules keyed by play mode. The first data refresh for a mode creates the
    /// tiles; later refreshes reuse them by position.
    /// </summary>
    private Dictionary<string, List<LGuiRootMgr>> roomObjsDic = new Dictionary<string, List<LGuiRootMgr>>();
    /// <summary>
    /// Base content width; RefreshScrollView adds columns to it only when more than six rooms are
    /// shown.
    /// </summary>
    private float contentW = 810f;
    /// <summary>
    /// Tile transform that recommendRoom is put back under when the teaching step ends.
    /// </summary>
    private Transform recommendOriginParent;
    private Dictionary<string, Transform> fxDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Both view modules are created on first use and afterwards only toggled active, so their
    /// listeners are registered once.
    /// </summary>
    private LGuiRootMgr M_Room_More;
    private LGuiRootMgr M_Room_Right;
    public LGuiText Tx_jinbi;
    public LGuiText Tx_zuanshi;
    public enum RoomType
    {
        RoomRight,
        RoomMore
    }
    public RoomType roomType;
    private LGui.LGuiBase RoomRight;
    /// <summary>
    /// Set by SetTeachParent and cleared by RoomTeachReset. While set, the novice room's click also
    /// sends a BI report.
    /// </summary>
    private bool isShowTeach;
    private LGuiImage tx1;
    private LGuiImage tx2;
    private LGuiImage tx3;
    private LGuiImage tx4;
    private LGuiImage tx5;
    private LGuiBase btn_help;
    private bool isUpdateInfo;
    private bool roomRefresh;
    /// <summary>
    /// Parallel lists: entry i of handLoopList is the tile the hand points at, and entry i of
    /// handLoopFXList is that tile's glow image. Both are filled by RefreshRoomMoreScrollView and
    /// cleared by ResetHand.
    /// </summary>
    private List<LGui.LGuiBase> handLoopList = new List<LGuiBase>();
    private List<LGui.LGuiBase> handLoopFXList = new List<LGuiBase>();
    public Action enterDelegate;
    public Action RefreshRecomLguiBaseItemCall;

    public override int TypeZ()
    {
        return 11000;
    }
    public override CanvasType GetCanvasType()
    {
        return CanvasType.all;
    }
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        InitUI();
    }
    public override void OnInit(object initData)
    {
        base.OnInit(initData);
        OnInitCallBack?.Invoke(initData);
    }
    protected override void Start()
    {
        base.Start();
    }
    public override void OnShow()
    {
        base.OnShow();
        OnShowCall?.Invoke();
        // The effect goes into fxObj so Hide can despawn it; each OnShow adds one more.
        GameObject gameObject = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Sunshine", BGRoot.transform);
        Singleton<UIManager>.instance.SetFxOrder(gameObject, 1, SortingLayerName);
        fxObj.Add(gameObject);
    }

    /// <summary>
    /// 推荐房间引导手的循环播放
    /// </summary>
    /// <param name="index">从哪个索引开始播放</param>
    public void PlayHandTween(int index)
    {
        // Nothing starts when the index is out of range, including when the lists are still empty.
        loopIndex = index;
        if (handLoopList.Count > index && index >= 0)
        {
            // Steps back one slot, because PlayHandLoop advances before showing. Example with
            // three tiles and index 0: (0+3-1)%3 = 2, then the first loop tick moves to (2+3+1)%3
            // = 0.
            loopIndex = (loopIndex + handLoopList.Count - 1) % handLoopList.Count;
            this.CancelInvoke("PlayHandLoop");
            // A zero delay runs the first step at once; later steps follow every ten seconds. The
            // previous repeat is cancelled first so two loops never run together.
            this.InvokeRepeating("PlayHandLoop", 0, 10f);
        }
    }
    /// <summary>
    /// Hides the glow at the current slot, advances cyclically, and on the new slot shows the glow
    /// and moves the hand there. A tile whose IsSetHandUI is true gets neither, so that step shows
    /// nothing.
    /// </summary>
    public void PlayHandLoop()
    {
        (handLoopFXList[loopIndex] as LGuiImage).gameObject.SetActive(false);
        // Adding Count keeps the sum positive before the modulo; with three tiles, slot 2 wraps to
        // 0.
        loopIndex = (loopIndex + handLoopList.Count + 1) % handLoopList.Count;
        LGuiBase t = handLoopList[loopIndex];
        if (!t.IsSetHandUI)
        {
            (handLoopFXList[loopIndex] as LGuiImage).gameObject.SetActive(true);
            (handLoopFXList[loopIndex] as LGuiImage).ImageName = GameConstDataMgr.PlatFormPicMap("NewRoomsUI_faguang");
            (handLoopFXList[loopIndex] as LGuiImage).Color = new UnityEngine.Color(1f, 1f, 1f, 1f);
            // The colour is reset to opaque before the alpha loop starts, so the pulse begins
            // fully visible.
            handLoopFXList[loopIndex].SetTweenType(TweenType.AlphaLoop).PlayTween();
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(t, "Main", UIHandManager.HandPriority.Bottom, 804, Vector3.zero, null);
        }
    }
    /// <summary>
    /// Stops the hand loop and clears both target lists, so the next mode grid build starts with
    /// fresh targets.
    /// </summary>
    private void ResetHand()
    {
        this.CancelInvoke("PlayHandLoop");
        MonoSingleton<UIHandManager>.Instance.HandReset();
        handLoopList.Clear();
        handLoopFXList.Clear();
    }
    /// <summary>
    /// Builds the shared Room_Common module that holds the back button, the quick-start button and
    /// its text. It runs once from OnCreate, before either view can be initialised.
    /// </summary>
    private void InitUI()
    {
        mgr = LGui.LGuiGlobal.Mgr.CreateModule(Root, "Room_Common", 0, SortingLayerName);
        // RoomRight and BottomRight both refer to the same object. BottomRight is the parent that
        // btn_fast is restored to after teaching.
        RoomRight = mgr.Get("RoomRight");
        BottomRight = mgr.Get("RoomRight");
        btn_out = mgr.Get("btn_out");
        btn_fast = mgr.Get("btn_fast");
        btn_fast.AddOnClick(BtnFastClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        LoadFx("Avatar/Effects/Fx_UI_Main_btn_fast", btn_fast.transform, true); //加载fx特效
        fast_text = mgr.Get("fast_text") as LGuiText;
        mgr.Get("btn_free_on").gameObject.SetActive(false);
    }
    /// <summary>
    /// The coroutine is started by name, so the string must match the iterator method exactly.
    /// </summary>
    public void ChangeBG(string bgName)
    {
        StartCoroutine("ChangeBGCourtine", bgName);

    }
    GameObject bg;
    //使用协程替换背景，减少背景闪动
    IEnumerator ChangeBGCourtine(string bgName)
    {
        // The new image is created before the old one is removed, so the root always holds at
        // least one background.
        LGuiImage img = LGuiGlobal.Mgr.CreateImage(BGRoot.gameObject, "bg", bgName, true);
        // Scales the image to EventStop's height and keeps its aspect ratio. Example: a 1920x1080
        // image with a stop height of 720 becomes 1280x720.
        img.SizeDelta = new Vector2((img.SizeDelta.x * EventStop.SizeDelta.y) / img.SizeDelta.y, EventStop.SizeDelta.y);
        // Waiting for the end of the frame lets the new image be drawn before the old one is
        // destroyed.
        yield return new WaitForEndOfFrame();
        if (bg != null)
        {
            DestroyImmediate(bg);
        }
        bg = img.gameObject;
    }
    /// <summary>
    /// Shows the room list for a play mode: it stops the hand, builds or re-shows the list module,
    /// hides the mode grid, rebinds the title images and buttons, then shows this mode's pooled
    /// tiles.
    /// </summary>
    public void InitRoomRight(string playMode)
    {
        ResetHand();
        RoomRight.GetComponent<Animation>().Play();
        // The begin-drag listener is only attached on creation; any drag on the list stops the
        // hand loop and resets the hand.
        if (M_Room_Right == null)
        {
            M_Room_Right = LGuiGlobal.Mgr.CreateModule(RoomRight, "M_Room_Right", 0, SortingLayerName);
            ScrollRect.ScrollRectEvent se = new ScrollRect.ScrollRectEvent();
            se.AddListener((vector) =>
            {
                CancelInvoke("PlayHandLoop");
                MonoSingleton<UIHandManager>.Instance.HandReset();
            });
            M_Room_Right.Get("GridHScrollView").GetComponent<LGuiScrollRect>().SetBeginDrag(se);
        }
        else
        {
            M_Room_Right.gameObject.SetActive(true);
        }
        if (M_Room_More != null)
        {
            M_Room_More.gameObject.SetActive(false);
        }
        CenterRight = M_Room_Right.Get("CenterRight");
        btn_help = M_Room_Right.Get("btn_help");
        tx1 = M_Room_Right.Get("tx_1") as LGuiImage;
        tx2 = M_Room_Right.Get("tx_2") as LGuiImage;
        tx3 = M_Room_Right.Get("tx_3") as LGuiImage;
        tx4 = M_Room_Right.Get("tx_4") as LGuiImage;
        tx5 = M_Room_Right.Get("tx_5") as LGuiImage;
        HContent = (M_Room_Right.Get("HContent"));
        // Resets the horizontal scroll to the start and keeps the vertical offset.
        HContent.CachedRectTransform.anchoredPosition = new Vector2(0, HContent.CachedRectTransform.anchoredPosition.y);
        btn_out.AddOnClick(BtnOutClick, RoomType.RoomRight, BtnAnimType.HighLight, ClickType.Open, SoundName.clickInterface);
        btn_fast.AddOnClick(BtnFastClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        btn_help.AddOnClick(BtnHelpClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        // Passing no room takes the pooled path: every mode's tiles are hidden and only playMode's
        // existing tiles are shown.
        RefreshScrollView(null, playMode);
    }
    /// <summary>
    /// Shows the play-mode grid. The tiles are rebuilt each time, then the guide hand is started.
    /// </summary>
    public void InitRoomMore()
    {
        RoomRight.GetComponent<Animation>().Play();
        if (M_Room_More == null)
        {
            M_Room_More = LGuiGlobal.Mgr.CreateModule(RoomRight, "M_Room_More", 0, SortingLayerName);
            ScrollRect.ScrollRectEvent se = new ScrollRect.ScrollRectEvent();
            se.AddListener((vector) =>
            {
                CancelInvoke("PlayHandLoop");
                MonoSingleton<UIHandManager>.Instance.HandReset();
            });
            M_Room_More.Get("GridHScrollView").GetComponent<LGuiScrollRect>().SetBeginDrag(se);
        }
        else
        {
            M_Room_More.gameObject.SetActive(true);
        }
        if (M_Room_Right != null)
        {
            M_Room_Right.gameObject.SetActive(false);
        }
        CenterRight = M_Room_More.Get("CenterRight");
        HContent = (M_Room_More.Get("HContent"));
        HContent.CachedRectTransform.anchoredPosition = new Vector2(0, HContent.CachedRectTransform.anchoredPosition.y);
        // The argument passed to the handler is RoomType.RoomRight, the same value InitRoomRight
        // passes.
        btn_out.AddOnClick(BtnOutClick, RoomType.RoomRight, BtnAnimType.HighLight, ClickType.Open, SoundName.clickInterface);
        RefreshRoomMoreScrollView();
        // Must come after the rebuild, which fills handLoopList; with no targets PlayHandTween
        // does nothing.
        PlayHandTween(0);
    }

    /// <summary>
    /// Loads the effect asynchronously and attaches one instance under parent when the load
    /// completes. These instances are not added to fxObj, so TimerReset does not despawn them.
    /// </summary>
    private void LoadFx(string FxName, Transform parent, bool isPreLoad = false)
    {
        FXManager.LoadFXNotFromPool(FxName, (name, obj) =>
        {
            // A failed load is logged and produces no instance.
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }
            GameObject fx = GameObject.Instantiate(obj as GameObject);
            // After parenting, the local rotation, position and scale are reset so the effect sits
            // centred on the parent at unit scale.
            fx.transform.SetParent(parent);
            fx.transform.localEulerAngles = new Vector3(0, 0, 0);
            fx.transform.localPosition = new Vector3(0, 0, 0);
            fx.transform.localScale = new Vector3(1, 1, 1);
            Singleton<UIManager>.instance.SetFxOrder(fx, 801, SortingLayerName);
        });
    }

    /// <summary>
    /// 刷新右边房间显示
    /// </summary>
    /// <param name="room"></param>
    public void RefreshScrollView(Room room = null, string playMode = "")
    {
        // Does nothing until InitRoomRight has created the list module.
        if (M_Room_Right == null)
        {
            return;
        }
        // The data path fills tiles from room. The else path only toggles pooled tiles and titles
        // for playMode.
        if (room != null)
        {
            List<LGuiRootMgr> tempObjs = null;
            bool isCreate = false;
            // A missing key means this mode has never been filled, so its tiles are created and
            // stored; otherwise the stored list is reused.
            if (roomObjsDic.ContainsKey(playMode))
            {
                tempObjs = roomObjsDic[playMode];
                if (tempObjs == null)
                {
                    Debug.LogError("tempObjs is null");
                }
            }
            else
            {
                tempObjs = new List<LGuiRootMgr>();
                roomObjsDic[playMode] = tempObjs;
                isCreate = true;
            }
            // When roomItems is null the method returns early. A newly created empty pool list
            // stays registered under playMode.
            List<RoomItem> roomItems = room.roomItems;
            if (roomItems == null)
            {
                return;
            }
            // The width of one grid cell, used below to extend the content past six rooms.
            float deltX = HContent.GetComponent<GridLayoutGroup>().cellSize.x;
            int count = 6; //固定个数
            int showCount = 0;//已经显示的个数
            for (int i = 0; i < roomItems.Count; i++)
            {
                RoomItem roomItem = roomItems[i];
                // Rooms with minCoin 0 are skipped and use no pool slot, so showCount counts only
                // the displayed rooms.
                if (roomItem.minCoin != 0) //去掉最小金币
                {

                    //从池子中取出
                    LGuiRootMgr item = null;
                    if (isCreate)
                    {
                        item = LGuiGlobal.Mgr.CreateModule(HContent, "M_Common_room", 0, SortingLayerName);
                        tempObjs.Add(item);
                    }
                    else
                    {
                        // Reuse takes tiles by display order, so this depends on the filtered room
                        // count being no larger than on the first fill.
                        item = tempObjs[showCount];
                    }
                    if (item == null)
                    {
                        Debug.LogError(roomItem.modeName);
                        Debug.LogError(roomItem.name);
                        Debug.LogError("parent is null ,showCount:" + showCount);
                    }
                    showCount++;
                    LGuiBase imgqishou = item.Get("icon_grade");
                    LGuiText txjushu = item.Get("Tx_people") as LGuiText; //几人
                    txjushu.Text = roomItem.playerNum + "人";
                    LGuiText txjinbi = item.Get("Tx_money") as LGuiText; //金币数
                    // The minimum is shown in units of ten thousand from 10000 up, and in
                    // thousands below that. Example: minCoin 5000 and maxCoin 20000 give "5千-2万";
                    // minCoin 20000 and maxCoin 0 give "2万-N万", since only a positive maximum is
                    // printed.
                    float a = roomItem.minCoin >= 10000 ? roomItem.minCoin / 10000f : roomItem.minCoin / 1000f;
                    string b = roomItem.minCoin >= 10000 ? "万" : "千";
                    var maxCoin = roomItem.maxCoin / 10000f;
                    var maxStr = roomItem.maxCoin > 0 ? maxCoin + "" : "N";

                    // A negative maximum means no upper bound, and the minimum is always shown in
                    // ten-thousands. Example: minCoin 5000 gives "0.5万以上".
                    if (roomItem.maxCoin < 0)
                    {
                        a = roomItem.minCoin / 10000f;
                        txjinbi.Text = a + "万以上";
                    }
                    else
                    {
                        txjinbi.Text = a + b + "-" + maxStr + "万";
                    }
                    LGuiImageNum txDF = item.Get("Score") as LGuiImageNum; //底分
                    txDF.Text = roomItem.baseChip + "";
                    LGuiText text = item.Get("Tx_Detail") as LGuiText;
                    LGuiImage bg = item.Get("di_room") as LGuiImage;
                    item.GetComponent<LGuiRoomItem>().RoomName = roomItem.name;
                    LGuiImage labelImage = item.Get("Label") as LGuiImage;
                    bg.AddOnClick(EnterRoomClick, roomItem, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                    // The label only changes for the modes checked below; tiles of other modes
                    // keep the label state they already had.
                    if (roomItem.modeName == "xueliu" || roomItem.modeName == "xuezhan" ||
                        roomItem.modeName == "xueliuhongzhong" || roomItem.modeName == "xueliuhongzhong6")
                    {
                        if (roomItem.Desc == "换三张")
                        {
                            labelImage.gameObject.SetActive(true);
                            labelImage.ImageName = "EntertainmentGameAtlas_16";
                        }
                        else
                        {
                            labelImage.gameObject.SetActive(false);
                        }
                    }
                    // In this mode the label is driven by guo_hu_rate being above 1 rather than by
                    // Desc.
                    if (roomItem.modeName == "erren")
                    {
                        if (roomItem.guo_hu_rate > 1)
                        {
                            labelImage.gameObject.SetActive(true);
                            labelImage.ImageName = "EntertainmentGameAtlas_16_2";
                        }
                        else
                        {
                            labelImage.gameObject.SetActive(false);
                        }
                    }
                    // When there are no horses and no wildcards, the detail line is hidden and the
                    // score is centred. Otherwise the score moves down 15 to make room for the
                    // detail. Example: horseCnt 3 and laiziCount 1 give "3匹马" and "• 有赖子" joined
                    // by GetPathString.
                    if (roomItem.modeName == "jipinghu")
                    {
                        if (roomItem.horseCnt == 0 && roomItem.laiziCount == 0)
                        {
                            text.gameObject.SetActive(false);//不显示
                            txDF.transform.localPosition = Vector3.zero;
                        }
                        else
                        {
                            txDF.transform.localPosition = new Vector3(0, -15, 0);
                            string strMa = roomItem.horseCnt > 0 ? string.Format("{0}匹马", roomItem.horseCnt.ToString()) : "";
                            string strLaiZi = roomItem.laiziCount > 0 ? "• 有赖子" : "";
                            text.Text = StringUtils.GetPathString(strMa, strLaiZi);
                            text.gameObject.SetActive(true);
                        }
                    }
                    // Remembers the novice room and its tile so the teaching flow can move and
                    // restore it.
                    if (roomItem.name == "新手场")
                    {
                        recommendRoom = bg;
                        recommendOriginParent = item.transform;
                        newRoomItem = roomItem;
                        // During teaching the click is rebound to send a BI report before
                        // entering. RoomTeachReset binds the plain EnterRoomClick again.
                        if (isShowTeach)
                        {
                            recommendRoom.AddOnClick((ReceiveObj, Arguments, backArg) =>
                            {
                                MonoSingleton<TalnotiaSDK>.Instance.BIReport(20010 + "", null);
                                EnterRoomClick(ReceiveObj, Arguments, backArg);
                            }, newRoomItem, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
                        }
                    }
                    // The recommended room gets a pulsing "Pitch" highlight, and every other tile
                    // has it hidden. Reused tiles therefore lose a stale highlight.
                    if (room.recommendRoom != null && roomItem.roomId == room.recommendRoom.roomId)
                    {
                        recommonRoomLguiBase = bg;
                        RefreshRecomLguiBaseItemCall?.Invoke();
                        item.Get("Pitch").gameObject.SetActive(true);
                        (item.Get("Pitch") as LGuiImage).Color = Color.white;
                        item.Get("Pitch").SetTweenType(TweenType.AlphaLoop).PlayTween();
                    }
                    else
                    {
                        item.Get("Pitch").gameObject.SetActive(false);
                    }

                }

            }

            // The first six rooms fit in contentW; each further pair adds one cell width. Example:
            // 9 rooms give ceil(3/2) = 2, so the width is 2*deltX + 810. With six or fewer rooms
            // the size is left unchanged.
            if (showCount - count > 0)
            {
                HContent.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.CeilToInt((showCount - count) / 2f) * deltX + contentW, 0);
            }
            // tx5 is hidden by default and shown only by the five-image title below. The data path
            // picks the title from room.playMode, while the pool key comes from the argument.
            tx5.gameObject.SetActive(false);
            if (room.playMode == "xueliu")
            {
                tx1.ImageName = "NewRoomsUI_30";
                tx2.ImageName = "NewRoomsUI_32";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (room.playMode == "xuezhan")
            {
                tx1.ImageName = "NewRoomsUI_30";
                tx2.ImageName = "NewRoomsUI_31";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (room.playMode == "erren")
            {
                tx1.ImageName = "NewRoomsUI_er";
                tx2.ImageName = "NewRoomsUI_ren";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (room.playMode == "jipinghu")
            {
                tx1.ImageName = "NewRoomsUI_guang";
                tx2.ImageName = "NewRoomsUI_dong";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (room.playMode == "dazhong")
            {
                tx1.ImageName = "NewRoomsUI_22";
                tx2.ImageName = "NewRoomsUI_20";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (room.playMode == "huaibei")
            {
                tx1.ImageName = "NewRoomsUI_huai";
                tx2.ImageName = "NewRoomsUI_bei";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (room.playMode == "beifangtuidaohu")
            {
                tx1.ImageName = "NewRoomsUI_bei";
                tx2.ImageName = "NewRoomsUI_fang";
                tx3.ImageName = "NewRoomsUI_tui";
                tx4.ImageName = "NewRoomsUI_dao";
                tx5.ImageName = "NewRoomsUI_hu";
                tx5.gameObject.SetActive(true);
            }
            else if (room.playMode == "guiyang")
            {
                // NewRoomsUI_gui , NewRoomsUI_yang , NewRoomsUI_zhuo , NewRoomsUI_ji
                tx1.ImageName = "NewRoomsUI_gui";
                tx2.ImageName = "NewRoomsUI_yang";
                tx3.ImageName = "NewRoomsUI_zhuo";
                tx4.ImageName = "NewRoomsUI_ji";
            }
            else if (room.playMode == "xueliuhongzhong" || room.playMode == "xueliuhongzhong6")
            {
                tx1.ImageName = "NewRoomsUI_gui";
                tx2.ImageName = "NewRoomsUI_yang";
                tx3.ImageName = "NewRoomsUI_zhuo";
                tx4.ImageName = "NewRoomsUI_ji";
            }
        }
        else
        {
            // Hides every pooled tile of every mode, then re-shows only the requested mode's
            // tiles, if it was ever filled.
            foreach (var item in roomObjsDic)
            {
                foreach (var roomMgr in item.Value)
                {
                    roomMgr.gameObject.SetActive(false);
                }
            }
            if (roomObjsDic.ContainsKey(playMode))
            {
                foreach (var val in roomObjsDic[playMode])
                {
                    val.gameObject.SetActive(true);
                }
            }
            tx5.gameObject.SetActive(false);
            if (playMode == "xueliu")
            {
                tx1.ImageName = "NewRoomsUI_30";
                tx2.ImageName = "NewRoomsUI_32";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (playMode == "xuezhan")
            {
                tx1.ImageName = "NewRoomsUI_30";
                tx2.ImageName = "NewRoomsUI_31";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (playMode == "erren")
            {
                tx1.ImageName = "NewRoomsUI_er";
                tx2.ImageName = "NewRoomsUI_ren";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (playMode == "jipinghu")
            {
                tx1.ImageName = "NewRoomsUI_guang";
                tx2.ImageName = "NewRoomsUI_dong";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (playMode == "dazhong")
            {
                tx1.ImageName = "NewRoomsUI_22";
                tx2.ImageName = "NewRoomsUI_20";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (playMode == "huaibei")
            {
                tx1.ImageName = "NewRoomsUI_huai";
                tx2.ImageName = "NewRoomsUI_bei";
                tx3.ImageName = "NewRoomsUI_8";
                tx4.ImageName = "NewRoomsUI_38";
            }
            else if (playMode == "beifangtuidaohu")
            {
                tx1.ImageName = "NewRoomsUI_bei";
                tx2.ImageName = "NewRoomsUI_fang";
                tx3.ImageName = "NewRoomsUI_tui";
                tx4.ImageName = "NewRoomsUI_dao";
                tx5.ImageName = "NewRoomsUI_hu";
                tx5.gameObject.SetActive(true);
            }
            else if (playMode == "guiyang")
            {
                // NewRoomsUI_gui , NewRoomsUI_yang , NewRoomsUI_zhuo , NewRoomsUI_ji
                tx1.ImageName = "NewRoomsUI_gui";
                tx2.ImageName = "NewRoomsUI_yang";
                tx3.ImageName = "NewRoomsUI_zhuo";
                tx4.ImageName = "NewRoomsUI_ji";
            }
            else if (playMode == "xueliuhongzhong" || playMode == "xueliuhongzhong6")
            {
                tx1.ImageName = "NewRoomsUI_gui";
                tx2.ImageName = "NewRoomsUI_yang";
                tx3.ImageName = "NewRoomsUI_zhuo";
                tx4.ImageName = "NewRoomsUI_ji";
            }
            // Clears the quick-start text; RefreshRecomRoomTxt sets it again only with a non-empty
            // value.
            fast_text.Text = "";
        }
    }
    /// <summary>
    /// The current slot in handLoopList and handLoopFXList, moved by PlayHandTween and
    /// PlayHandLoop.
    /// </summary>
    private int loopIndex = 0;
    //刷新更多房间显示
    public void RefreshRoomMoreScrollView()
    {
        //清理上次创建
        foreach (var item in roomMoreObjs)
        {
            // Destroys the tiles from the previous build immediately, so they are not laid out
            // together with the new ones.
            DestroyImmediate(item);
        }
        roomMoreObjs.Clear();
        // Counts every tile added to the grid, including the reservation tile, to size the content
        // width.
        int showCount = 0;
        // Each config entry becomes one tile in dictionary enumeration order. Its key is passed to
        // OnRoomMore2RoomClick.
        foreach (KeyValuePair<string, RoomMoreData> item in GameConstDataMgr.roomMoreConfig)
        {
            // Three of the normal modes are also registered as guide hand targets. Only
            // beifangtuidaohu starts its glow here; the others get their glow when the loop
            // reaches them.
            if (!item.Value.is2v2)
            {
                //正常的玩法
                LGuiRootMgr moreItem = LGuiGlobal.Mgr.CreateModule(HContent, "M_Common_More", 0, SortingLayerName);
                if (item.Value.playMode == "jipinghu")
                {
                    handLoopList.Add(moreItem.Get("di_room"));
                    handLoopFXList.Add(moreItem.Get("faguang"));
                }
                else if (item.Value.playMode == "beifangtuidaohu")
                {
                    (moreItem.Get("faguang") as LGuiImage).ImageName = GameConstDataMgr.PlatFormPicMap("NewRoomsUI_faguang");
                    moreItem.Get("faguang").SetTweenType(TweenType.AlphaLoop).PlayTween();
                    handLoopList.Add(moreItem.Get("di_room"));
                    handLoopFXList.Add(moreItem.Get("faguang"));
                }
                else if (item.Value.playMode == "dazhong")
                {
                    handLoopList.Add(moreItem.Get("di_room"));
                    handLoopFXList.Add(moreItem.Get("faguang"));
                }
                (moreItem.Get("di_room") as LGuiImage).ImageName = GameConstDataMgr.PlatFormPicMap(item.Value.ImageName);
                moreItem.Get("Label").gameObject.SetActive(item.Value.isLabel);
                (moreItem.Get("Tx_people") as LGuiText).Text = RefreshRoomMoreOnlineNumCall?.Invoke(item.Value.playMode);
                moreItem.Get("M_Common_zezhao").gameObject.SetActive(item.Value.isZeZhao);
                moreItem.Get("di_room").AddOnClick(OnRoomMore2RoomClick, item.Key, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                roomMoreObjs.Add(moreItem.gameObject);
            }
            else
            {
                //2v2模式 2v2数据随便拿一个在获取
                LGuiRootMgr item2v2 = LGuiGlobal.Mgr.CreateModule(HContent, "M_Common_More", 0, SortingLayerName);
                // Each 2v2 entry uses its own image and flags. The online count is always
                // requested with the fixed "xueliu2v2_room" key, and the click passes no argument.
                var tempValue2v2 = item.Value;
                (item2v2.Get("di_room") as LGuiImage).ImageName = GameConstDataMgr.PlatFormPicMap(tempValue2v2.ImageName);
                item2v2.Get("Label").gameObject.SetActive(tempValue2v2.isLabel);
                (item2v2.Get("Tx_people") as LGuiText).Text = RefreshRoomMoreOnlineNumCall?.Invoke("xueliu2v2_room");
                item2v2.Get("M_Common_zezhao").gameObject.SetActive(tempValue2v2.isZeZhao);
                // The 2v2 tile goes to OnRoom2v2ItemClickCall instead of the per-mode handler.
                item2v2.Get("di_room").AddOnClick(OnRoom2v2ItemClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
                roomMoreObjs.Add(item2v2.gameObject);
            }
            showCount++;
        }
        //最后一个预约
        LGuiRootMgr itemYuYueRoom = LGuiGlobal.Mgr.CreateModule(HContent, "M_Common_More", 0, SortingLayerName);
        (itemYuYueRoom.Get("di_room") as LGuiImage).ImageName = GameConstDataMgr.PlatFormPicMap("NewRoomsUI_wanfayuyue");
        itemYuYueRoom.Get("Label").gameObject.SetActive(false);
        (itemYuYueRoom.Get("Tx_people") as LGuiText).gameObject.SetActive(false);
        itemYuYueRoom.Get("M_Common_zezhao").gameObject.SetActive(false);
        // The reservation tile opens the UIYuYue screen directly rather than going through a hook.
        itemYuYueRoom.Get("di_room").AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            ApplicationFacade.Instance.CreateUIHandle("UIYuYue", null, UIManager.UIOpenAction.DestorySameLayer, false);
        }, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        roomMoreObjs.Add(itemYuYueRoom.gameObject);

        // In the mode grid the quick-start button is bound to the grid's own handler.
        btn_fast.AddOnClick(OnBtnRoomMoreFasClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        // Counts the reservation tile added above.
        showCount++;
        float spacing = HContent.GetComponent<GridLayoutGroup>().spacing.x;
        float deltX = HContent.GetComponent<GridLayoutGroup>().cellSize.x;//每次增加1个单元的宽度
        // Every three tiles make one column, rounded up. Example: 7 tiles give 7/3+1 = 3 columns,
        // so the width is 3*(cell+spacing).
        int widthCount = showCount % 3 > 0 ? showCount / 3 + 1 : showCount / 3;
        HContent.GetComponent<RectTransform>().sizeDelta = new Vector2((deltX + spacing) * widthCount, 0);
    }

    //刷新右边推荐房间文字
    public void RefreshRecomRoomTxt(string value)
    {
        // Null or empty input keeps the current text.
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        fast_text.Text = value;
    }
    //进入房间
    private void EnterRoomClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Arguments is the RoomItem bound to the tile when the click was registered.
        EnterRoomClickCall?.Invoke(Arguments);
    }
    /// <summary>
    /// Ends the novice teaching step: it puts the quick-start button and the novice room back into
    /// the room UI and rebinds their normal clicks. Other steps change nothing.
    /// </summary>
    public void RoomTeachReset(RoomStep roomStep)
    {
        if (roomStep == RoomStep.Select)
        {
            isShowTeach = false;
            // Passing false keeps the local layout; the quick-start button below is moved with its
            // world position kept.
            recommendRoom.transform.SetParent(recommendOriginParent, false);
            btn_fast.transform.SetParent(BottomRight.transform, true);
            btn_fast.AddOnClick(BtnFastClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
            recommendRoom.AddOnClick(EnterRoomClick, newRoomItem, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        }
    }
    /// <summary>
    /// Ends this mode's quick-start teaching step by returning the button and its click; the novice
    /// room is not touched.
    /// </summary>
    public void RoomTeachReset(XueliuhongzhongStep roomStep)
    {
        if (roomStep == XueliuhongzhongStep.QuickStart)
        {
            btn_fast.transform.SetParent(BottomRight.transform, true);
            btn_fast.AddOnClick(BtnFastClick, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);
        }
    }

    /// <summary>
    /// Moves the quick-start button and the novice room under the teaching overlay and turns on the
    /// teaching click path. recommendRoom must already be set by a data refresh.
    /// </summary>
    public void SetTeachParent(TeachPopData data)
    {
        isShowTeach = true;
        btn_fast.transform.SetParent(data.bottomRight, false);
        recommendRoom.transform.SetParent(data.centerRightParent, false);
    }
    //点击更多房间右边的快速组局
    private void OnBtnRoomMoreFasClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnRoomMoreFasClickCall?.Invoke();
    }
    //返回大厅
    private void BtnOutClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Passes on the RoomType value bound when the back button was registered.
        OnBtnOutClickCall?.Invoke(Arguments);
    }
    //注册返回更多房间
    public void RegisterBackToRoomMore()
    {
        // Makes the back button go from the room list to the mode grid. It then calls
        // RegisterBackToMain, so the next press leaves for the lobby.
        btn_out.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            M_Room_Right.gameObject.SetActive(false);
            InitRoomMore();
            RegisterBackToMain();
        }, null, BtnAnimType.HighLight, ClickType.Open, SoundName.clickInterface);
    }
    //注册返回大厅
    public void RegisterBackToMain()
    {
        btn_out.AddOnClick(BtnOutClick, RoomType.RoomRight, BtnAnimType.HighLight, ClickType.Open, SoundName.clickInterface);
    }
    //获取当前房间的UI
    public RoomType GetCurRoomType()
    {
        // Returns RoomMore whenever the list module does not exist or is inactive, including
        // before either view has been built.
        if (M_Room_Right != null && M_Room_Right.gameObject.activeSelf)
        {
            return RoomType.RoomRight;
        }
        return RoomType.RoomMore;
    }


    private void OnRoomMore2RoomClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Hides the grid before the hook runs; the hook gets the config key as a string.
        M_Room_More.gameObject.SetActive(false);
        OnRoomMore2RoomClickCall?.Invoke((string)Arguments);
    }
    //2v2
    private void OnRoom2v2ItemClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnRoom2v2ItemClickCall?.Invoke();
    }

    private void BtnFastClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnFastBtnClickCall != null)
            OnFastBtnClickCall();
    }
    private void BtnHelpClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (OnBtnHelpClickCall != null)
            OnBtnHelpClickCall();
    }

    //从RoomUI返回其他UI时调用
    public override void OnOpen(string lastUIName)
    {
        // The base handling runs first, and the hook is then given the previous UI's name.
        base.OnOpen(lastUIName);
        OnOpenCallBack?.Invoke(lastUIName);
    }
    /// <summary>
    /// Stops the guide hand, clears the refresh flags and despawns the effects from OnShow. Pooled
    /// room tiles and grid tiles are kept.
    /// </summary>
    public override void Hide()
    {
        ResetHand();
        base.Hide();
        roomRefresh = false;
        isUpdateInfo = false;
        TimerReset();
    }

    #region
    protected override void InitDataAndSetComponentState()
    {

    }
    protected override void InitPanel()
    {

    }
    protected override void RegisterComponent()
    {

    }
    protected override void RegisterMediator()
    {
        AddMediator(new RoomUIMediator(RoomUIMediator.NAME, this));
    }
    #endregion
    /// <summary>
    /// Returns every effect in fxObj to FXManager and empties the list, so a later OnShow starts
    /// clean.
    /// </summary>
    private void TimerReset()
    {
        foreach (GameObject fx in fxObj)
        {
            Singleton<FXManager>.instance.DespawnFX(fx.transform);
        }
        fxObj.Clear();
    }
    #region Other Action
    /// <summary>
    /// Destroys all pooled room tiles and grid tiles and empties both collections. The next data
    /// refresh of any mode therefore creates its tiles again.
    /// </summary>
    public void RoomDestory()
    {
        ResetHand();
        TimerReset();
        foreach (var item in roomObjsDic)
        {
            foreach (var roomItem in item.Value)
            {
                DestroyImmediate(roomItem.gameObject);
            }
            item.Value.Clear();
        }
        roomObjsDic.Clear();
        foreach (GameObject roomMoreItem in roomMoreObjs)
        {
            DestroyImmediate(roomMoreItem);
        }
        roomMoreObjs.Clear();
    }

    public override void BeforeDispose()
    {
        // The hook runs before the tiles are destroyed, and the base disposal runs last.
        OnDisposeCallBack?.Invoke();
        RoomDestory();
        base.BeforeDispose();
    }
    public override void OnReset()
    {
        base.OnReset();
        roomRefresh = false;
    }

    #endregion
    //玩家的钻石  玩家金币数 初始化
    public Action<object> OnInitCallBack;
    //玩家的钻石  玩家金币数销毁
    public Action OnDisposeCallBack;
    /// <summary>
    /// Public hooks called by the click handlers; each is only invoked when set.
    /// </summary>
    public Action OnFastBtnClickCall;
    public Action OnBtnHelpClickCall;
    public Action OnBtnRoomMoreFasClickCall;
    public Action<object> EnterRoomClickCall;
    public Action<object> OnRoomMore2RoomClickCall;
    public Action OnRoom2v2ItemClickCall;
    public Action<object> OnBtnOutClickCall;
    /// <summary>
    /// Maps a play-mode key to the online-count text. When unset, the tiles get a null text.
    /// </summary>
    public Func<string, string> RefreshRoomMoreOnlineNumCall;
    public Action OnShowCall;

    /// <summary>
    /// Declared with new, so it hides a base-class member with the same name; OnOpen invokes this
    /// one.
    /// </summary>
    public new Action<string> OnOpenCallBack;
}
