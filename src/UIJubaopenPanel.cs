/*
 * Drives a panel that shows saved and collectable coin amounts, a popup that shows rule text, and
 * a small toggle module, each paired with a PureMVC mediator. UIJubaopenPanel looks up its widgets
 * from an LGui module in OnCreate. Its mediator then feeds data in through RefreshJuBaoPenUI,
 * ShowGetAwardNumberJump and StartReviceAward, and learns of button clicks through the public
 * System.Action fields. The panel moves between SetHasAwardState, SetWithoutAwardState and
 * SetGetAwardState, and Update redraws a countdown twice a second only while showCountdown is set.
 * The rule panel and the laizi module follow the same pattern: the module exposes callbacks, and
 * its mediator wires them in its constructor and sets visibility from notifications or proxy data.
 */
using LGui;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every widget field is filled in OnCreate, and all public methods below assume it has already
/// run.
/// </summary>
public class UIJubaopenPanel : BaseUI
{
    public const string Name = "UIJubaopenPanel";
    public const string UIJubaopenMediatorName = "UIJubaopenMediator";
    public LGuiRootMgr mgr;
    private LGuiBase duihua;
    private LGuiText duihuaText;

    private LGuiBase title;
    private LGuiBase jinzhuGroup;
    private LGuiBase jinzhu;
    //顶部说明
    private LGuiBase ruleBtn;
    private LGuiBase closeBtn;
    private LGuiBase getNormalAwardBtn;
    private LGuiBase getOtherAwardBtn;
    private LGuiBase getGaryNormalAwardBtn;
    private LGuiBase getGaryOtherAwardBtn;
    private LGuiBase getMoreBtn;
    private LGuiText addProportionTitle;
    private LGuiText addProportionText;
    private LGuiText countDownText;
    private LGuiText centerText;
    private LGuiText curSave;
    private LGuiText maxCanGetText;
    /// <summary> 左上
    public LGuiImageNum centerBigGetTextText;
    /// <summary> 左下，存钱上限
    private LGuiImageNum maxcenterBigGetText;
    private GameObject normalConten;
    /// <summary> [多送]面板
    private LGuiBase duosongParent;
    private LGuiText duosongText;
    /// <summary> 軚面板 
    private LGuiBase di_jubaopen;

    /// <summary>
    /// These are effect instances owned by the panel. BeforeDispose despawns both lists through
    /// FXManager and clears them, so anything added here must come from FXManager.
    /// </summary>
    private List<GameObject> awardFxList = new List<GameObject>();
    private List<GameObject> fxList = new List<GameObject>();
    public System.Action OnShowCall;
    /// <summary>UIJubaopenMediator 关闭按钮回调</summary>
    public System.Action OnBtnCloseCall;
    /// <summary>UIJubaopenMediator 说明按钮回调</summary>
    public System.Action OnBtnOpenRuleCall;
    /// <summary>UIJubaopenMediator 获取更多回调</summary>
    public System.Action OnBtnOpenGetMoreCall;
    public System.Action OnGetNormalAwardCall;
    public System.Action OnGetOtherAwardCall;
    public System.Action OnReqRefreshCall;
    private Vector3 mAvatarScale = new Vector3(800, 800, 800);
    private Vector3 mAvatarPos = Vector3.zero;
    private Vector3 mAvatarEulerAngles = Vector3.zero;

    /// <summary>
    /// OnCreate sets this from the show argument, and it is null when that argument is of another
    /// type. SetHasAwardState reads isCanGetReward from it when isGameScene is true.
    /// </summary>
    public JuBaoPenStartEndParam startEndParam;
    public bool isGameScene;

    /// <summary>是否在播放领取存钱罐过程</summary>
    public bool isPlayingGetAwardAnim = false;
    /// <summary>是否在播放领取存钱罐显示结果阶段(无按钮阶段)</summary>
    public bool isShowingGetAwardState = false;

    /// <summary>
    /// InCreaseFx records these final values when its animation ends, or straight away when the
    /// matching increase is zero.
    /// </summary>
    public int addProportionLastNum;
    public long maxCanGetLastNum;
    public long awardTextLastNum;
    public bool isFirstJum;
    /// <summary>
    /// Gates Update: it is true while waiting for the next collection and false once a reward is
    /// collectable, so the countdown text stays blank then.
    /// </summary>
    private bool showCountdown = true;

