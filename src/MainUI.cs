/*
 * Builds and drives the main hall screen. InitUI, run from OnCreate, resolves every widget by name
 * through mgr, attaches click handlers and sets which icons start hidden. Nearly every click only
 * calls a public Action field, so other code decides what each button does, and the
 * Refresh/Update/Set methods let it toggle icons and texts. Show and hide animations are
 * registered on the side containers and played by PlayInAnim and PlayOutAnim; PlayInAnim also
 * attaches the red points once entry finishes. A timed hand pointer steps through handLoopList,
 * and the Teach* methods move buttons onto the "TeachGuide" layer and back under Common.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LGui;

/// <summary>
/// Almost every handler here invokes a nullable Action with ?., so a click does nothing until the
/// matching field is assigned.
/// </summary>
public class MainUI : BaseUI
{
    /// <summary>
    /// Key for the chat panel module, the red-point node paths ("MainUI/&lt;button name&gt;") and
    /// the avatar made in ShowJxw, so changing it changes all of these lookups.
    /// </summary>
    public const string Name = "MainUI";
    /// <summary>
    /// Created in InitUI; every mgr.Get call in this class needs InitUI to have run first.
    /// </summary>
    public LGuiRootMgr mgr;

    #region base Element

    /// <summary>
    /// Play-entry buttons resolved by name in InitUI; several also feed handLoopList and the Teach*
    /// reparenting.
    /// </summary>
    private LGuiBase btn_out;
    public LGuiBase btn_dazhong;
    public LGuiBase btn_xueliu;
    public LGuiBase btn_hongzhong;
    public LGuiBase btn_guiyang;
    public LGuiBase btn_xuezhan;
    public LGuiBase btn_fast;

    /// <summary>
    /// Side containers whose Animation components are fetched in InitUI; TopLeft, BottomLeft and
    /// Left are also shifted for notch screens.
    /// </summary>
    private LGuiBase BottomRight;
    private LGuiBase BottomLeft;
    private LGuiBase Left;
    private LGuiBase Right;
    private LGuiBase di_Bottom;

    /// <summary>
    /// Parent that the Teach*Reset methods put the reparented buttons back under.
    /// </summary>
    private LGuiBase Common;

    // 右下引导按钮
    private LGuiBase dailyActIcon;
    /// <summary>
    /// Each activity comes as a container that the Update/Set/Refresh methods show or hide, plus a
    /// button inside it that carries the click and, after PlayInAnim, a red point.
    /// </summary>
    private LGuiBase btn_activity3_1;
    private LGuiBase shouChongIcon;
    private LGuiBase btn_activity3_2;
    private LGuiBase Act2v2Icon;
    private LGuiBase btn_activity3_3;
    private LGuiBase ActivityHuigui;
    private LGuiBase btn_huigui;
    public LGuiBase newYearActIcon;
    private LGuiBase btn_xinnian;
    private LGuiBase yuanxiaoIcon;
    private LGuiBase btn_yuanxiao;
    private LGuiBase btn_more1;

    private LGuiBase Tab_tuijian;

    private LGuiText fast_text;

    private LGuiBase btnTask;
    private LGuiBase btnBonus;
    private LGuiBase btnBag;
    private LGuiBase btn_yule;
    private LGuiBase btn_haoyoufang;

    /// <summary>
    /// Effects spawned in OnShow; OnReset despawns and clears them. Effects made by LoadFx are not
    /// added here.
    /// </summary>
    public List<GameObject> fxObj = new List<GameObject>();
    public LGuiText Tx_xueliurenshu;//房间人数
    public LGuiText Tx_xuezhanrenshu;//房间人数
    public LGuiText Tx_gengduorenshu;//房间人数
    private LGuiBase btn_event; //活动按钮

    private LGuiBase icon_shop;

    //活动界面控制
    public Action OnBtnShopClickCall;

    private LGuiBase activityShakeAward; //抽奖活动
    private LGuiBase btn_ShakeAward; // 抽奖活动按钮

    private LGuiBase activitySurvey; // 实名认证
    private LGuiBase btn_Survey; //实名认证

    /// <summary>
    /// 自己的名字
    /// </summary>
    public LGuiText Tx_name;

    public LGuiImage Role;
    public LGuiImage name_headicon;

    private float animRate = 1.5f;
    public LGuiBase bindMobileBtn;

    /// <summary>
    /// 自己对应的模型
    /// </summary>
    public LGuiBase RoleRotate;

    // 精英位
    private LGuiBase Jxw;
    private LGuiBase JxwMsg;
    private LGuiBase JxwMsg_ClickMe;

    /// <summary>
    /// Fetched in InitUI; four of these are passed to AddHideAnim/AddShowAnim.
    /// </summary>
    private Animation MainLeftBelowAnim;    // 入场动画组件
    private Animation MainRightBelowAnim;    // 右下动画组件
    private Animation MainBelow02anim;    //下层动画组件
    private Animation MainLeftanim;          //左边动画组件
    private Animation MainRightanim;        //有边动画组件

    public int assetCount = 0;
    public bool waitForResult = false;

    /// <summary>
    /// Null until assigned. Invoked with ?., so an unassigned one turns its click into a no-op.
    /// </summary>
    public Action OnFastBtnClickCall;
    public Action OnBtnXueZhanClickCall;
    public Action OnBtnXueLiuClickCall;
    public Action OnBtnDaZhongClickCall;
    public Action OnBtnMoreClickCall;
    public Action OnBtnActivity3_1ClickCall;
    public Action OnBtnActivity3_2ClickCall;
    public Action OnBtnActivity3_3ClickCall;
    public Action OnBtnActivityHuiGuiClickCall;
    public Action OnBtnActivityShakeAwardClickCall;
    public Action OnBtnSurveyClickCall;
    public Action OnShowCall;
    public Action OnHideCall;
    public Action OnBtnOutClickCall;
    public Action OnHeadMaskClickCall;
    public Action OnBtnBagClickCall;
    public Action OnBtnBonusClickCall;
    public Action OnBtnTaskClickCall;
    public Action OnBtnMailClickCall;
    public Action OnBtnFriendClickCall;
    public Action OnBtnActivityClickCall;
    public Action OnJwxClickCall;
    public Action OnYuleBtnClickCall;
    public Action OnHaoyoufangBtnClickCall;
    public Action OnPlayAnimCall;
    public Action OnDestroyCallBack;
    public Action OnBindMobileCall;
    public Action OnBtnXueLiuHongZhongClickCall;
    public Action OnBtnGuiYangClickCall;

    #endregion base Element

    /// <summary>
    /// The two buttons HandPointChange alternates between during the TeachHoverBtn guide.
    /// </summary>
    private LGuiBase handTarget;
    private LGuiBase nextarget;
    private TeachGuideProxy teachGuideProxy;
    private Coroutine Coroutine;
    private Sequence sequence;
    private Sequence handInMainAnim;

    public override int TypeZ()
    {
        return 11000;
    }

    public override BaseUI.CanvasType GetCanvasType()
    {
        return BaseUI.CanvasType.all;
    }

    protected override void InitPanel()
    {
    }

    /// <summary>
    /// After base setup, sends the "GetRoomOnLine" notification once with no body.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        ApplicationFacade.Instance.SendNotification("GetRoomOnLine", null, null);
    }

    /// <summary>
    /// InitUI has to come first: SetShakeAwardActivityActive uses activityShakeAward, which InitUI
    /// resolves, so the shake-award container starts hidden.
    /// </summary>
    public override void OnCreate(ShowUIArg createUIMsg)
    {
        InitUI();
        Singleton<MJResMgr>.instance.OnGS();
        ShowJxw();
        SetShakeAwardActivityActive(false);
    }

    /// <summary>
    /// The order matters in places: the Animation fields must be fetched before
    /// AddOutAnim/AddInAnim read them, and handLoopList is filled only here.
    /// </summary>
    void InitUI()
    {
        mgr = CreateBaseUIModule(Root, "Main", 0, SortingLayerName);

        #region 角色相关

        RoleRotate = mgr.Get("RoleRotate");
        #endregion 角色相关
        Jxw = mgr.Get("Jxw");
        // Clicking it hides CenterRoot before calling OnJwxClickCall; ActiveCenterRoot shows it
        // again.
        Jxw.AddOnClick(OnJxwClick, null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);
        // Starts a coroutine, so the background appears a frame later, not inside InitUI.
        ChangeBG("Bg_0629");

        JxwMsg = mgr.Get("JxwMsg");
        JxwMsg_ClickMe = mgr.Get("JxwMsg2");

        Tab_tuijian = mgr.Get("Tab_tuijian");
        Tab_tuijian.SetTweenType(LGui.TweenType.Scale2Loop).PlayTween();

        BottomRight = mgr.Get("BottomRight");
        MainRightBelowAnim = BottomRight.GetComponent<Animation>();

        var Function = mgr.Get("Function");
        // The width is the adapted screen width minus 280 and the height is unchanged; for
        // example, a width of 1334 gives 1054.
        Function.SizeDelta = new Vector2(UIRoot.SelfAdaption.Width - 280, Function.SizeDelta.y);
        var TopLeft = mgr.Get("TopLeft");
        // Only the left-side containers are shifted; Right and BottomRight keep their positions.
        AdjustNotchScreen(TopLeft.gameObject);
        BottomLeft = mgr.Get("BottomLeft");
        AdjustNotchScreen(BottomLeft.gameObject);
        MainLeftBelowAnim = BottomLeft.GetComponent<Animation>();
        Left = mgr.Get("Left");
        AdjustNotchScreen(Left.gameObject);
        MainLeftanim = Left.GetComponent<Animation>();
        Right = mgr.Get("Right");
        MainRightanim = Right.GetComponent<Animation>();
        di_Bottom = mgr.Get("di_Bottom");
        MainBelow02anim = di_Bottom.GetComponent<Animation>();
        // Registers the clip names with BaseUI; PlayOutAnim and PlayInAnim play them later.
        AddOutAnim();
        AddInAnim();
        Common = mgr.Get("Common");

        //左边第一个
        dailyActIcon = mgr.Get("Activity");

        //左边第二个
        btn_activity3_1 = mgr.Get("btn_activity3_1");
        // Loads asynchronously under the button at order 801. The spawned copy is not tracked, so
        // OnReset leaves it alone.
        LoadFx("Avatar/Effects/Fx_UI_Btn_Activity3", btn_activity3_1.transform, true, 801);

        btn_activity3_1.AddOnClick(OnBtnDailyLoginClick, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        //左边第三个
        shouChongIcon = mgr.Get("Shouchong");

        btn_activity3_2 = mgr.Get("btn_activity3_2");
        btn_activity3_2.AddOnClick(OnBtnFirstChargeGift, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);


        //右边第一个
        Act2v2Icon = mgr.Get("Activity2vs2");

        btn_activity3_3 = mgr.Get("btn_activity2vs2");
        btn_activity3_3.AddOnClick(OnBtnActivity2v2, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        ActivityHuigui = mgr.Get("ActivityHuigui");
        // Hidden by default; UpdateActHuiGuiIconState turns it on. Act2v2Icon, activitySurvey,
        // newYearActIcon and yuanxiaoIcon below start hidden in the same way.
        ActivityHuigui.gameObject.SetActive(false);

        btn_huigui = mgr.Get("btn_huigui");
        btn_huigui.AddOnClick(OnBtnActivityHuiGui, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        //默认不显示
        Act2v2Icon.gameObject.SetActive(false);

        //右边第二个
        btn_xinnian = mgr.Get("btn_xinnian");
        newYearActIcon = mgr.Get("ActivityXinnian");
        activityShakeAward = mgr.Get("ActivityShakeAward");

        btn_ShakeAward = mgr.Get("btn_shakeaward");
        btn_ShakeAward.AddOnClick(OnBtnActivityShakeAward, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        //实名认证
        activitySurvey = mgr.Get("ActivityShimingrenzheng");
        btn_Survey = mgr.Get("btn_smrz");
        btn_Survey.AddOnClick(OnBtnSurveryAward, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        activitySurvey.gameObject.SetActive(false);

        yuanxiaoIcon = mgr.Get("ActivityYuanxiao");
        btn_yuanxiao = mgr.Get("btn_yuanxiao");

        newYearActIcon.gameObject.SetActive(false);
        yuanxiaoIcon.gameObject.SetActive(false);

        btn_xinnian.AddOnClick(OnBtnXinnianAct, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);

        //右边第三个
        btn_more1 = mgr.Get("btn_more1");
        btn_more1.AddOnClick(OnMoreBtnClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);

        btn_out = mgr.Get("btn_out");

        // Wired inline instead of through a named handler, with the yellow color click effect.
        btn_out.AddOnClick((ReceiveObj, Arguments, backArg) =>
        {
            OnBtnOutClickCall?.Invoke();
        }, null, BtnAnimType.ColorYellow, LGui.ClickType.Open, SoundName.clickInterface);

        btn_guiyang = mgr.Get("btn_guiyang");
        btn_guiyang.AddOnClick(OnGuiYangClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);

        btn_hongzhong = mgr.Get("btn_hongzhong");
        btn_hongzhong.AddOnClick(OnXueLiuHongZhongClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);

        btn_xueliu = mgr.Get("btn_xueliu");
        btn_xueliu.AddOnClick(OnXueLiuClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);
        btn_dazhong = mgr.Get("btn_dazhong");
        btn_dazhong.AddOnClick(OnDaZhongClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);
        btn_xuezhan = mgr.Get("btn_xuezhan");
        btn_xuezhan.AddOnClick(OnXueZhanClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);
        btn_fast = mgr.Get("btn_fast");
        btn_fast.AddOnClick(OnFastBtnClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);
        btn_yule = mgr.Get("btn_icon_yule");
        btn_yule.AddOnClick(OnYuleBtnClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);
        // Reads the switch once here; changing it later does not show or hide this button.
        btn_yule.gameObject.SetActive(GameLocalResConfig.game2v2Switch);

        btn_haoyoufang = mgr.Get("btn_icon_haoyoufang");
        btn_haoyoufang.AddOnClick(OnHaoyoufangBtnClick, null, BtnAnimType.Scale, LGui.ClickType.Open, SoundName.clickInterface);

        Tx_xueliurenshu = mgr.Get("Tx_xueliurenshu") as LGuiText;
        Tx_xuezhanrenshu = mgr.Get("Tx_xuezhanrenshu") as LGuiText;

        fast_text = mgr.Get("fast_text") as LGuiText;
        Tx_name = mgr.Get("Tx_name") as LGuiText;
        // Like the Jxw click, this hides CenterRoot before calling out; ActiveCenterRoot restores
        // it.
        mgr.Get("name_headicon").AddOnClick((a, b, c) =>
        {
            CenterRoot.gameObject.SetActive(false);
            OnHeadMaskClickCall?.Invoke();
        }, null, BtnAnimType.None, LGui.ClickType.Open, SoundName.clickInterface);

        icon_shop = mgr.Get("icon_shop");
        mgr.Get("icon_shop").AddOnClick(OnBtnShopClick, null, BtnAnimType.Hybrid, LGui.ClickType.Open, SoundName.clickInterface);

        LoadFx("Avatar/Effects/Fx_UI_Main_icon_shop", icon_shop.transform, true, 801);

        bindMobileBtn = mgr.Get("btn_shoujibangding");
        bindMobileBtn.AddOnClick(OnBindMobileBtnClick, null, BtnAnimType.ColorYellow, LGui.ClickType.Open, SoundName.clickInterface);
        // Stays hidden until UpdateBindAccountBtnState(true).
        bindMobileBtn.gameObject.SetActive(false);
       

        InitBottomBtn();
        //手指引导列表
        handLoopList.Add(btn_hongzhong);
        handLoopList.Add(btn_xueliu);
        handLoopList.Add(btn_xuezhan);
        handLoopList.Add(btn_more1);
        handLoopList.Add(btn_fast);

        // The chat panel module is created under this panel's module object, with Name as its
        // owner.
        ApplicationFacade.Instance.CreateUIModule("UIShowChatPanel", mgr.gameObject, mgr, MainUI.Name);
    }

    /// <summary>
    /// The current background object; ChangeBG replaces it and destroys the previous one.
    /// </summary>
    private GameObject bg;
    public void ChangeBG(string bgName)
    {
        // A null or empty name is ignored and the current background stays.
        if (!string.IsNullOrEmpty(bgName))
        {
            // The coroutine is started by its string name, so renaming ChangeBGCourtine stops this
            // from finding it.
            StartCoroutine("ChangeBGCourtine", bgName);
        }
    }

    /// <summary>
    /// Creates the new image first and scales it so its height matches EventStop and its aspect
    /// ratio is kept. For example, a 1024x512 image with EventStop height 750 becomes 1500x750. The
    /// old background is destroyed only after the end of the frame, so both exist for that frame
    /// and no frame is drawn without one.
    /// </summary>
    private IEnumerator ChangeBGCourtine(string bgName)
    {
        var img = LGuiGlobal.Mgr.CreateImage(BGRoot.gameObject, "bg", bgName, true);
        img.SizeDelta = new Vector2(img.SizeDelta.x * EventStop.SizeDelta.y / img.SizeDelta.y, EventStop.SizeDelta.y);
        yield return new WaitForEndOfFrame();
        if (bg != null)
        {
            GameObject.DestroyImmediate(bg);
        }
        bg = img.gameObject;
    }

    /// <summary>
    /// Adds the notch height to the anchored x once per call, so calling it twice on the same
    /// object shifts it twice. For example, x 40 with a notch of 80 becomes 120. It does nothing on
    /// non-notch devices or when the reported height is not above zero.
    /// </summary>
    private void AdjustNotchScreen(GameObject obj)
    {
        if (MonoSingleton<DeviceInfoManager>.Instance.IsNotchScreen())
        {
            float notchHeight = MonoSingleton<DeviceInfoManager>.Instance.GetNotchHeight();
            if (notchHeight > 0f)
            {
                Vector3 vector3 = obj.GetComponent<RectTransform>().anchoredPosition;
                obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(vector3.x + notchHeight, vector3.y);
            }
        }
    }

    public void RefreshHallRecomTxt(string value)
    {
        fast_text.Text = value;
    }

    /// <summary>
    /// 0 hides both bubbles, 1 shows only JxwMsg and 2 shows only the "click me" one; any other
    /// value leaves them as they are.
    /// </summary>
    public void RefreshJxwMsg(int state)
    {
        if (state == 0)
        {
            JxwMsg.gameObject.SetActive(false);
            JxwMsg_ClickMe.gameObject.SetActive(false);
        }
        else if (state == 1)
        {
            JxwMsg.gameObject.SetActive(true);
            JxwMsg_ClickMe.gameObject.SetActive(false);
        }
        else if (state == 2)
        {
            JxwMsg.gameObject.SetActive(false);
            JxwMsg_ClickMe.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each OnShow spawns another sunshine effect under BGRoot at order 1 and records it, and they
    /// all stay until OnReset despawns the list.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();

        var fxSunshine = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Sunshine", BGRoot.transform);
        Singleton<UIManager>.instance.SetFxOrder(fxSunshine, 1, SortingLayerName);
        fxObj.Add(fxSunshine);
    }

    private bool handTargetFastBtn = true;
    private class HoverBtnData
    {
        public LGuiBase btn;
        public string btnParent;
    }

    /// <summary>
    /// Sets loopIndex one step before the target, so the first PlayHandLoop (run at time 0) lands
    /// on it. For example, btn_xuezhan is at index 2 of 5: (2+5-1)%5 = 1, then (1+5+1)%5 = 2. A
    /// target that is not in the list gives IndexOf -1, so the loop starts at index 4 (btn_fast).
    /// CancelInvoke first keeps repeated calls from stacking 10-second loops.
    /// </summary>
    public void PlayHandTween(LGuiBase target)
    {
        handTweenTimer = 0;
        loopIndex = handLoopList.IndexOf(target);
        loopIndex = (loopIndex + handLoopList.Count - 1) % handLoopList.Count;
        CancelInvoke("PlayHandLoop");
        InvokeRepeating("PlayHandLoop", 0, 10);
    }
    List<LGuiBase> handLoopList = new List<LGuiBase>();
    /// <summary>
    /// 主界面的循环动画
    /// </summary>
    public void PlayHandLoop()
    {
        loopIndex = (loopIndex + handLoopList.Count + 1) % handLoopList.Count;
        handTargetBase = handLoopList[loopIndex];

        if (!handTargetBase.IsSetHandUI)
        {
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(handTargetBase, "Main", UIHandManager.HandPriority.Bottom, 804, Vector3.zero, RootDynamic.transform);
        }
    }
    float handTweenTimer = 0;
    int loopIndex = 0;
    LGuiBase handTargetBase; //当前手指所指的目标
    /// <summary>
    /// The hand is reset only when teachGuideProxy exists and reports the MainUI guide as finished.
    /// </summary>
    void ResetHandTween()
    {
        handTweenTimer = 0;
        if (teachGuideProxy != null && teachGuideProxy.CheackTeachFinish(TeachGuideViewType.MainUI))
        {
            MonoSingleton<UIHandManager>.Instance.HandReset();
        }
    }

    /// <summary>
    /// Clip names go through PlatFormAnimMap before being registered, so each platform can supply
    /// its own clip for the same key.
    /// </summary>
    private void AddOutAnim()
    {
        AddHideAnim(MainLeftBelowAnim, GameConstDataMgr.PlatFormAnimMap("Main_Below01_Out"));
        AddHideAnim(MainBelow02anim, GameConstDataMgr.PlatFormAnimMap("Main_Below02_Out"));
        AddHideAnim(MainLeftanim, GameConstDataMgr.PlatFormAnimMap("Main_Left_Out"));
        AddHideAnim(MainRightanim, GameConstDataMgr.PlatFormAnimMap("Main_Right_Out"));

    }

    private void AddInAnim()
    {
        AddShowAnim(MainLeftBelowAnim, GameConstDataMgr.PlatFormAnimMap("Main_Below01_In"));
        AddShowAnim(MainBelow02anim, GameConstDataMgr.PlatFormAnimMap("Main_Below02_In"));
        AddShowAnim(MainLeftanim, GameConstDataMgr.PlatFormAnimMap("Main_Left_In"));
        AddShowAnim(MainRightanim, GameConstDataMgr.PlatFormAnimMap("Main_Right_In"));
    }

    /// <summary>
    /// 加载特效
    /// </summary>
    private void LoadFx(string FxName, Transform parent, bool isPreLoad = false,int layer = 801, Vector3 localPosi = new Vector3())
    {
        FXManager.LoadFXNotFromPool(FxName, (name, obj) =>
        {
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }

            GameObject fxObj = UnityEngine.Object.Instantiate<GameObject>(obj as GameObject);
            fxObj.transform.SetParent(parent);
            fxObj.transform.localEulerAngles = new Vector3(0, 0, 0);
            fxObj.transform.localPosition = localPosi;
            fxObj.transform.localScale = new Vector3(1, 1, 1);
            Singleton<UIManager>.instance.SetFxOrder(fxObj, layer, SortingLayerName);

        });
    }

    public Action<string> OnOpenCallBack;
    /// <summary>
    /// Forwards the name of the previous UI to OnOpenCallBack after base handling.
    /// </summary>
    public override void OnOpen(string lastUIName)
    {
        base.OnOpen(lastUIName);
        OnOpenCallBack?.Invoke(lastUIName);
    }

    public override void Show()
    {
        base.Show();
        OnShowCall?.Invoke();
    
        handTargetFastBtn = !handTargetFastBtn;
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Clears seven click actions after starting the hide, so those buttons do nothing until a
    /// listener assigns them again. Other actions such as the shop, bag or out callbacks are kept.
    /// </summary>
    public void PlayOutAnim(Action playOutAnim)
    {
        OnPlayAnimCall?.Invoke();

        PlayHideAnim(playOutAnim);

        this.OnBtnXueLiuClickCall = null;
        this.OnBtnDaZhongClickCall = null;
        this.OnBtnXueZhanClickCall = null;
        this.OnBtnMoreClickCall = null;

        this.OnBtnActivity3_1ClickCall = null;
        this.OnBtnActivity3_2ClickCall = null;
        this.OnBtnActivity3_3ClickCall = null;
    }

    /// <summary>
    /// The red-point setup is appended to the caller's callback, so it runs after it when
    /// PlayShowAnim calls the combined delegate. Each call subscribes another onCalculateLayout
    /// handler.
    /// </summary>
    public void PlayInAnim(Action playInEndCall)
    {
        playInEndCall += () =>
        {
            //红点加载
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointShakeAwardSystem", MainUI.Name, btn_ShakeAward, RedPointType.kelingQipao, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointYuanXiaoSystem", MainUI.Name, btn_xinnian, RedPointType.kelingQipao, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointComeBackSystem", MainUI.Name, btn_huigui, RedPointType.kelingQipao, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPoint2v2TaskSystem", MainUI.Name, btn_activity3_3, RedPointType.kelingQipao, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointFriendSystem ", MainUI.Name, mgr.Get("btn_Friend"), RedPointType.redPoint, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointBonusSystem", MainUI.Name, btnBonus, RedPointType.redPoint, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointActivitySystem", MainUI.Name, btn_event, RedPointType.kelingQipao, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointTaskSystem", MainUI.Name, btnTask, RedPointType.redPoint, RootDynamic.transform);
            Singleton<RedPointManager>.instance.SetNodeUI("RedPointBagSystem", MainUI.Name, btnBag, RedPointType.newTab, RootDynamic.transform);

            //活动的按钮这里有layout组件刷新位置大小，但是红点是脚本创建的没法刷新
            mgr.Get("Activities").GetComponent<LGuiGridLayoutGroup>().onCalculateLayout += delegate()
            {
                var system = Singleton<RedPointManager>.instance.GetRedPoinSystemByName("RedPointShakeAwardSystem");
                system.ReCalRedPointPosi(MainUI.Name + "/" + btn_ShakeAward.gameObject.name);
                var systempcomeback = Singleton<RedPointManager>.instance.GetRedPoinSystemByName("RedPointComeBackSystem");
                systempcomeback.ReCalRedPointPosi(MainUI.Name + "/" + btn_huigui.gameObject.name);
                var system2v2 = Singleton<RedPointManager>.instance.GetRedPoinSystemByName("RedPoint2v2TaskSystem");
                system2v2.ReCalRedPointPosi(MainUI.Name + "/" + btn_activity3_3.gameObject.name);
            };
        };
        PlayShowAnim(playInEndCall);
        OnPlayAnimCall?.Invoke();
    }

    /// <summary>
    /// This handler and most below only forward to their Action field, keeping the decision about
    /// what a click does outside this class.
    /// </summary>
    void OnBtnDailyLoginClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnActivity3_1ClickCall?.Invoke();
    }

    void OnMoreBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnMoreClickCall?.Invoke();
    }

    void OnFastBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnFastBtnClickCall?.Invoke();
    }

    void OnYuleBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnYuleBtnClickCall?.Invoke();
    }

    void OnHaoyoufangBtnClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnHaoyoufangBtnClickCall?.Invoke();
    }

    void BtnBonusClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnBonusClickCall?.Invoke();
    }

    void BtnTaskClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnTaskClickCall?.Invoke();
    }

    void BtnMailClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnMailClickCall?.Invoke();
    }

    void BtnFriendClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnFriendClickCall?.Invoke();
    }

    void OnBtnBag(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnBagClickCall?.Invoke();
    }

    void BtnActitityClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnActivityClickCall?.Invoke();
    }

    /// <summary>
    /// Unlike the forwarding handlers, this one opens its panel directly with
    /// UIOpenAction.DestorySameLayer.
    /// </summary>
    void OnBtnTurntable(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ApplicationFacade.Instance.CreateUIHandle("UILuckPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
    }

    /// <summary>
    /// Opens the new-year panel directly instead of through an Action, so it cannot be redirected
    /// by assigning a field.
    /// </summary>
    void OnBtnXinnianAct(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        ApplicationFacade.Instance.CreateUIHandle("UINewYearActivityPanel", null, UIManager.UIOpenAction.DestorySameLayer, false);
    }

    void OnBtnFirstChargeGift(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnActivity3_2ClickCall?.Invoke();
    }

    void OnBtnActivity2v2(LGuiBase ReceiveObj, object Arguments, object backArg) {

        OnBtnActivity3_3ClickCall?.Invoke();
    }

    void OnBtnActivityHuiGui(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnActivityHuiGuiClickCall?.Invoke();
    }

    void OnXueLiuHongZhongClick(LGuiBase ReceiveObj, object Arguments, object backArg) {

        OnBtnXueLiuHongZhongClickCall?.Invoke();
    }

    void OnGuiYangClick(LGuiBase ReceiveObj, object Arguments, object backArg) {

        OnBtnGuiYangClickCall?.Invoke();
    }

    void OnXueLiuClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnXueLiuClickCall?.Invoke();
    }

    void OnBtnShopClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnShopClickCall?.Invoke();
    }

    void OnDaZhongClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnDaZhongClickCall?.Invoke();
    }

    void OnXueZhanClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnXueZhanClickCall?.Invoke();
    }
    // 精英
    void OnJxwClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        CenterRoot.gameObject.SetActive(false);
        OnJwxClickCall?.Invoke();
    }
    void OnBindMobileBtnClick(LGuiBase ReceiveObj, object Arguments, object backAr) {
        OnBindMobileCall?.Invoke();
    }

    void OnBtnActivityShakeAward(LGuiBase ReceiveObj, object Arguments, object backArg) {
        OnBtnActivityShakeAwardClickCall?.Invoke();
    }

    void OnBtnSurveryAward(LGuiBase ReceiveObj, object Arguments, object backArg) {
        OnBtnSurveyClickCall?.Invoke();
    }

    /// <summary>
    /// Wires the bottom icons. btn_more is hidden and btn_Friend shown, while the friend click is
    /// attached to icon_friend.
    /// </summary>
    void InitBottomBtn()
    {
        btnBag = mgr.Get("icon_bag");
        btnBag.AddOnClick(OnBtnBag, null, BtnAnimType.ScaleShake, LGui.ClickType.Open, SoundName.clickInterface);

        btnTask = mgr.Get("icon_target");
        btnTask.AddOnClick(BtnTaskClick, null, BtnAnimType.ScaleShake, LGui.ClickType.Open, SoundName.clickInterface);

        btn_event = mgr.Get("icon_event");
        btn_event.AddOnClick(BtnActitityClick, null, BtnAnimType.ScaleShake, LGui.ClickType.Open, SoundName.clickInterface);

        btnBonus = mgr.Get("icon_bonus");
        btnBonus.AddOnClick(BtnBonusClick, null, BtnAnimType.ScaleShake, LGui.ClickType.Open, SoundName.clickInterface);

        mgr.Get("icon_mail").AddOnClick(BtnMailClick, null, BtnAnimType.ScaleShake, LGui.ClickType.Open, SoundName.clickInterface);

        mgr.Get("icon_more");
        LGuiBase btnMore = mgr.Get("btn_more");
        btnMore.gameObject.SetActive(false);
        var centerRootBtn = mgr.Get("icon_friend");
        mgr.Get("btn_Friend").gameObject.SetActive(true);
        centerRootBtn.AddOnClick(BtnFriendClick, null, BtnAnimType.ScaleShake, LGui.ClickType.Open, SoundName.clickInterface);
    }

    /// <summary>
    /// Counterpart to the head-icon and Jxw clicks, which hide CenterRoot.
    /// </summary>
    public void ActiveCenterRoot()
    {
        CenterRoot.gameObject.SetActive(true);
    }

    /// <summary>
    /// Points the hand at handTarget, then swaps the pair. Starting from xueliu/xuezhan, the calls
    /// alternate xueliu, xuezhan, xueliu and so on. If nextarget is null, handTarget stays and
    /// becomes nextarget too, so the hand keeps pointing at the same button.
    /// </summary>
    private void HandPointChange()
    {
        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(handTarget, "TeachGuide", UIHandManager.HandPriority.Top, 804, Vector3.zero, RootDynamic.transform);
        var temp = handTarget;
        if (nextarget != null)
        {
            handTarget = nextarget;
        }
        nextarget = temp;
    }


    /// <summary>
    /// Moves both buttons under the guide parent on layer "TeachGuide" at order 802 and puts
    /// Tab_hot's canvas at 803 so it draws above them. Then it starts the 5-second alternation,
    /// which only TeachResetBtn cancels.
    /// </summary>
    public void TeachHoverBtn(Transform parent)
    {
        btn_xueliu.transform.SetParent(parent, false);
        btn_xuezhan.transform.SetParent(parent, false);
        Singleton<UIManager>.instance.SetFxOrder(btn_xueliu.gameObject, 802, "TeachGuide");
        Singleton<UIManager>.instance.SetFxOrder(btn_xuezhan.gameObject, 802, "TeachGuide");

        var textTuijian = mgr.Get("Tab_hot");
        textTuijian.transform.GetComponent<Canvas>().sortingLayerName = "TeachGuide";
        textTuijian.transform.GetComponent<Canvas>().sortingOrder = 803;

        handTarget = btn_xueliu;
        nextarget = btn_xuezhan;

        InvokeRepeating("HandPointChange", 0, 5);
    }

    /// <summary>
    /// SetParent adds the buttons as the last children of Common, so btn_more1 is moved back to the
    /// end afterwards. CancelInvoke with nothing running does nothing, so this also works when no
    /// guide was started.
    /// </summary>
    public void TeachResetBtn()
    {
        CancelInvoke("HandPointChange");
        btn_xueliu.transform.SetParent(Common.transform, false);
        btn_xuezhan.transform.SetParent(Common.transform, false);
        Singleton<UIManager>.instance.SetFxOrder(btn_xueliu.gameObject, 802, "Main");
        Singleton<UIManager>.instance.SetFxOrder(btn_xuezhan.gameObject, 802, "Main");

        var textTuijian = mgr.Get("Tab_hot");
        textTuijian.transform.GetComponent<Canvas>().sortingLayerName = "Main";
        textTuijian.transform.GetComponent<Canvas>().sortingOrder = 803;

        btn_more1.transform.SetAsLastSibling();
    }

    /// <summary>
    /// The hand is parented to CanvasDynamic here, while the other guide methods use RootDynamic.
    /// </summary>
    public void TeachHoverFastBtn(Transform parent)
    {
        btn_fast.transform.SetParent(parent, false);
        Singleton<UIManager>.instance.SetFxOrder(btn_fast.gameObject, 802, "TeachGuide");

        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn_fast, "TeachGuide", UIHandManager.HandPriority.Top, 804, Vector3.zero, CanvasDynamic.transform);
    }

    /// <summary>
    /// Unlike TeachResetMoreBtn, this does not reset the hand pointer.
    /// </summary>
    public void TeachResetFastBtn()
    {
        btn_fast.transform.SetParent(Common.transform, false);
        Singleton<UIManager>.instance.SetFxOrder(btn_fast.gameObject, 802, "Main");

        btn_more1.transform.SetAsLastSibling();
    }

    public void TeachHoverMoreBtn(Transform parent)
    {
        btn_more1.transform.SetParent(parent, false);
        Singleton<UIManager>.instance.SetFxOrder(btn_more1.gameObject, 802, "TeachGuide");

        MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btn_more1, "TeachGuide", UIHandManager.HandPriority.Top, 804, Vector3.zero, RootDynamic.transform);
    }

    /// <summary>
    /// HandReset runs before the button is moved back, so the hand no longer points at it on the
    /// guide layer.
    /// </summary>
    public void TeachResetMoreBtn()
    {
        if (btn_more1 == null)
        {
            Debug.LogError("btn_more1 is null");
        }
        if (Common == null)
        {
            Debug.LogError("Common is null");
        }
        MonoSingleton<UIHandManager>.Instance.HandReset();
        btn_more1.transform.SetParent(Common.transform, false);
        Singleton<UIManager>.instance.SetFxOrder(btn_more1.gameObject, 802, "Main");
        btn_more1.transform.SetAsLastSibling();
    }

    /// <summary>
    /// Looks the image up again on each call. A null URL does nothing. The !Equals(null) check
    /// catches a Unity object that was destroyed before the icon finished loading; on success the
    /// parent LGuiImageEx is told the image changed.
    /// </summary>
    public void LoadHeadIcon(string picUrl)
    {
        name_headicon = mgr.Get("name_headicon") as LGuiImage;
        if (picUrl != null)
        {
            Singleton<GameTableMgr>.instance.LoadIcon(picUrl, (texture2D) =>
            {
                if (texture2D != null && name_headicon != null && !name_headicon.Equals(null))
                {
                    name_headicon.Texture = texture2D;
                    name_headicon.transform.parent.GetComponent<LGuiImageEx>().OnImageChange();
                }
                else
                {
                    Debug.Log("set pic fail");
                }
            });
        }
    }

    //每日签到
    public void RefreshDailyLogin(bool displayDailyLogin)
    {
        if (!displayDailyLogin)
        {
            dailyActIcon.gameObject.SetActive(false);
        }
        else
        {
            dailyActIcon.gameObject.SetActive(true);
        }
    }

    //首冲按钮
    public void RefreshIsFinishFirstPay(bool flag)
    {
        shouChongIcon.gameObject.SetActive(flag);
    }

    //刷新玩家数据
    public void RefreshRoleInfo(AccountData accData)
    {
        Tx_name.Text = accData.UserName;
    }

    //刷新界面数据显示
    public void RefreshUIInfo(GameData gameData)
    {
        if (gameData.displayDailyLogin)
        {
            dailyActIcon.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shown only when both the caller's state and the 2v2 switch are true.
    /// </summary>
    public void UpdateAct2v2IconState(bool state)
    {
        Act2v2Icon.gameObject.SetActive(state && GameLocalResConfig.game2v2Switch);
    }

    public void UpdateActHuiGuiIconState(bool state)
    {
        ActivityHuigui.gameObject.SetActive(state);
    }

    public void RoomInfoRefresh(string xueliuTxt, string xuezhanTxt, string dazhongTxt)
    {
        Tx_xueliurenshu.Text = xueliuTxt;
        Tx_xuezhanrenshu.Text = xuezhanTxt;
    }

    /// <summary>
    /// Builds the key "item:"+ID; for example, 1001 looks up "item:1001". An unknown key returns
    /// without changing the avatar. The avatar is placed under CenterRoot and rotated through
    /// RoleRotate.
    /// </summary>
    public void WearAvatar(int ID)
    {
        var avatarName = "item:" + ID;
        AvatarConfig avatarConfig = null;
        if (GameConstDataMgr.avatarConfig.ContainsKey(avatarName))
            avatarConfig = GameConstDataMgr.avatarConfig[avatarName];

        if (avatarConfig == null)
            return;

        var roleProxy = ApplicationFacade.Instance.RetrieveProxy("RoleProxy") as RoleProxy;

        roleProxy.GetData.ChangeAvatarPrefabAndShow(ID, new AavatarBasicInfo
        {
            localEulerAngles = Vector3.zero
        }, new ShowAavatarInfo
        {
            parentNode = CenterRoot.transform,
            rotateController = RoleRotate.gameObject,
            avatarAnimType = AvatarAnimType.NULL,
            shadowName = "Avatar/Effects/Fx_Role_Shadow_Main",
            sortLayerName = SortingLayerName
        });
    }

    /// <summary>
    /// Opens UIMascotDailyPanel, then creates the avatar keyed by Name under CenterRoot before
    /// showing it, because ShowAvatar finds it by that key.
    /// </summary>
    public void ShowJxw()
    {
        UIManager.CreateUIWindow("UIMascotDailyPanel");
        MonoSingleton<JxwAvatarManager>.Instance.CreateAvatar(Name, "Avatar/Effects/Fx_Role_Shadow_Main", CenterRoot.transform, new Vector3(350, 350, 350), Vector3.zero, new Vector3(0, 180, 0), true);
        MonoSingleton<JxwAvatarManager>.Instance.ShowAvatar(Name, JxwAnimType.start2MainAnim, SortingLayerName);
    }

    public void UpdateBindAccountBtnState(bool state)
    {
        bindMobileBtn.gameObject.SetActive(state);
    }

    public void SetShakeAwardActivityActive(bool active)
    {
        activityShakeAward.gameObject.SetActive(active);
    }

    public void SetSurveyBtnActive(bool active) {
        activitySurvey.gameObject.SetActive(active);
    }

    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// The mediator gets this panel.
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new MainUIMediator(MainUIMediator.NAME, this));
    }

    /// <summary>
    /// Calls OnDestroyCallBack first, then moves all the guide buttons back under Common before
    /// base disposal, since the Teach* methods may have parented them outside this panel.
    /// </summary>
    public override void BeforeDispose()
    {
        OnDestroyCallBack?.Invoke();

        TeachResetBtn();
        TeachResetFastBtn();
        TeachResetMoreBtn();
        base.BeforeDispose();
    }

    public override void OnHide()
    {
        base.OnHide();
        OnHideCall?.Invoke();
    }

    /// <summary>
    /// Stops the hand loop, despawns each recorded effect that still exists, empties the list so
    /// the next OnShow starts fresh, and kills the sequence.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        CancelInvoke("PlayHandLoop");

        foreach (var iter in fxObj)
        {
            if (iter != null)
            {
                Singleton<FXManager>.instance.DespawnFX(iter.transform);
            }
        }
        fxObj.Clear();
        sequence.Kill(false);
    }
}
