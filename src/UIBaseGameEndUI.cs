/*
 * Drives an abstract end-of-round settlement screen. OnCreate reads the settle type from the show
 * argument, then calls InitUIModuleName, CreateModuleUI, InitCommonUI and InitCustomUI in that
 * order, so a subclass names its module first and can use mgr and the common buttons in
 * InitCustomUI. Show and the button clicks only forward to public Action fields that an owning
 * mediator assigns, which keeps game logic out of the view. It also draws an avatar and a
 * scrolling list of score rows, runs short timed effects, and refreshes a countdown for the
 * limited-time gift button every frame in Update.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Text;
using LGui;

public abstract class UIBaseGameEndUI : BaseUI
{
    public const string Name = "UIBaseGameEndUI";

    /// <summary>
    /// Set by the subclass in InitUIModuleName; CreateModuleUI loads the module by this name, so it
    /// must be assigned before that call.
    /// </summary>
    public string uiModuleName;
    /// <summary>
    /// Taken from ShowUIArg.showArg in OnCreate when both are non-null; otherwise it keeps its
    /// current value.
    /// </summary>
    public SettleType settleType;

    protected static List<string> seatList = new List<string>(){
        "",
        "xiajia",
        "shangjia",
        "Duijia",
    };

    /// <summary>
    /// Holds the pending timer from ShowIncreaseAnim so that a repeat call, or OnReset, can cancel
    /// it before it fires.
    /// </summary>
    private Timer mIncreateTimer;
    /// <summary>
    /// Root of the loaded settlement module; every common lookup goes through it, so it is only
    /// usable after CreateModuleUI.
    /// </summary>
    protected LGui.LGuiRootMgr mgr;
    public LGui.LGuiBase nextGame;
    protected LGuiImageNum txNextGame;
    protected LGui.LGuiBase btnClose;
    private LGui.LGuiBase dropsPlace;

    /// <summary>
    /// Invoked after base.Show() has run; the owner attaches its guide-hand and save-animation
    /// logic here.
    /// </summary>
    public Action onShowCall;
    public Action onBtnCloseClickCall;
    public Action onBtnNextGameClickCall;
    public Action onBtnChangeOpponentClickCall;

    /// <summary>
    /// Lists drop-in effects spawned by RefreshSuiPian until their timers despawn them.
    /// </summary>
    private List<Transform> fxObjs = new List<Transform>();

    //限时礼包UI
    private LGui.LGuiRootMgr rootLibaoMgr;
    private LGuiBase btn_Libao;
    private LGuiText Tx_libaoshuzi;

    /// <summary>
    /// Supplies the remaining seconds for the gift countdown; a return of -1 makes Update hide the
    /// gift button.
    /// </summary>
    public System.Func<int> OnGetLeftTimeSeconds;
    public System.Action OnBtnLimitTimeBagClickCall;

    /// <summary>
    /// Reused by Update on every frame to build the countdown text without allocating a new
    /// builder.
    /// </summary>
    StringBuilder daojiShiStr = new StringBuilder("00:00:00");

    /// <summary>
    /// Called first in OnCreate and must set uiModuleName.
    /// </summary>
    protected abstract void InitUIModuleName();

    /// <summary>
    /// Called last in OnCreate, after mgr and the common controls exist.
    /// </summary>
    protected abstract void InitCustomUI();

    public enum HuMode
    {
        NONE,
        ZIMO,
        CHIHU,
        DIANPAO,
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        StopEvent();

        //是否显示离开桌子相关UI
        if (createUIMsg != null && createUIMsg.showArg != null)
        {
            SettleType s = (SettleType)createUIMsg.showArg;
            settleType = s;
        }

        // The order matters: the name must exist before CreateModuleUI, mgr must exist before
        // InitCommonUI, and the common controls must exist before InitCustomUI.
        InitUIModuleName();
        CreateModuleUI();
        InitCommonUI();
        InitCustomUI();
    }

    protected virtual void CreateModuleUI()
    {
        mgr = CreateBaseUIModule(Root, uiModuleName, 0, SortingLayerName);
        // Sets the dynamic canvas one sorting order above CanvasTop, e.g. 10 becomes 11, so the
        // dynamic canvas sorts after the top canvas.
        CanvasDynamic.sortingOrder = CanvasTop.sortingOrder + 1;
    }

    protected virtual void InitCommonUI()
    {
        btnClose = mgr.Get("btn_back");
        nextGame = mgr.Get("Next_End");
        // Both buttons route through the virtual handlers below, which only forward to the Action
        // fields.
        btnClose.AddOnClick(OnBtnCloseClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        nextGame.AddOnClick(OnBtnNextGameClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        // Tx_Next is expected to be an LGuiImageNum, and the label text is set through it.
        txNextGame = mgr.Get("Tx_Next") as LGuiImageNum;
        txNextGame.Text = "下 一 局";

        // Stored for RefreshSuiPian and OnReset, which show and hide this area.
        dropsPlace = mgr.Get("Drops_place");
    }


    #region UI初始化
    public override int TypeZ()
    {
        return 8000;
    }

    public override BaseUI.CanvasType GetCanvasType()
    {
        return BaseUI.CanvasType.Table;
    }

    public override void Show()
    {
        base.Show();
        // The owner's hook fires only after the base show logic has run.
        onShowCall?.Invoke();
    }
    #endregion
    #region UI退出
    public override void BeforeDispose()
    {
        base.BeforeDispose();
        // Disposal and reset both end in OnDispose, giving subclasses one place to release their
        // own resources.
        OnDispose();
    }

    public override void OnReset()
    {
        base.OnReset();
        //移除大结算界面的可能遗留的计时器
        if (mIncreateTimer != null)
        {
            // Cancelling here keeps the ShowIncreaseAnim callback from firing on a panel that has
            // been reset.
            mIncreateTimer.Cancel(false);
            mIncreateTimer = null;
        }

        // Clears the guide hand placed by ShowHandPoint and the hover set by RefreshSuiPian.
        MonoSingleton<UIHandManager>.Instance.HandReset();
        MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn("Drops_place");
        dropsPlace.gameObject.SetActive(false);

        OnDispose();
    }

    protected virtual void OnDispose()
    {
        // Empty hook for subclasses. It is reached from both BeforeDispose and OnReset, so it can
        // run more than once for one panel.
        return;
    }

    #endregion
    #region UI绘制及相关处理逻辑
    /// <summary>
    /// Does nothing when avatarData is null or when its key is absent from avatarConfig; the key is
    /// "item:" followed by itemKindId, e.g. kind 1001 gives item:1001.
    /// </summary>
    protected void DrawAvatar(BagDetail avatarData, bool isWin)
    {
        if (avatarData != null)
        {
            //绘制玩家穿戴的英雄
            var avatarNo = "item:" + avatarData.itemKindId;
            if (GameConstDataMgr.avatarConfig.ContainsKey(avatarNo))
            {
                AvatarConfig itemDetail = GameConstDataMgr.avatarConfig[avatarNo];
                // The prefab loads asynchronously. The callback runs later, and if the load failed
                // it logs the error and creates nothing.
                Singleton<AvatarResManager>.instance.GetAvatorPrefab(itemDetail.type, (name, obj, parameter) =>
                {
                    if (obj == null)
                    {
                        Debug.LogError("Load module error, name = " + name);
                        return;
                    }
                    //创建物体
                    Transform avatarRoot = new GameObject("avatarRoot").transform;
                    // A new root is placed under Role so the 180 degree turn below is applied to
                    // this wrapper and not to the prefab's own transform.
                    GameUtility.SetTransform(avatarRoot, mgr.Get("Role").transform, Vector3.zero, avatarRoot.localScale, Vector3.zero);
                    GameObject avatar = obj as GameObject;
                    // The scale depends on fiveHeads: 520 when it is set, otherwise 260.
                    GameUtility.SetTransform(avatar.transform, avatarRoot, Vector3.zero, itemDetail.fiveHeads ? 520 : 260, 0);
                    // Layer 5 is Unity's built-in UI layer.
                    GameUtility.SetLayer(avatar.transform, 5);
                    avatarRoot.localEulerAngles = new Vector3(0, 180, 0);

                    //播放动画 [A273646]【必现】头像vs开大界面检查，修改为自动播放动画。（给头像添加脚本播放动作即可）
                    if (avatar.GetComponent<AvatarAniBehaviorTree>() == null)
                    {
                        // The animation driver is added only when it is missing: the Win state for
                        // a winner, Shibai otherwise. An existing driver is left untouched.
                        avatar.AddComponent<AvatarAniBehaviorTree>().SetBTAnimationArgu(isWin ? AnimStateName.Win.ToString() : AnimStateName.Shibai.ToString(), false);
                    }
                    // Order 800 sits below the 801 effects and the 804 guide hand used elsewhere
                    // in this class.
                    Singleton<UIManager>.instance.SetFxOrder(avatar, 800, SortingLayerName);
                });
            }
        }
    }

    /// <summary>
    /// 绘制玩家结算的详情面板
    /// </summary>
    /// <param name="detailDesList">详情数据</param>
    /// <param name="mountPoint">挂载点</param>
    public virtual void DrawDetail(List<DetailDes> detailDesList, LGuiBase mountPoint, string detailModuleName, string loseScoreModuleName, string winScoreModuleName)
    {
        // Returns early on a null mount. Otherwise the old rows are always removed first, so a
        // null or empty list leaves the mount cleared.
        if (mountPoint == null)
        {
            return;
        }
        mountPoint.DestroyChildren();
        //格式调整修改
        if (mountPoint.transform.localPosition.z > -150)
        {
            // The mount moves by -150 on z only while its z is above -150. Starting from z = 0 it
            // ends at -150, and a later call on that mount leaves it in place.
            mountPoint.transform.localPosition += new Vector3(0, 0, -150);
        }

        if (detailDesList != null && detailDesList.Count > 0)
        {
            // A fresh detail module is created under the mount and then filled row by row.
            LGui.LGuiRootMgr rootMgr = LGui.LGuiGlobal.Mgr.CreateModule(mountPoint, detailModuleName, 0, SortingLayerName);
            DrawLiushuiDetail(detailDesList, rootMgr, loseScoreModuleName, winScoreModuleName);
        }
    }

    protected virtual void DrawLiushuiDetail(List<DetailDes> detailDesList, LGuiRootMgr rootMgr, string loseScoreModuleName, string winScoreModuleName)
    {
        // The content height is sized up front at 36 per row, e.g. 5 rows give 180, and the scroll
        // view is told the count before any items are added.
        int count = detailDesList.Count;

        float moduleHeight = 36;
        LGuiScrollView scrollView = rootMgr.Get("VarVScrollView") as LGuiScrollView;
        LGuiBase content = rootMgr.Get("VContent");
        content.CachedRectTransform.sizeDelta = new Vector2(content.CachedRectTransform.sizeDelta.x, moduleHeight * count);
        scrollView.ScrollVarInit(false, count);

        for (int i = 0; i < count; i++)
        {
            // Negative scores use the lose row module; zero and positive scores use the win row
            // module.
            CreateLiushuiDetailModule(detailDesList[i], scrollView, content, detailDesList[i].score < 0 ? loseScoreModuleName : winScoreModuleName);
        }
    }

    protected virtual void CreateLiushuiDetailModule(DetailDes detailDes, LGuiScrollView scrollView, LGuiBase content, string scoreModuleName)
    {
        // The row is created under content and then registered with the scroll view at its own
        // size.
        LGuiRootMgr rootMgr = LGui.LGuiGlobal.Mgr.CreateModule(content, scoreModuleName, 0, SortingLayerName);
        (rootMgr.Get("Tx_Score1") as LGui.LGuiText).Text = detailDes.des;
        (rootMgr.Get("Tx_Score2") as LGui.LGuiText).Text = detailDes.times;
        LGuiImageNum scoreBmp = rootMgr.Get("Tx_Score3") as LGuiImageNum;
        // Tx_Score3 may be an image-number or a plain text control. Both paths format the score
        // the same way: 12 shows +12, -5 shows -5 and 0 shows 0.
        if (scoreBmp == null)
        {
            (rootMgr.Get("Tx_Score3") as LGui.LGuiText).Text = detailDes.score > 0 ? ("+" + detailDes.score) : detailDes.score.ToString();
        }
        else
        {
            scoreBmp.Text = detailDes.score > 0 ? ("+" + detailDes.score) : detailDes.score.ToString();
        }

        (rootMgr.Get("Tx_Score4") as LGui.LGuiText).Text = detailDes.direction;

        // The row's root is looked up by the module name itself so it can be handed to the scroll
        // view.
        var scoreObj = rootMgr.Get(scoreModuleName);

        scrollView.AddVarItem(scoreObj, scoreObj.SizeDelta);
    }

    #endregion

    #region 按钮绑定

    /// <summary>
    /// Each click handler ignores its arguments and only invokes its Action field, doing nothing
    /// when the field is unset.
    /// </summary>
    protected virtual void OnBtnCloseClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (onBtnCloseClickCall != null)
        {
            onBtnCloseClickCall();
        }
    }

    protected virtual void OnBtnNextGameClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        onBtnNextGameClickCall?.Invoke();
    }

    protected virtual void OnBtnChangeOpponentClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        onBtnChangeOpponentClickCall?.Invoke();
    }

    #endregion

    #region 点手指
    public void ShowHandPoint()
    {
        // Order 804 keeps the hand above the 800 avatar and the 801 effects.
        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(nextGame, SortingLayerName, UIHandManager.HandPriority.Center, 804);
    }
    #endregion

    public void HideBlackAndNextBtn()
    {
        btnClose.gameObject.SetActive(false);
        nextGame.gameObject.SetActive(false);
    }

    public void ShowIncreaseAnim(System.Action callback)
    {
        // When the module has no btn_jubaopen, nothing is played and the callback never runs.
        LGuiBase juBaoPenBtn = mgr.Get("btn_jubaopen");
        if (juBaoPenBtn != null)
        {
            GameObject fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flygold", juBaoPenBtn.transform);
            Singleton<UIManager>.instance.SetFxOrder(fx, 801, SortingLayerName);
            // A pending run is cancelled first, so only the newest timer stays tracked in
            // mIncreateTimer.
            mIncreateTimer?.Cancel(false);
            // After 2.5 seconds the timer clears its own field, despawns the effect and then runs
            // the callback.
            mIncreateTimer = Timer.Register(2.5f, () =>
             {
                 mIncreateTimer.Cancel(false);
                 mIncreateTimer = null;
                 Singleton<FXManager>.instance.DespawnFX(fx.transform);
                 callback?.Invoke();
             });
        }
    }

    /// <summary>
    /// localSeatId is 1-based: with the default list, 1 gives 本家 and 2 gives 下家. Zero, negative
    /// values or values past the list length log an error and return an empty string.
    /// </summary>
    public virtual string GetSeatName(int localSeatId, List<string> seatName = null)
    {
        if (seatName == null)
        {
            seatName = new List<string>
            {
                "本家",
                "下家",
                "对家",
                "上家"
            };
        }
        if (localSeatId > 0 && localSeatId <= seatName.Count)
        {
            return seatName[localSeatId - 1];
        }
        else
        {
            Debug.LogError("index too long");
            return "";
        }
    }

    #region 活动碎片相关

    /// <summary>
    /// Packs the arguments into one IncreaseData and hands the number animation to
    /// IncreaseFxPlayManager; instanceID is passed through unchanged.
    /// </summary>
    protected void PlayNumIncreaseAnim(int time, long deltaChip, long finalChip, System.Action<string> action, bool useOrginalFormat, int instanceID)
    {
        //碎片
        MonoSingleton<IncreaseFxPlayManager>.Instance.NumIncrease(new IncreaseFxPlayManager.IncreaseData
        {
            time = time,
            deltaChip = deltaChip,
            finalChip = finalChip,
            UpdateCoinTxt = action,
            useOrginalFormat = useOrginalFormat,
            instanceID = instanceID,
        });
    }

    public void RefreshSuiPian()
    {
        // Shows the drop area, plays the drop-in effect at its centre with order 801 on the End
        // layer, and starts the hover. After 2 seconds the timer undoes all three.
        dropsPlace.gameObject.SetActive(true);
        var fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Drops_In", dropsPlace.transform);
        Singleton<UIManager>.instance.SetFxOrder(fx, 801, "End");
        fx.transform.localPosition = Vector3.zero;
        fxObjs.Add(fx.transform);
        MonoSingleton<HoverBtnManger>.Instance.HoverBtn("Drops_place", mgr, mgr.transform);
        // Each call starts its own effect and timer. Each timer despawns only its own effect, but
        // it hides the shared area.
        AddTimer(Timer.Register(2.0f, () => {
            if (fx != null)
            {
                Singleton<FXManager>.instance.DespawnFX(fx.transform);
                fxObjs.Remove(fx.transform);
            }
            MonoSingleton<HoverBtnManger>.Instance.ResetHoverBtn("Drops_place");
            dropsPlace.gameObject.SetActive(false);
        }));
    }
    #endregion

    #region 限时礼包相关
    void OnBtnLimitTimeBagClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnLimitTimeBagClickCall?.Invoke();
    }

    /// <summary>
    /// Loads the effect outside the pool and instantiates a copy under parent at localPosi with
    /// scale 1. A failed load logs and creates nothing.
    /// </summary>
    void LoadFx(string FxName, Transform parent, bool isPreLoad = false, int layer = 801, Vector3 localPosi = default(Vector3))
    {
        FXManager.LoadFXNotFromPool(FxName, (string name, object obj) =>
        {
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }
            //这里特效都不是预设了，走资源拿出来的方法
            GameObject fx = UnityEngine.Object.Instantiate(obj as GameObject);
            GameUtility.SetTransform(fx.transform, parent, localPosi, 1, Vector3.zero);
            Singleton<UIManager>.instance.SetFxOrder(fx, layer, SortingLayerName);
        });
    }
    public void UpdateLimitTimeGiftBagState(bool state)
    {
        // The module, click binding, countdown text and effects are built only on the first true
        // call; later calls only toggle the button.
        if (state && rootLibaoMgr == null)
        {
            rootLibaoMgr = LGui.LGuiGlobal.Mgr.CreateModule(mgr.Get("btn_Libao"), "M_btn_Libao", 0, SortingLayerName);
            btn_Libao = mgr.Get("btn_Libao");
            btn_Libao.AddOnClick(OnBtnLimitTimeBagClick, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
            // Starts hidden during setup; the check below then applies the requested state.
            btn_Libao.gameObject.SetActive(false);
            Tx_libaoshuzi = rootLibaoMgr.Get("Tx_libaoshuzi") as LGui.LGuiText;
            LoadFx("Avatar/Effects/Fx_UI_libao2", rootLibaoMgr.Get("libao2").transform, true);
            PlayFxLiBao();
        }
        if (btn_Libao != null)
        {
            btn_Libao.gameObject.SetActive(state);
        }
    }
    protected override void Update()
    {
        base.Update();
        // Runs only while the gift module exists, is active and has its countdown text.
        if (rootLibaoMgr != null && rootLibaoMgr.gameObject.activeSelf && Tx_libaoshuzi != null)
        {
            daojiShiStr.Clear();
            // The hour part is always 00, and minutes and seconds are zero-padded, e.g. 125
            // seconds gives 00:02:05.
            daojiShiStr.Append("00:");
            if (OnGetLeftTimeSeconds != null)
            {
                var leftTimeSeconds = OnGetLeftTimeSeconds();
                // A value of -1 means the gift is gone, so the button is hidden instead of the
                // text being updated. Without a provider the text is left unchanged.
                if (leftTimeSeconds != -1)
                {
                    var min = leftTimeSeconds / 60;
                    if (min < 10)
                    {
                        daojiShiStr.Append(0);
                    }

                    daojiShiStr.Append(min);
                    daojiShiStr.Append(":");
                    var sec = leftTimeSeconds % 60;
                    if (sec < 10)
                    {
                        daojiShiStr.Append(0);
                    }
                    daojiShiStr.Append(sec);
                    Tx_libaoshuzi.Text = daojiShiStr.ToString();
                }
                else
                {
                    UpdateLimitTimeGiftBagState(false);
                }
            }
        }
    }
    void PlayFxLiBao()
    {
        // Needs btn_Libao, which UpdateLimitTimeGiftBagState sets just before calling this.
        GameObject fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flyto_btn_Libao", btn_Libao.transform);
        Singleton<UIManager>.instance.SetFxOrder(fx, 801, SortingLayerName);
    }
    #endregion
}