    /// <summary>
    /// Kept so that BeforeDispose can cancel a pending callback.
    /// </summary>
    private Timer getAwardTimer;
    private Timer flyCoinTimer;
    private Timer hideAwardTimer;

    public override void Hide()
    {
        base.Hide();
    }
    public override void OnShow()
    {
        base.OnShow();
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_jinzhudown, SoundType.Fx, isLoop: false);
    }
    /// <summary>
    /// Tears down everything that could call back into destroyed widgets. It despawns the effects,
    /// cancels the pending timers and stops the number animation, all before base.BeforeDispose
    /// runs.
    /// </summary>
    public override void BeforeDispose()
    {
        isPlayingGetAwardAnim = false;
        isShowingGetAwardState = false;
        //获取奖励特效
        foreach (GameObject go in awardFxList)
            Singleton<FXManager>.instance.DespawnFX(go.transform);
        awardFxList.Clear();
        //获取当前面板上显示的特效
        foreach (GameObject go in fxList)
            Singleton<FXManager>.instance.DespawnFX(go.transform);
        fxList.Clear();
        if (getAwardTimer != null)
            getAwardTimer.Cancel(false);
        if (hideAwardTimer != null)
            hideAwardTimer.Cancel(false);
        if (flyCoinTimer != null)
            flyCoinTimer.Cancel(false);

        if (_increateCoroutine != null)
        {
            StopCoroutine(_increateCoroutine);
        }
        base.BeforeDispose();
    }
    public override int TypeZ()
    {
        return 9000;
    }
    /// <summary>
    /// The order matters here. mgr must exist before any Get lookup, and jinzhu must be fetched
    /// before InitBtn attaches its click. InitBtn must also assign getMoreBtn before CreateFx
    /// parents an effect to it.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {

        //------------------基础信息------------
        mgr = LGuiGlobal.Mgr.CreateModule(this.Root, "Jinzhucunqian", 0, SortingLayerName); 

        ApplicationFacade.Instance.CreateUIModule("UIZaJinZhuPanel", mgr.gameObject,this, Name);

        startEndParam = createUIMsg.showArg as JuBaoPenStartEndParam;

        duihua = mgr.Get("duihua");
        duihuaText = mgr.Get("duihuaText") as LGuiText;

        // This is the widget whose tween Show plays each time the panel opens.
        di_jubaopen = mgr.Get("di_jubaopen").SetTweenType(TweenType.PopUp);
        normalConten = mgr.Get("lingjinbi").gameObject;

        addProportionTitle = mgr.Get("Tx_shoujijiacheng_1") as LGuiText;
        addProportionText = mgr.Get("Tx_shoujijiacheng_2") as LGuiText;
        countDownText = mgr.Get("Tx_kelingqu") as LGuiText;
        centerText = mgr.Get("Tx_keling") as LGuiText;
        maxCanGetText = mgr.Get("Tx_meirishagnxian") as LGuiText;
        curSave= mgr.Get("Tx_yicunqian") as LGuiText;

        centerBigGetTextText = mgr.Get("Score_huangse") as LGuiImageNum;
        maxcenterBigGetText = mgr.Get("Score_hongse") as LGuiImageNum;

        duosongParent = mgr.Get("duosong");
        duosongText = mgr.Get("Tx_duosong") as LGuiText;

        title = mgr.Get("Title");
        jinzhuGroup = mgr.Get("jinzhu_group");
        jinzhu = mgr.Get("jinzhu");

        InitBtn();
        InitAvatar();
        CreateFx();
    }
    /// <summary>
    /// Each effect is parented under a widget and given a sort order in this panel's sorting layer.
    /// It is then tracked in fxList so that BeforeDispose can despawn it.
    /// </summary>
    private void CreateFx()
    {
        GameObject go = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Jinzhu_Title", title.transform);
        Singleton<UIManager>.instance.SetFxOrder(go, 801, SortingLayerName);
        fxList.Add(go);

        GameObject go2 = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Jinzhu_Jiacheng", getMoreBtn.transform);
        Singleton<UIManager>.instance.SetFxOrder(go2, 401, SortingLayerName);
        fxList.Add(go2);

        GameObject go3 = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Jinzhu", di_jubaopen.transform);
        Singleton<UIManager>.instance.SetFxOrder(go3, 401, SortingLayerName);
        fxList.Add(go3);
    }
    private void InitAvatar()
    {
    }
    /// <summary>
    /// The gray buttons get no click handler and are only toggled visible. The other buttons
    /// forward their clicks to the Action fields through the OnBtn handlers.
    /// </summary>
    private void InitBtn()
    {
        mgr.Get("bg").AddOnClick(null, null, BtnAnimType.None, (ClickType.Open));
  
        ruleBtn = mgr.Get("icon_wenhao");
        ruleBtn.AddOnClick(OnBtnRule,null, BtnAnimType.ColorYellow, (ClickType.Open));

        closeBtn = mgr.Get("btn_Close1");
        closeBtn.AddOnClick(OnBtnClose,null, BtnAnimType.ColorYellow, (ClickType.Open));

        getMoreBtn = mgr.Get("jiacheng");
        getMoreBtn.AddOnClick(OnBtnGetMore,null, BtnAnimType.ColorYellow, (ClickType.Open));

        jinzhu.AddOnClick(OnBtnClickJinzhu, null, BtnAnimType.None, ClickType.None);

        getNormalAwardBtn = mgr.Get("btn_get");
        getGaryNormalAwardBtn = mgr.Get("btn_gray");
        getNormalAwardBtn.AddOnClick(OnBtnGetAward,null, BtnAnimType.ColorYellow, (ClickType.Open));

        getOtherAwardBtn = mgr.Get("btn_ewailingqu");
        getOtherAwardBtn.AddOnClick(OnBtnOtherGetAward,null, BtnAnimType.ColorYellow, (ClickType.Open));
        getGaryOtherAwardBtn = mgr.Get("btn_ewailingqu_gray");
        
        


        // The panel starts with the collect buttons visible, and RefreshJuBaoPenUI later switches
        // to the state that matches the data.
        ActiveVideoBtnState( true);
    }
    public void ActiveVideoBtnState(bool state)
    {
        // Passing true enables the collect buttons and hides the gray ones. Passing false hides
        // the collect buttons.
        if (state)
        {
            getNormalAwardBtn.GameObject.SetActive(true);
            getOtherAwardBtn.GameObject.SetActive(true);
            getGaryNormalAwardBtn.GameObject.SetActive(false);
            getGaryOtherAwardBtn.GameObject.SetActive(false);
        }
        else
        {
            getNormalAwardBtn.GameObject.SetActive(false);
            getOtherAwardBtn.GameObject.SetActive(false);
        }
    }
    public void SetMoreBtnState(bool isShow)
    {
        getMoreBtn.GameObject.SetActive(isShow);
    }
    /// <summary>
    /// 主界面更新存钱罐显示
    /// </summary>
    /// <param name="data"></param>
    public void RefreshJuBaoPenUI(JuBaoPenData data)
    {
        duosongText.Text = string.Format($"多送{data.extraReceive_Video.ToString()}金币");
        //数据是第二天会变化，所以不适用缓存数据
        if (data.isgetReward)
        {

            centerBigGetTextText.GameObject.SetActive((data.todayReceiveCoin < data.basinPeak));
            maxcenterBigGetText.GameObject.SetActive((data.todayReceiveCoin >= data.basinPeak));

            SetHasAwardState();

        }
        else
        {
            //存钱罐数量显示
            centerBigGetTextText.GameObject.SetActive((data.todaySaveCoin < data.basinPeak));
            maxcenterBigGetText.GameObject.SetActive((data.todaySaveCoin >= data.basinPeak));
            SetWithoutAwardState();

        }

    }
    Coroutine _increateCoroutine;
    /// <summary>
    /// Stopping the running coroutine first keeps two animations from writing the same texts. The
    /// new animation starts from values computed from its own increase data, not from wherever the
    /// old one had reached.
    /// </summary>
    public void ShowGetAwardNumberJump(JuBaoPenIncreaseData increate,bool isNeedJump=true)
    {
        if (increate == null)
        {
            Debug.LogError("ShowGetAwardNumberJump increate = null");
            return;
        }
        if (_increateCoroutine != null)
        {
            StopCoroutine(_increateCoroutine);
        }

        _increateCoroutine = StartCoroutine(InCreaseFx(increate, isNeedJump));
    }
    /// <summary>
    /// 打开roots
    /// </summary>
    public override void Show()
    {
        base.Show();
        di_jubaopen.PlayTween();
        OnShowCall?.Invoke();
    }

    //注册其他界面
    public void RegisterChildPanel(bool isGameScene) {
        ApplicationFacade.Instance.CreateUIModule("UIJubaopenBuyMediatorName", Root.gameObject, this, Name);

        ApplicationFacade.Instance.CreateUIModule("UIJubaopenGetMoreMediatorName", Root.gameObject, this, Name);
        ApplicationFacade.Instance.CreateUIModule("UIJubaopenRuleMediatorName", Root.gameObject, this, Name);
    }

    /// <summary>
    /// 设置有奖励的可领取状态
    /// </summary>
    public void SetHasAwardState()
    {
        normalConten.SetActive(true);
        if (isGameScene)
        {
            ActiveVideoBtnState(startEndParam.isCanGetReward);

        }
        else
        {
            ActiveVideoBtnState(!isGameScene);
        }

        getGaryNormalAwardBtn.GameObject.SetActive(false);
        getGaryOtherAwardBtn.GameObject.SetActive(false);

        countDownText.Text = "";
        centerText.Text = "可领取金币:";
        maxCanGetText.GameObject.SetActive(false);
        curSave.GameObject.SetActive(false);
        showCountdown = false;

    }
    /// <summary>
    /// 设置没有奖励的待领取状态
    /// </summary>
    public void SetWithoutAwardState()
    {

        normalConten.SetActive(true);

        getNormalAwardBtn.GameObject.SetActive(false);
        getOtherAwardBtn.GameObject.SetActive(false);
        getGaryNormalAwardBtn.GameObject.SetActive(false);
        getGaryOtherAwardBtn.GameObject.SetActive(false);

        maxCanGetText.GameObject.SetActive(true);
        curSave.GameObject.SetActive(true);
        centerText.Text = "明日登录可领:";

        showCountdown = true;

        duosongParent.GameObject.SetActive(false);
        isPlayingGetAwardAnim = false;
        isShowingGetAwardState = false;
    }
    /// <summary> 领取后界面 </summary>
    private void SetGetAwardState(System.Action callback)
    {
        normalConten.SetActive(false);
        getNormalAwardBtn.GameObject.SetActive(false);
        getOtherAwardBtn.GameObject.SetActive(false);
        getGaryNormalAwardBtn.GameObject.SetActive(true);
        getGaryOtherAwardBtn.GameObject.SetActive(true);
        duosongParent.GameObject.SetActive(false);

        isPlayingGetAwardAnim = true;
        isShowingGetAwardState = true;
        getAwardTimer = Timer.Register(3f, () => { if (callback != null) callback(); });
        isShowingGetAwardState = false;

        getGaryNormalAwardBtn.GameObject.SetActive(false);
        getGaryOtherAwardBtn.GameObject.SetActive(false);

        ApplicationFacade.Instance.SendNotification("game_dataCliCmd");
        isPlayingGetAwardAnim = false;
        OnReqRefreshCall?.Invoke();

    }
    //播放获取奖励
    public void StartReviceAward(JuBaoPenData data, System.Action closeAction)
    {
        if (data == null) return;

        if (data.rewardInfo != null)
        {
            if (data.rewardInfo.Count == 0) return;
            //显示获取界面
            CreateAwardItems(data.rewardInfo);
            //刷新自己的存钱罐
            SetGetAwardState(() => { if (closeAction != null) closeAction(); });
        }

    }
    //获取奖励，显示特效

    void CreateAwardItems(List<JuBaoPenAwardData> datas)
    {
        if (datas == null) return;

        foreach (GameObject go in awardFxList)
            Singleton<FXManager>.instance.DespawnFX(go.transform);
        awardFxList.Clear();
        int total = 0;
        for (int i = 0; i < datas.Count; i++)
        {
            total += datas[i].count;
        }

        var showRewardData = new ShowRewardData();
        showRewardData.rewardList = new List<RewardDetail>();
        showRewardData.rewardList.Add(new RewardDetail {
            isLguiImage = true,
            picUrl = "Commond_jinbi_2",
            count = total,
            unit = "金币" });
        ApplicationFacade.Instance.CreateUIHandle("UITipsPrizePanel",
                    new PrizeTipsData { prizeTipsType = PrizeTipsType.NormalBtnNeedClick,
                        showRewardData = showRewardData,
                        HeadImg = "Commond_UI1_57"
                    }, UIManager.UIOpenAction.DestorySameLayer, false);

    }


    /// <summary>
    /// Seconds elapsed since the last countdown redraw.
    /// </summary>
    float timer = 0;
    /// <summary>
    /// Runs every frame but redraws at most about twice a second. Once timer reaches 0.5 it is
    /// reset to 0, so any overshoot past 0.5 is dropped.
    /// </summary>
    private void Update()
    {

        timer += Time.deltaTime;
        if (timer >= 0.5f)
        {
            if (showCountdown)
                countDownText.Text = "倒计时:" + GetCountdown();
            timer = 0;
        }
    }
    /// <summary>
    /// Returns the time left until 23:59:59 of the current day, formatted as HH:mm:ss. It returns
    /// an empty string when GameDataProxy is not registered.
    /// </summary>
    public string GetCountdown()
    {
        string dt = "";
        GameDataProxy gameDataProxy = null
        ;
        gameDataProxy = ApplicationFacade.Instance.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            Debug.LogError(GameDataProxy.NAME + "is null");
            return dt;
        }
        // CurSvrTime is added as seconds to the epoch converted to local time, which gives the
        // server moment on the local clock.
        int svrTime = (int)gameDataProxy.CurSvrTime();
        //// 当前时间
        DateTime curTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        DateTime nowTime = curTime.AddSeconds(svrTime);
        // 下个凌晨时间
        DateTime t = DateTime.Parse(nowTime.ToShortDateString() + " 23:59:59");
        TimeSpan ts = default(TimeSpan);
        ts = t - nowTime;

        // ts.ToString() yields text such as 01:29:59, which DateTime.Parse reads as a time of day,
        // so the HH:mm:ss format writes it back with two-digit hours.
        dt = DateTime.Parse(ts.ToString()).ToString("HH:mm:ss");
        return dt;
    }
    private void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCall?.Invoke();
    }

    private void OnBtnRule(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnOpenRuleCall?.Invoke();
    }

    private void OnBtnGetMore(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnOpenGetMoreCall?.Invoke();
    }

    /// <summary>
    /// The animation and sound play on every click. A tip appears only when the configured list is
    /// non-empty and the bubble is hidden, so repeated clicks neither replace the text nor stack
    /// timers. The bubble hides itself after two seconds.
    /// </summary>
    void OnBtnClickJinzhu(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        jinzhuGroup.GetComponent<Animation>().Play("Gold_Pig_touch");
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_jinzhuclick, SoundType.Fx, isLoop: false);
        int count = GameConstDataMgr.juBaoPenConfig.jinzhuTips.Count;
        if (count != 0)
        {
            if (duihua.GameObject.activeSelf == true)
                return;
            duihua.GameObject.SetActive(true);
            // Random.Range with int bounds excludes the upper bound, so rn is a valid index from 0
            // to count - 1.
            int rn = UnityEngine.Random.Range(0, count);
            duihuaText.Text = GameConstDataMgr.juBaoPenConfig.jinzhuTips[rn];
            AddTimer(Timer.Register(2, () =>
            {
                duihua.GameObject.SetActive(false);
            }));
        }
    }
    private void OnBtnGetAward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        //一般金额领取
        OnGetNormalAwardCall?.Invoke();
    }
    /// <summary>
    /// Invokes the callback, then reapplies SetHasAwardState, so the button set again follows
    /// isGameScene and startEndParam.
    /// </summary>
    private void OnBtnOtherGetAward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnGetOtherAwardCall?.Invoke();
        SetHasAwardState();
    }
    void OnBtnConfirmAward(LGuiBase ReceiveObj, object Arguments, object backArg)
    {

    }

    /// <summary>
    /// 数字增加动效
    /// </summary>
    /// <param name="_increaseData"></param>
    IEnumerator InCreaseFx(JuBaoPenIncreaseData _increaseData, bool isNeedJump=true)
    {
        float totalTime = isNeedJump ? 1:0;
        float nowpercentValue = (_increaseData.finalPercents - _increaseData.increasePercent) >= 0 ? _increaseData.finalPercents - _increaseData.increasePercent : 0;
        long nowPeakValue =( _increaseData.finalPeak - _increaseData.increasePeak )>= 0 ? (_increaseData.finalPeak - _increaseData.increasePeak) :0;
        long nowSaveValue = (_increaseData.finalAward - _increaseData.increaseAward )>=0? (_increaseData.finalAward - _increaseData.increaseAward) :0;

        // The saved amount is written once and not animated; only the percent, peak and award
        // values climb.
        curSave.Text = "今日已存:" + _increaseData.finalSave;

        this.addProportionText.Text = $"{ nowpercentValue}%";
        // When a value has no increase, its text shows the final number at once and its LastNum
        // field is recorded.
        if (_increaseData.increasePercent == 0) {
            this.addProportionText.Text = $"{_increaseData.finalPercents}%";
            this.addProportionLastNum = _increaseData.finalPercents;

        }

        this.maxCanGetText.Text = $"(存钱上限{nowPeakValue})";
        if (_increaseData.increasePeak == 0) {
            this.maxCanGetText.Text = $"(存钱上限{_increaseData.finalPeak})";
            this.maxCanGetLastNum = _increaseData.finalPeak;
        }
        this.centerBigGetTextText.Text= nowSaveValue.ToString();
        this.maxcenterBigGetText.Text = nowSaveValue.ToString();
        if (_increaseData.increaseAward == 0)
        {
            this.centerBigGetTextText.Text = _increaseData.finalAward.ToString();
            this.maxcenterBigGetText.Text = _increaseData.finalAward.ToString();
            this.awardTextLastNum = _increaseData.finalAward;
        }

        // Every 0.04 seconds each value grows by increase / totalTime * 0.04. An award increase of
        // 200 over one second adds 8 per step for about 25 steps. The long casts truncate, so an
        // increase of 30 adds 1 per step rather than 1.2.
        var updateRate = 0.04f;
        float curTime = 0;
        while (curTime < totalTime)
        {
            curTime += updateRate;
            yield return new WaitForSeconds(updateRate);
            if (_increaseData.increasePercent > 0)
            {
                nowpercentValue += (float)(_increaseData.increasePercent / totalTime * updateRate);
                this.addProportionText.Text = string.Format("{0:F1}%", nowpercentValue);
            }
            if (_increaseData.increasePeak > 0)
            {
                nowPeakValue += (long)(_increaseData.increasePeak / totalTime * updateRate);
                this.maxCanGetText.Text = $"(存钱上限{nowPeakValue})";
            }
            if (_increaseData.increaseAward > 0)
            {
                nowSaveValue += (long)(_increaseData.increaseAward / totalTime * updateRate);
                this.centerBigGetTextText.Text = nowSaveValue.ToString();
                this.maxcenterBigGetText.Text = nowSaveValue.ToString();
            }
        }
        // Writing the final values after the loop makes up whatever the truncated steps missed, so
        // the texts always end exactly on the final numbers.
        this.addProportionText.Text = $"{_increaseData.finalPercents}%";
        this.addProportionLastNum = _increaseData.finalPercents;
        this.maxCanGetText.Text = $"(存钱上限{_increaseData.finalPeak})";
        this.maxCanGetLastNum = _increaseData.finalPeak;
        centerBigGetTextText.Text = _increaseData.finalAward.ToString();
        maxcenterBigGetText.Text = _increaseData.finalAward.ToString();
        this.awardTextLastNum = _increaseData.finalAward;

        yield return null;
        // Clearing the handle tells ShowGetAwardNumberJump and BeforeDispose that no animation is
        // running.
        _increateCoroutine = null;
    }

    public void ResetAll()
    {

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
        // UIJubaopenMediator receives this panel as its view component.
        AddMediator(new UIJubaopenMediator(UIJubaopenMediatorName, this));
    }
}

