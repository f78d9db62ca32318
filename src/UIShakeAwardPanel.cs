/*
 * Runs a timed tapping round on a money tree inside a popup, then hands out the coins. OnCreate
 * builds the UI module and its effects. StartShaking arms a round with a coin target. After that,
 * Update and taps on the tree both push curCoins toward maxCoins, and both go through CheckCoins,
 * which clamps the count, disables the tree and schedules Settle. Settle opens a prize popup whose
 * confirm button invokes receiveCoinsCall and then onCloseCall. ShowPart, ShowShakeBtn and
 * InitTimeLabels switch between the idle and shaking views and label the time windows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using LGui;
using UnityEngine;

public class UIShakeAwardPanel : BaseUI
{
    public const string Name = "UIShakeAwardPanel";
    private LGuiRootMgr mgr;

    private LGuiBase contentNode;
    private LGuiBase btn;
    public Action onShakeCall;
    private LGuiBase btnGray;
    private LGuiBase btnClose;
    public Action onCloseCall;

    private LGuiBase txNerong;
    private LGuiBase txYaoNeirong;
    public LGuiText txTime1;
    public LGuiText txTime2;
    public Color txColorDisabled;
    public Color txColorEnabled;
    private LGuiBase txDaojishi;
    private LGuiImageNum txShuzi;
    private LGuiBase txJinbishuzi;
    private LGuiImageNum txJinbi;

    private GameObject diYqs;
    private GameObject yqs02;
    private Transform yqsModel;
    private LGuiBase clickArea;
    private LGuiBase layerCanvas;

    public const string txSuffixPre = " 已过期";
    public const string txSuffixCur = " 开启中";
    public const string txSuffixNext = " 未开启";

    private Animator treeAnimator;

    /// <summary>
    /// Local positions under layer_canvas for the finger hint: it starts at toButton, and
    /// ShowPart(true) moves it to toTree over half a second.
    /// </summary>
    private Vector3 toButton = new Vector3(50, -340, -40);
    private Vector3 toTree = new Vector3(95, -55, -40);

    private Transform handAnimTF;

    private DG.Tweening.Tweener tweener;

    #region 倒计时
    /// <summary>
    /// Recomputed on every filling frame as the unfilled share of maxSpan: with 50 of 200 coins it
    /// is (1 - 0.25) * 4 = 3 seconds.
    /// </summary>
    private float leftTime = 4f;
    private const float maxSpan = 4f;
    /// <summary>
    /// With maxCoins 200 a tap adds (int)(0.025 * 200) = 5 coins, so 40 taps fill the pot without
    /// any help from time.
    /// </summary>
    private float percent = 0.025f;//每次点击所占的百分比
    /// <summary>
    /// The shown countdown is leftTime scaled by this factor and rounded up, so a full 4 second
    /// round starts by showing 5.
    /// </summary>
    private const float fakeRate = 1.25f;
    private int curCoins;
    private int maxCoins;
    /// <summary>
    /// Fractional coins carried from one frame to the next; StartShaking resets it to 0.
    /// </summary>
    private float coinRemainder;

    private const float updateSpan = 0.1f;
    /// <summary>
    /// Time left until Update next refreshes the labels; UpdateCTUI resets it to updateSpan, so
    /// labels refresh about every 0.1 s, and a tap refreshes them at once.
    /// </summary>
    private float curSpan = updateSpan;
    #endregion

    #region 摇晃逻辑
    public Action receiveCoinsCall;
    private const float maxEffectSpan = 0.5f;
    /// <summary>
    /// Cooldown for PlayClickEffect; it only counts down in UpdateCoinsAndTime while the pot is not
    /// full.
    /// </summary>
    private float curEffectSpan;
    /// <summary>
    /// Touch rings in spawn order; each one is despawned by a DespawnRingEffect call made 0.35 s
    /// after it spawned, which always removes the oldest entry first.
    /// </summary>
    private List<Transform> ringEffectList;
    #endregion

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        StopEvent();
        // Every mgr.Get below looks up a node by name inside the YqsUI module created here.
        mgr = LGuiGlobal.Mgr.CreateModule(Root, "YqsUI", 0, SortingLayerName);

        contentNode = mgr.Get("content_node");
        contentNode.SetTweenType(TweenType.PopUp).PlayTween();

        btn = mgr.Get("btn");
        btn.AddOnClick(OnShake, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

        btnGray = mgr.Get("btn_gray");

        btnClose = mgr.Get("btn_Close");
        btnClose.AddOnClick(OnClose, null, BtnAnimType.Scale, ClickType.Open, SoundName.clickInterface);

        txNerong = mgr.Get("Tx_nerong");
        txYaoNeirong = mgr.Get("Tx_yao_neirong");
        txTime1 = mgr.Get("Tx_time1") as LGuiText;
        txTime2 = mgr.Get("Tx_time2") as LGuiText;
        txColorDisabled = txTime1.Color;
        txColorEnabled = txTime2.Color;
        txDaojishi = mgr.Get("Tx_daojishi");
        txShuzi = mgr.Get("Tx_shuzi") as LGuiImageNum;
        txJinbishuzi = mgr.Get("Tx_jinbishuzi");
        txJinbi = mgr.Get("Tx_jinbi") as LGuiImageNum;

        this.diYqs = mgr.Get("di_Yqs").gameObject;
        this.yqs02 = mgr.Get("Yqs_02").gameObject;
        this.yqsModel = mgr.Get("Yqs_model").transform;
        this.clickArea = mgr.Get("click_area");
        clickArea.AddOnClick(OnTreeClick, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.common_jinzhuclick);
        // The tree stays untappable until StartShaking enables it, so no coins can be added before
        // a round is armed.
        this.clickArea.gameObject.SetActive(false);
        this.layerCanvas = mgr.Get("layer_canvas");




        // treeAnimator is assigned only in this callback and only when obj is non-null, yet
        // OnTreeClick and BackToIdle use it.
        FXManager.LoadFXNotFromPool("Avatar/Models/Yaoqianshu", (name, obj) =>
        {

            if (obj != null)
            {
                GameObject model = Instantiate(obj as GameObject);
                model.transform.SetParent(yqsModel, false);
                model.transform.localPosition = Vector3.zero;
                Singleton<UIManager>.instance.SetFxOrder(model, 802, SortingLayerName);
                treeAnimator = model.GetComponent<Animator>();
                FXManager fx_Yaoqianshu = Singleton<FXManager>.instance;
                //为摇钱树添加光点并处理order层级关系
                Singleton<UIManager>.instance.SetFxOrder(fx_Yaoqianshu.GetFXPrefab("Avatar/Effects/Fx_Yaoqianshu_Bone006", GameUtility.FindChild(model.transform, "Bone006")), 802, SortingLayerName);
                Singleton<UIManager>.instance.SetFxOrder(fx_Yaoqianshu.GetFXPrefab("Avatar/Effects/Fx_Yaoqianshu_Rzhigan002", GameUtility.FindChild(model.transform, "Rzhigan002")), 802, SortingLayerName);
                Singleton<UIManager>.instance.SetFxOrder(fx_Yaoqianshu.GetFXPrefab("Avatar/Effects/Fx_Yaoqianshu_Zhigan004", GameUtility.FindChild(model.transform, "zhigan004")), 802, SortingLayerName);
            }
            else
            {
                Debug.LogError(name + " obj = null");

            }
        });

        // The finger hint is parented to layer_canvas, starts at toButton and stays hidden until
        // ShowPart(true) shows it.
        handAnimTF = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Teach_Finger", layerCanvas.transform).transform;
        Singleton<UIManager>.instance.SetFxOrder(handAnimTF.gameObject, 804, SortingLayerName);
        handAnimTF.localPosition = toButton;
        handAnimTF.gameObject.SetActive(false);





        Singleton<UIManager>.instance.SetFxOrder(Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Yqs_UI", mgr.transform), 802, SortingLayerName);
        // The panel opens in the idle view: the shaking-only counters and the finger are hidden.
        ShowPart(false);
    }

    public override int TypeZ()
    {
        return 9000;
    }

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
        AddMediator(new UIShakeAwardMediator(UIShakeAwardMediator.NAME, this));
    }

    public override void Hide()
    {
        base.Hide();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
    }

    public override void BeforeDispose()
    {
        base.BeforeDispose();
        MonoSingleton<PopupManager>.Instance.HidePanelCall(Name);
    }


    private void OnShake(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // The button adds no logic of its own and only forwards to whatever onShakeCall holds.
        onShakeCall?.Invoke();
    }

    private void OnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        onCloseCall?.Invoke();
    }

    private void OnTreeClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Once the pot is full, taps are ignored, because CheckCoins has already disabled the tree
        // and scheduled Settle.
        if (curCoins >= maxCoins) return;

        treeAnimator.SetBool("Clicked", true);
        // Each tap cancels the pending BackToIdle and schedules it again, so the tree returns to
        // idle 0.5 s after the last tap.
        CancelInvoke("BackToIdle");
        Invoke("BackToIdle", maxEffectSpan);
        // Truncated to an int, but a tap always adds at least 1 coin, even when maxCoins is below 40.
        curCoins += Math.Max(1, (int)(percent * maxCoins));
        // CheckCoins runs before the labels update, so a tap that overshoots is clamped to
        // maxCoins first.
        CheckCoins();
        UpdateCTUI(leftTime, curCoins);
        // The first tap, or a tap after the pop has finished, scales the coin label to 1.6 over
        // updateSpan. A tap during a running pop restarts the label's tweens instead of starting
        // another one.
        if (tweener == null || !tweener.IsPlaying())
        {
            tweener = txJinbi.transform.DOScale(1.6f, updateSpan);
        }
        else if (tweener.IsPlaying())
        {
            txJinbi.transform.DORestart(true);
        }
        PlayClickEffect();
        PlayRingEffect();
    }

    private void PlayRingEffect()
    {
        if (ringEffectList == null) ringEffectList = new List<Transform>();
        GameObject model = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Touch", layerCanvas.transform);
        // Converts the pointer from screen pixels to canvas-centred units: with the pointer at 75%
        // of the screen width and a canvas 1080 wide, x = (0.75 - 0.5) * 1080 = 270.
        model.transform.localPosition = new Vector3((Input.mousePosition.x / Screen.width - 0.5f) * LGuiGlobal.CanvasRectTransform.sizeDelta.x, (Input.mousePosition.y / Screen.height - 0.5f) * LGuiGlobal.CanvasRectTransform.sizeDelta.y, -40);
        ringEffectList.Add(model.transform);
        Invoke("DespawnRingEffect", 0.35f);
        Singleton<UIManager>.instance.SetFxOrder(model, 802, SortingLayerName);
    }

    private void DespawnRingEffect()
    {
        // Does nothing when the list is empty.
        if (ringEffectList != null && ringEffectList.Count > 0)
        {
            Singleton<FXManager>.instance.DespawnFX(ringEffectList[0]);
            ringEffectList.RemoveAt(0);
        }
    }

    private void PlayClickEffect()
    {
        // Limits the tap burst to one per 0.5 s of filling time, while ring effects still spawn on
        // every tap.
        if (curEffectSpan > 0) return;
        Singleton<UIManager>.instance.SetFxOrder(Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Yaoqianshu_Touch", mgr.transform), 802, SortingLayerName);
        curEffectSpan = maxEffectSpan;
    }

    private void Update()
    {
        // Coins and the countdown advance first; TweenBack then eases the coin label back from the
        // tap pop.
        UpdateCoinsAndTime();
        TweenBack();
    }

    /// <summary>
    /// Time fills the pot by itself: a full maxSpan of frames yields maxCoins, and each frame's
    /// fractional share is carried over to the next frame.
    /// </summary>
    private void UpdateCoinsAndTime()
    {
        // Before StartShaking both counts are 0, so this returns at once; it also stops everything
        // once the pot is full.
        if (curCoins >= maxCoins) return;
        // The fraction is kept between frames, so a small maxCoins at a high frame rate still fills.
        coinRemainder += Time.deltaTime / maxSpan * maxCoins;
        // With maxCoins 200 at 60 fps, each frame adds about 0.83. The first frame keeps 0.83 and
        // adds no coin; the second reaches 1.67, adds 1 and keeps 0.67.
        int wholeCoins = (int)Math.Floor(coinRemainder);
        coinRemainder -= wholeCoins;
        curCoins += wholeCoins;
        CheckCoins();
        // The countdown comes from the coin count, not from a clock, so taps shorten it as well.
        leftTime = (1 - (float)curCoins / maxCoins) * maxSpan;

        // The effect cooldown ticks before the refresh throttle returns, so it drops on every
        // filling frame.
        curEffectSpan -= Time.deltaTime;
        if (curSpan > 0)
        {
            curSpan -= Time.deltaTime;
            return;
        }

        UpdateCTUI(leftTime, curCoins);

    }

    private void UpdateCTUI(float time, int coins)
    {
        // Example: leftTime 3 gives Ceiling(3 * 1.25) = 4; at 0 the label reads 0.
        UpdateCTUI((int)Math.Ceiling(time * fakeRate), coins);
    }

    private void UpdateCTUI(int time, int coins)
    {
        // This overload writes its values unchanged, which is how CheckCoins shows exactly 0 when
        // the pot fills.
        txShuzi.Text = time.ToString();
        txJinbi.Text = coins.ToString();
        curSpan = updateSpan;
    }

    public void StartShaking(int coins)
    {
        // Arms a round. With coins 0 or below, both UpdateCoinsAndTime and OnTreeClick return at
        // once, so CheckCoins never runs and Settle is never scheduled. leftTime is not reset
        // here, but the first filling frame recomputes it.
        clickArea.gameObject.SetActive(true);
        curCoins = 0;
        coinRemainder = 0f;
        maxCoins = coins;
    }

    private void CheckCoins()
    {
        // Clamps an overshoot from a tap or a long frame. On reaching the target it disables the
        // tree, shows 0 and the full count, returns the tree to idle, and calls Settle 0.8 s
        // later.
        if (curCoins > maxCoins)
        {
            curCoins = maxCoins;
        }

        if (curCoins == maxCoins)
        {
            clickArea.gameObject.SetActive(false);
            UpdateCTUI(0, maxCoins);
            Invoke("Settle", 0.8f);
            BackToIdle();
        }
    }

    private void BackToIdle()
    {
        treeAnimator.SetBool("Clicked", false);
    }

    private void TweenBack()
    {
        // Once the pop tween has stopped and the label is still larger than 1, it is eased to 1.3
        // over 0.3 s.
        if (tweener == null) return;
        if (txJinbi.transform.localScale.x <= 1) return;
        if (tweener.IsPlaying()) return;
        txJinbi.transform.DOScale(1.3f, 0.3f);
    }

    private void Settle()
    {
        // Hides the shaking view and leaves only the gray button, then opens the prize popup for
        // the full maxCoins.
        ShowPart(false);
        ShowShakeBtn(false);
        ShowRewardData showRewardData = new ShowRewardData();
        showRewardData.rewardList = new List<RewardDetail>();
        showRewardData.rewardList.Add(new RewardDetail() { isLguiImage = true, picUrl = "Commond_jinbi_2", count = maxCoins, unit = "金币" });
        PrizeTipsData prizeTipsData = new PrizeTipsData()
        {
            timer = 2,
            showRewardData = showRewardData,
            HeadImg = "Commond_UI1_57",
            prizeTipsType = PrizeTipsType.NormalBtnNeedClick,
            yesCallBack = () =>
            {
                // The coins are received before the close callback runs.
                receiveCoinsCall?.Invoke();
                onCloseCall?.Invoke();
            }
        };
        ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel", prizeTipsData, UIManager.UIOpenAction.DestorySameLayer, false);
    }

    public void ShowShakeBtn(bool canReceiveAward)
    {
        // The real and the gray button are always set to opposite states here.
        btn.gameObject.SetActive(canReceiveAward);
        ShowGrayBtn(!canReceiveAward);
    }

    private void ShowGrayBtn(bool doShow)
    {
        btnGray.gameObject.SetActive(doShow);
    }

    public void ShowHandAnim(bool doShow)
    {
        handAnimTF.gameObject.SetActive(doShow);
    }

    public void ShowPart(bool shaking)
    {
        // shaking true shows Yqs_02, the countdown, the coin counter and the finger, and moves the
        // finger to the tree. ShowGrayBtn runs after ShowShakeBtn, so the gray button's final
        // state follows !shaking.
        diYqs.SetActive(!shaking);
        yqs02.SetActive(shaking);
        ShowShakeBtn(!shaking);
        ShowGrayBtn(!shaking);
        txDaojishi.gameObject.SetActive(shaking);
        txJinbishuzi.gameObject.SetActive(shaking);
        ShowHandAnim(shaking);
        if (shaking)
        {
            handAnimTF.DOLocalMove(toTree, .5f);
        }
    }

    public void InitTimeLabels(string timesStr, long svrTime)
    {
        // Empty or null input leaves both labels unchanged.
        if (string.IsNullOrEmpty(timesStr)) return;
        List<string> times = new List<string>();
        // Windows are separated by ';' and their ends by '-', giving a flat list of begin and end
        // times in pairs.
        string[] ts = timesStr.Split(';');
        foreach (string t in ts)
        {
            string[] tss = t.Split('-');
            foreach (string tsss in tss)
            {
                // Drops the last three characters, so "12:00:00" becomes "12:00".
                times.Add(tsss.Substring(0, tsss.Length - 3));//截取到分钟
            }
        }
        // svrTime is read as seconds since the Unix epoch and turned into a local time of day.
        DateTime datetime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        datetime = datetime.AddSeconds(svrTime);
        TimeSpan curTime = datetime.TimeOfDay;
        // Pairs of begin and end times; an odd trailing entry is ignored.
        int spanCount = times.Count / 2;
        // -1 while no window is open now.
        int curIndex = -1;
        for (int i = 0; i < spanCount; i++)
        {
            string beginTimeStr = times[i * 2];
            // DateTime.Parse gives today's date, and only TimeOfDay is compared. Ends are
            // exclusive, and a window whose end is earlier than its begin never matches.
            DateTime begin = DateTime.Parse(beginTimeStr);
            TimeSpan beginTime = begin.TimeOfDay;
            string endTimeStr = times[i * 2 + 1];
            DateTime end = DateTime.Parse(endTimeStr);
            TimeSpan endTime = end.TimeOfDay;
            if (curTime >= beginTime && curTime < endTime)
            {
                curIndex = i;
                break;
            }
        }

        // Only the first two windows are labeled. A window reads open while the current time is
        // inside it, not yet open before it and expired after it.
        string Suffix(int w) => curIndex == w ? txSuffixCur : curTime < DateTime.Parse(times[w * 2]).TimeOfDay ? txSuffixNext : txSuffixPre;
        // Example with "12:00:00-13:00:00;18:00:00-19:00:00": at 12:30 curIndex is 0, so label 1
        // reads open in the enabled color and label 2 reads not yet open. At 14:00 curIndex is -1,
        // so label 1 reads expired.
        if (curIndex <= 0)
        {
            StringBuilder b = new StringBuilder();
            b.Append(times[0]).Append('-').Append(times[1]).Append(Suffix(0));
            txTime1.Text = b.ToString();
            txTime1.Color = curIndex == 0 ? txColorEnabled : txColorDisabled;
            if (spanCount > 1)
            {
                b.Clear();
                b.Append(times[2]).Append('-').Append(times[3]).Append(Suffix(1));
                txTime2.Text = b.ToString();
                txTime2.Color = txColorDisabled;
            }
            return;
        }
        // Reached when curIndex is 1 or more: the first window always reads expired, and label 2
        // shows the second window, which needs at least four entries in times.
        StringBuilder b2 = new StringBuilder();
        b2.Append(times[0]).Append('-').Append(times[1]).Append(txSuffixPre);
        txTime1.Text = b2.ToString();
        txTime1.Color = txColorDisabled;
        b2.Clear();
        b2.Append(times[2]).Append('-').Append(times[3]).Append(Suffix(1));
        txTime2.Text = b2.ToString();
        txTime2.Color = curIndex == 1 ? txColorEnabled : txColorDisabled;
    }
}