/// <summary>
/// Shows or hides the rule panel on ShowJuBaoPenRulePanel and HideJuBaoPenRulePanel, and hides it
/// when its close button is pressed.
/// </summary>
public class UIJubaopenRuleMediator : Mediator
{
    public static string UIJubaopenRuleMediatorName = "UIJubaopenRuleMediator";
    private RoomProxy roomProxy;

    public UIJubaopenRuleMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        // The close hook is attached only when a view is given. GetUIPanel is null if the view is
        // not a UIJubaopenRulePanel.
        if(viewComponent!=null)
            this.GetUIPanel.OnBtnCloseCall += () => {
                GetUIPanel.Show(false);
            };
    }
    protected UIJubaopenRulePanel GetUIPanel { get { return ViewComponent as UIJubaopenRulePanel; } }

    public override void OnRegister()
    {
        base.OnRegister();
        // Registration throws an exception when RoomProxy has not been registered first.
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("ShowJuBaoPenRulePanel");
        list.Add("HideJuBaoPenRulePanel");
        return list.ToArray();
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ShowJuBaoPenRulePanel":
                GetUIPanel.Show(true);
                break;
            case "HideJuBaoPenRulePanel":
                GetUIPanel.Show(false);
                break;
        }
    }
}

public class UIJubaopenRulePanel : ModuleUI
{
    public const string UIJubaopenRuleMediatorName = "UIJubaopenRuleMediatorName";
    public LGuiRootMgr parentMgr;
    public LGuiRootMgr ruleMgr;
    
    private LGuiText TextContent;
    /// <summary>关闭按钮回调</summary>
    public System.Action OnBtnCloseCall;
    /// <summary>
    /// arg must be a BaseUI, and the rule module is created under its Root in the same sorting
    /// layer. myGameObj is assigned before Show(false) because Show toggles it, so the popup starts
    /// hidden.
    /// </summary>
    public override void OnCreate(object arg)
    {
        BaseUI baseUI = arg as BaseUI;
        ruleMgr = LGuiGlobal.Mgr.CreateModule(baseUI.Root, "M_Tips_Jubaopen", 0, baseUI.SortingLayerName);
        myGameObj = ruleMgr.Get("M_Tips_Jubaopen").gameObject;
        ruleMgr.Get("BG").AddOnClick(null, null, BtnAnimType.None, ClickType.Open);
        ruleMgr.Get("btn_Close").AddOnClick(OnBtnClose, null, BtnAnimType.None, ClickType.Open);
        RefreshText();
        Show(false);
    }
    private void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnCloseCall?.Invoke();
    }
    void RefreshText()
    {
        // The rule text is read from juBaoPenConfig once at creation, and the content's anchored
        // position is reset to zero.
        this.ruleMgr.Get("VViewport").AddOnClick(null, null, BtnAnimType.None, ClickType.Open);
        this.TextContent = this.ruleMgr.Get("VContent") as LGuiText;
        string ruleStr = GameConstDataMgr.juBaoPenConfig.jubaopenRule;
        TextContent.Text = ruleStr;
        TextContent.CachedRectTransform.anchoredPosition = Vector2.zero;
    }
    protected override void InitPanel()
    {
        Show(false);
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    protected override void RegisterComponent()
    {


    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIJubaopenRuleMediator(UIJubaopenRuleMediatorName, this));
    }

    /// <summary>
    /// A reset hides the popup again.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        Show(false);
    }
    /// <summary>
    /// 打开关闭UI
    /// </summary>
    /// <param name="isShow"></param>
    public void Show(bool isShow) {
        myGameObj.gameObject.SetActive(isShow);
    }
}

public class UILaiziSwitchMediator : Mediator
{
    public static string UILaiziSwitchMediatorName = "UILaiziSwitchMediatorName";
    private RoomProxy roomProxy;
    private GameDataProxy gameProxy;
    private RoleProxy roleProxy;

    public UILaiziSwitchMediator(string mediatorName, object viewComponent = null) : base(mediatorName, viewComponent)
    {
        if (viewComponent != null)
        {
            // Each click inverts IsUseLaizi: true becomes false and hides laiziArrow, and the next
            // click turns both back on. The first click hides laiziTips, and it stays hidden.
            this.GetUIPanel.OnBtnClickCall = () =>
            {


                // isSelect is read before the flag is flipped, and the flipped value is passed to
                // RefreshState, so the arrow matches IsUseLaizi.
                var level = roleProxy.GetData.HongZhongLaiziCount;
                var isSelect = gameProxy.GetData.IsUseLaizi;
                gameProxy.GetData.IsUseLaizi = !isSelect;
                GetUIPanel.RefreshState(!isSelect, level);
                //点击激壳后去掉提示界面
                GetUIPanel.laiziTips.GameObject.SetActive(false);


            };
            // Runs from the module's OnStartFinished. The module starts hidden and is shown only
            // in modes xueliuhongzhong6 or xueliuhongzhong when IsXlhzLixLaiziRoom accepts
            // selectRoomId. In every mode, IsUseLaizi is then set to true, the arrow and count are
            // redrawn and laiziTips is shown.
            this.GetUIPanel.OnInitCallBack += () =>
            {
                //默认关闭，看进入的是不是血流
                GetUIPanel.SetSelfActive(false);
                if (roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong6"
                    || roomProxy.GetData.gameTypeData.modeName == "xueliuhongzhong")
                {
                    if (roomProxy.GetData.IsXlhzLixLaiziRoom(roomProxy.GetData.selectRoomId))
                    {
                        GetUIPanel.SetSelfActive(true);
                    }

                }
                gameProxy.GetData.IsUseLaizi = true;
                var bo = gameProxy.GetData.IsUseLaizi;
                var level = roleProxy.GetData.HongZhongLaiziCount;
                GetUIPanel.RefreshState(bo, level);
                GetUIPanel.laiziTips.GameObject.SetActive(true);
            };
        }
    }
    protected UILaiziSwitchModule GetUIPanel { get { return ViewComponent as UILaiziSwitchModule; } }

    /// <summary>
    /// Both callbacks use roomProxy, gameProxy and roleProxy, so they depend on this lookup, and a
    /// missing proxy throws here. isInGame is true only when the current scene is SceneName.Game.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        roomProxy = Facade.RetrieveProxy(RoomProxy.NAME) as RoomProxy;
        if (roomProxy == null)
        {
            throw new Exception(RoomProxy.NAME + "is null.");
        }
        gameProxy = Facade.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameProxy == null)
        {
            throw new Exception(GameDataProxy.NAME + "is null.");
        }
        roleProxy = Facade.RetrieveProxy("RoleProxy") as RoleProxy;
        if (roleProxy == null)
        {
            throw new Exception("RoleProxy" + "is null.");
        }
        //判断是不是在牌桌
        var isInGame = SceneMgr.Instance.CurrentSceneName == SceneName.Game;
        GetUIPanel.isInGame = isInGame;
    }
    public override void OnRemove()
    {
        base.OnRemove();
    }
    public override string[] ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("InitBag");

        return list.ToArray();
    }
    /// <summary>
    /// InitBag redraws from the current IsUseLaizi and HongZhongLaiziCount without changing either
    /// value.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "InitBag":
                {
                    var isSelect = gameProxy.GetData.IsUseLaizi;
                    var level = roleProxy.GetData.HongZhongLaiziCount;
                    GetUIPanel.RefreshState(isSelect, level);

                }
                break;

        }




    }
}

/// <summary>
/// 激壳控制器
/// </summary>
public class UILaiziSwitchModule : ModuleUI
{
    public const string UILaiziSwitchMediatorName = "UILaiziSwitchMediatorName";
    public const string Name = "UILaiziSwitchModule";
    public LGuiRootMgr parentMgr;
    public LGuiRootMgr rootMgr;
    public System.Action OnBtnClickCall;
    public System.Action OnInitCallBack;
    public bool isInGame;
    public LGuiBase laiziTips;
    LGuiText laiziCountTxt;
    LGuiBase laiziArrow;
    LGuiBase laiziBtn;
    /// <summary>
    /// arg must be the parent LGuiRootMgr. The module is created under that parent's Center node in
    /// the parent's sorting layer, and then placed at a fixed local offset.
    /// </summary>
    public override void OnCreate(object arg)
    {
        this.parentMgr = (arg as LGuiRootMgr);
        rootMgr = LGuiGlobal.Mgr.CreateModule(this.parentMgr.Get("Center"), "M_laizi_iconbox", 0, this.parentMgr.mSortingLayerName);
        myGameObj = rootMgr.gameObject;
        myGameObj.transform.localPosition = new Vector3(500, -286);

        laiziTips= rootMgr.Get("laizi_tips2");

        laiziCountTxt = rootMgr.Get("lazi_tx_1") as LGuiText;
        laiziArrow= rootMgr.Get("laizi_s");
        laiziBtn = rootMgr.Get("laizi_bg");
        laiziBtn.AddOnClick(OnBtnClick, null, BtnAnimType.ColorYellow, ClickType.Open);
    }

    private void OnBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnClickCall?.Invoke();
    }

    protected override void InitPanel()
    {
    }
    /// <summary>
    /// OnInitCallBack fires after start, so the mediator's initial visibility and state are applied
    /// once the module is running.
    /// </summary>
    protected override void OnStartFinished()
    {
        base.OnStartFinished();
        //初始化提示显示
        OnInitCallBack?.Invoke();
    }
    /// <summary>
    /// 刷新状态
    /// </summary>
    /// <param name="isSelect"></param>
    public void RefreshState(bool isSelect, int count)
    {
        laiziArrow.GameObject.SetActive(isSelect);
        //刷新激壳数量
        laiziCountTxt.Text = count.ToString();
    }
    public void SetSelfActive(bool isActive) {
        this.myGameObj.SetActive(isActive);
    }
    protected override void InitDataAndSetComponentState()
    {

    }

    protected override void RegisterComponent()
    {


    }

    protected override void RegisterMediator()
    {
        AddMediator(new UILaiziSwitchMediator(UILaiziSwitchMediatorName, this));
    }
    public override void BeforeDispose()
    {

        base.BeforeDispose();
    }
}
