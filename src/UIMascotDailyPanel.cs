/*
 * Builds the mascot daily sign-in panel: a milestone progress slider, one action button, a speech
 * bubble, a rule sub-panel and a 3D mascot avatar with tappable body zones. OnCreate wires the
 * widgets and avatar once. Refresh is called by the mediator with sign-in data; it positions the
 * slider, picks the hat and decides which handler the action button gets. Clicks and computed
 * values leave through public Action fields that UIMascotDailyMediator subscribes to. Animation
 * requests come back in through SetAnimationState and OnPlayJxwAnimation, and effects started by
 * PlayFx are tracked so Hide can end them.
 */
using DG.Tweening;
using LGui;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using static FXManager;
using Object = UnityEngine.Object;

public class UIMascotDailyPanel : BaseUI
{
    public const string Name = "UIMascotDailyPanel";
    public const string UIMascotDailyMediatorName = "UIMascotDailyMediator";

    private LGuiRootMgr mgr;
    private LGuiRootMgr mgrRule;

    private LGuiSlider slider;
    private LGuiBase btnClose;
    private LGuiBase btnRule;
    private LGuiBase btnDou;
    private LGuiBase btnDouGray;
    private LGuiText btnDouText;
    private LGuiText accumulatedText;
    private LGuiText nextMonthGain;
    private LGuiBase ruleBtnClose;
    private LGuiText ruleText;
    private GameDataProxy gameDataProxy;
    private GameObject jxwAvatarRoot;
    private LGuiBase Left, Right, Hat, Mouth, Fa;
    private LGuiBase PetUI_Group;
    private LGuiBase duihua;
    private LGuiText duihuaText;


    /// <summary>
    /// Outgoing hooks for the mediator. Every call site invokes them with ?., so an unsubscribed
    /// hook is simply skipped.
    /// </summary>
    public Action OnCloseBtnClickCall;
    public Action OnShowCall;
    public Action OnDoutClickCall;
    public Action OnBtnMonthlyClickCall;
    public Action OnBtnFirstGiftCall;
    public Action<JxwAnimState> OntBtnClickJxwCall;
    public Action<int> OnRefreshMileStone;
    public Action<string> OnRefreshmainHatName;
    public Action<string> OnRefreshmascotHatName;
    public Action OnHideCall;
    /// <summary>
    /// Pending speech-bubble timers: delayTimer shows the bubble and durationTimer hides it again.
    /// ShowDialog cancels both before starting, so only the latest request takes effect.
    /// </summary>
    private Timer delayTimer;
    private Timer durationTimer;
    /// <summary>
    /// Slider positions (0 to 1) at which each config milestone sits, by index. Refresh
    /// interpolates between neighbouring entries, so this array needs at least as many entries as
    /// the milestone config.
    /// </summary>
    public float[] milestonePercent = new float[] { 0.1f, 0.33f, 0.59f, 0.875f };
    /// <summary>
    /// Effects spawned by PlayFx and the timers scheduled to despawn them. Hide releases both
    /// lists.
    /// </summary>
    public List<GameObject> aliveEffect = new List<GameObject>();
    public List<Timer> aliveTimer = new List<Timer>();

    /// <summary>
    /// Keyboard shortcuts checked each frame. M sends a test monthly request and queries again half
    /// a second later. R sends MascotDailyChekin with "test". G runs the monthly-button handler
    /// directly.
    /// </summary>
    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.M))
        {
            SetMouthly();
            AddTimer(Timer.Register(0.5f, () =>
            {
                ApplicationFacade.Instance.SendNotification("MascotDailyChekin", "query");
            }));
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            ApplicationFacade.Instance.SendNotification("MascotDailyChekin", "test");
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            OnBtnMouthly(null, null, null);
        }
    }

    /// <summary>
    /// After the base hide, despawns every tracked effect and cancels their despawn timers, so
    /// nothing keeps running behind the hidden panel. Entries that are already null or destroyed
    /// are skipped; OnHideCall runs last.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        for (int i = 0; i < aliveEffect.Count; i++)
        {
            if (aliveEffect[i] != null)
            {
                FXManager.instance.DespawnFX(aliveEffect[i].transform);
            }
        }
        aliveEffect.Clear();
        for (int i = 0; i < aliveTimer.Count; i++)
        {
            if (aliveTimer[i] != null)
            {
                aliveTimer[i].Cancel();
            }
        }
        aliveTimer.Clear();
        OnHideCall?.Invoke();
    }

    /// <summary>
    /// Cancels the bubble timers and all effect timers before disposal, since their callbacks
    /// reference this panel's widgets. The effect list is only cleared here, not despawned.
    /// </summary>
    public override void BeforeDispose()
    {
        aliveEffect.Clear();
        delayTimer?.Cancel();
        durationTimer?.Cancel();
        for (int i = 0; i < aliveTimer.Count; i++)
        {
            aliveTimer[i]?.Cancel();
        }
        aliveTimer.Clear();
        base.BeforeDispose();
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        // The panel content is instantiated under CenterRoot, and every widget lookup below goes
        // through this mgr.
        mgr = LGuiGlobal.Mgr.CreateModule(CenterRoot, "PetUI", 0, SortingLayerName);

        PetUI_Group = mgr.Get("PetUI_Group").SetTweenType(TweenType.PopUp);

        btnClose = mgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        btnRule = mgr.Get("guize");
        btnRule.AddOnClick(OnBtnRule, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);

        slider = mgr.Get("Slider") as LGuiSlider;
        btnDou = mgr.Get("btn_dou");

        btnDouGray = mgr.Get("btn_dou_gray");

        btnDouText = mgr.Get("Tx_dou_1") as LGuiText;
        accumulatedText = mgr.Get("jindu_tx2_5") as LGuiText;
        nextMonthGain = mgr.Get("jindu_tx3") as LGuiText;
        Left = mgr.Get("Left");
        Right = mgr.Get("Right");
        Hat = mgr.Get("Hat");
        Mouth = mgr.Get("Mouth");
        Fa = mgr.Get("Fa");
        duihua = mgr.Get("duihua").SetTweenType(TweenType.PopUp);
        duihuaText = mgr.Get("duihuaText") as LGuiText;
        // Loads the background light effect asynchronously and parents it to the panel with a
        // zeroed transform. It uses sort order 401, while PlayFx effects use 801.
        FXManager.LoadFXNotFromPool("Avatar/Effects/Fx_PetUI_Light", (name, obj) => {
            if (obj == null)
            {
                Debug.LogError(name + "obj =null");
                return;
            }
            GameObject g = Instantiate(obj as GameObject);
            g.transform.SetParent(mgr.transform);
            g.transform.localEulerAngles = new Vector3(0, 0, 0);
            g.transform.localPosition = new Vector3(0, 0, 0);
            g.transform.localScale = new Vector3(1, 1, 1);
            Singleton<UIManager>.instance.SetFxOrder(g, 401, SortingLayerName);

        });
        // Fills the static milestone labels once. Widgets carry a 1-based suffix, so config entry
        // i goes to jindu_tx1_(i+1), jindu_tx2_(i+1) and icon_(i+1). Any type other than "chip"
        // gets the zuanshi icon.
        List<MascotMilestoneData> milestomeList = GameConstDataMgr.mascotMilestoneConfig;
        string UnitStr = "天";
        string m_IconName = "jinbi";
        for (int i = 0; i < milestomeList.Count; i++)
        {
            (mgr.Get("jindu_tx1_" + (i + 1)) as LGuiText).Text = milestomeList[i].days + UnitStr;
            (mgr.Get("jindu_tx2_" + (i + 1)) as LGuiText).Text = milestomeList[i].count.ToString();
            if (!milestomeList[i].type.Equals("chip"))
                m_IconName = "zuanshi";
            else
                m_IconName = "jinbi";
            (mgr.Get("icon_" + (i + 1)) as LGuiImage).ImageName = m_IconName;
        }

        // The rule sub-panel is created under Root rather than CenterRoot and starts hidden.
        // OnBtnRule opens it and hides the avatar; its close button reverses both.
        mgrRule = LGuiGlobal.Mgr.CreateModule(Root, "Pet_guizeUI ", 0, SortingLayerName);
        mgrRule.GetComponent<LGuiEmptyEx>().raycastTarget = true;

        ruleBtnClose = mgrRule.Get("btn_Close");
        ruleBtnClose.AddOnClick((receiveObj, arguments, backArg) =>
        {
            mgrRule.gameObject.SetActive(false);
            if (jxwAvatarRoot != null)
            {
                jxwAvatarRoot.SetActive(true);
            }
        }, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
        ruleText = mgrRule.Get("VContent") as LGuiText;
        ruleText.Text = GameConstDataMgr.mascotRuleData.mascotRuleText;
        mgrRule.Get("VViewport").SetRaycastTarget(true);
        mgrRule.gameObject.SetActive(false);

        // Creates the mascot avatar under CanvasTop, keyed by this panel's Name. ShowAvatar and
        // CreateHat address it through that same key.
        jxwAvatarRoot = MonoSingleton<JxwAvatarManager>.Instance.CreateAvatar(UIMascotDailyPanel.Name, "Avatar/Effects/Fx_Role_Shadow_Main",
            CanvasTop.transform,
            new Vector3(650, 650, 650),
            Vector3.zero,
            new Vector3(0, 180f, 0),
            false
            );
        MonoSingleton<JxwAvatarManager>.Instance.ShowAvatar(UIMascotDailyPanel.Name, JxwAnimType.main2MascotAnim, SortingLayerName);
        // Each body zone passes its JxwAnimState as the click argument. OntBtnClickJxw casts it
        // back and hands it to the mediator.
        Left.AddOnClick(OntBtnClickJxw, JxwAnimState.Touch_Left, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        Right.AddOnClick(OntBtnClickJxw, JxwAnimState.Touch_Right, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        Hat.AddOnClick(OntBtnClickJxw, JxwAnimState.Touch_Up, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        Mouth.AddOnClick(OntBtnClickJxw, JxwAnimState.Touch_Mouth, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        Fa.AddOnClick(OntBtnClickJxw, JxwAnimState.Touch_Fa, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
    }

    public override BaseUI.CanvasType GetCanvasType()
    {
        return BaseUI.CanvasType.Main;
    }

    public override int TypeZ()
    {
        return 9000;
    }

    /// <summary>
    /// OnShowCall makes the mediator send a query, and the bubble is scheduled separately.
    /// </summary>
    public override void Show()
    {
        base.Show();
        PetUI_Group.PlayTween();
        EventStop.gameObject.SetActive(true);
        StopEvent();
        OnShowCall?.Invoke();
        // The bubble appears 1 s later with index -1, so it shows whatever text Refresh has set by
        // then.
        ShowDialog(1, 1.5f, -1);
        if (jxwAvatarRoot != null)
        {
            // The In state is set only when the avatar exists, because SetAnimationState reads
            // jxwAvatarRoot without a null check.
            SetAnimationState(JxwAnimState.In);
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_zhaibaochuxian, SoundType.Fx);
        }
    }

    public void ShowDialog(float aDelay, float aDuration, int dialogIndex)
    {
        delayTimer?.Cancel();
        durationTimer?.Cancel();
        delayTimer = Timer.Register(aDelay, () =>
        {
            duihua.gameObject.SetActive(true);
            if (dialogIndex != -1)
            {
                duihuaText.Text = GameConstDataMgr.mascotSpeakConfig[dialogIndex];
            }
            duihua.PlayTween();
            durationTimer = Timer.Register(aDuration, () =>
            {
                duihua?.gameObject.SetActive(false);
            });
        });
    }

    /// <summary>
    /// Applies sign-in data in this order: labels, slider fill, hat, then the action button. The
    /// milestone index found by the loop is reported through OnRefreshMileStone before ChangeHat
    /// reads wearingJxwData.milestone; -1 means the count is below the first milestone.
    /// </summary>
    public void Refresh(MascotSignData data, WearingJxwData wearingJxwData)
    {
        accumulatedText.Text = data.signedDayCount.ToString();
        nextMonthGain.Text = data.accumulatedReward.ToString();
        List<MascotMilestoneData> milestomeList = GameConstDataMgr.mascotMilestoneConfig;
        float ShowMile = 0;
        // The loop body runs only with two or more milestones, and it stops at the first branch
        // that matches. The first two branches test the fixed ends, so when they apply they decide
        // on i = 0.
        for (int i = 0; i < milestomeList.Count - 1; i++)
        {
            if (data.signedDayCount < milestomeList[0].days)
            {
                // Below the first milestone the fill scales up to milestonePercent[0]. With a
                // first milestone at day 2 and 1 day signed, 1/2 * 0.1 = 0.05.
                ShowMile = (float)data.signedDayCount / (float)milestomeList[0].days * milestonePercent[0];
                OnRefreshMileStone?.Invoke(-1);
                break;
            }
            else if (data.signedDayCount >= milestomeList[milestomeList.Count - 1].days)
            {
                int index = milestomeList.Count - 1;
                // At or past the last milestone, the remaining fill is spread up to day 28. With
                // the last milestone at day 14 and 21 days signed, 0.875 + 7/14 * 0.125 = 0.9375.
                ShowMile = milestonePercent[index] + (float)(data.signedDayCount - milestomeList[index].days) / (float)(28 - milestomeList[index].days) * (1 - milestonePercent[index]);
                OnRefreshMileStone?.Invoke(milestomeList.Count - 1);
                break;
            }
            else if (data.signedDayCount >= milestomeList[i].days && data.signedDayCount < milestomeList[i + 1].days)
            {
                // Between milestones i and i+1 the fill is linear. With milestones at days 3 and 7
                // (i = 1) and 5 days signed, 0.33 + 2/4 * (0.59 - 0.33) = 0.46.
                ShowMile = milestonePercent[i] + (float)(data.signedDayCount - milestomeList[i].days) / (float)(milestomeList[i + 1].days - milestomeList[i].days) * (milestonePercent[i + 1] - milestonePercent[i]);
                OnRefreshMileStone?.Invoke(i);
                break;
            }
        }

        ChangeHat(wearingJxwData);
        slider.ExValue = ShowMile;
        // Button priority runs first gift, then monthly reward, then today's sign-in, else the
        // gray button. The first two cases return early, so the later cases cannot override their
        // label or handler.
        if (data.firstGift)
        {
            btnDou.gameObject.SetActive(true);
            btnDouGray.gameObject.SetActive(false);
            btnDouText.Text = "崽宝见面礼";
            btnDou.AddOnClick(OnBtnFirstGift, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            // The guide hand is added only while the panel is active and the button doesn't
            // already have one.
            if (this.gameObject.activeSelf && (!btnDou.IsSetHandUI))
            {
                MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btnDou, SortingLayerName);
            }
            return;
        }
        if (data.getaccumulatedReward == 1)
        {
            btnDou.gameObject.SetActive(true);
            btnDouGray.gameObject.SetActive(false);
            btnDou.AddOnClick(OnBtnMouthly, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            btnDouText.Text = "月度壕礼";
            duihuaText.Text = GameConstDataMgr.mascotSpeakConfig[0];
            return;
        }
        if (!data.AlreadySigned)
        {
            btnDou.gameObject.SetActive(true);
            btnDouGray.gameObject.SetActive(false);
            btnDou.AddOnClick(OnBtnDou, null, BtnAnimType.ColorBlack, ClickType.Open, SoundName.clickInterface);
            btnDouText.Text = "每日一逗";
            duihuaText.Text = GameConstDataMgr.mascotSpeakConfig[0];
        }
        else
        {
            btnDou.gameObject.SetActive(false);
            btnDouGray.gameObject.SetActive(true);
            duihuaText.Text = GameConstDataMgr.mascotSpeakConfig[1];
        }
    }

    /// <summary>
    /// Updates the main UI avatar's hat every time, and the panel avatar's hat only while this
    /// panel is active. Only the main UI hat is created with auto-play.
    /// </summary>
    public void ChangeHat(WearingJxwData wearingJxwData)
    {
        //mainUI的猫头人宠物
        CreateHat("MainUI", true, wearingJxwData);
        //　点击猫头人的页面的猫头人宠物
        if (this.gameObject.activeSelf)
        {
            CreateHat(UIMascotDailyPanel.Name, false, wearingJxwData);
        }
    }

    /// <summary>
    /// Maps the milestone index to a hat: -1 to 3 give Hat001 to Hat005, and any other value keeps
    /// Hat001. The chosen name is passed back through the callback that matches the panel key.
    /// </summary>
    private void CreateHat(string panelName, bool isAutoPlayAni, WearingJxwData wearingJxwData)
    {
        int totalLevel = wearingJxwData.milestone;
        string mainHatName = wearingJxwData.mainHatName;
        // Read into a local before the callback below stores the new name, so the Upgrade check
        // uses the name stored when CreateHat started.
        string mascotHatName = wearingJxwData.mascotHatName;
        string hatName = "Hat001";
        switch (totalLevel)
        {
            case -1:
                hatName = "Hat001";
                break;
            case 0:
                hatName = "Hat002";
                break;
            case 1:
                hatName = "Hat003";
                break;
            case 2:
                hatName = "Hat004";
                break;
            case 3:
                hatName = "Hat005";
                break;
        }
        if (panelName.Equals("MainUI"))
        {
            MonoSingleton<JxwAvatarManager>.Instance.CretaeHat(panelName, hatName, Vector3.one, Vector3.zero, Vector3.zero, isAutoPlayAni);
            OnRefreshmainHatName?.Invoke(hatName);
        }
        else if (panelName.Equals(UIMascotDailyPanel.Name))
        {
            MonoSingleton<JxwAvatarManager>.Instance.CretaeHat(panelName, hatName, Vector3.one, Vector3.zero, Vector3.zero, isAutoPlayAni);
            OnRefreshmascotHatName?.Invoke(hatName);
            // Any stored name other than Hat001 plays the Upgrade animation and sound whenever the
            // panel hat is created.
            if (!mascotHatName.Equals("Hat001"))
            {
                SetAnimationState(JxwAnimState.Upgrade);
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.common_zhaibaoshengjihuanmaozi, SoundType.Fx);
            }
        }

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
    public void OnBtnClose(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnCloseBtnClickCall?.Invoke();
    }

    public void OnBtnRule(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        mgrRule.gameObject.SetActive(true);
        if (jxwAvatarRoot != null)
        {
            jxwAvatarRoot.SetActive(false);
        }
    }

    public void OnBtnDou(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnDoutClickCall?.Invoke();
    }

    /// <summary>
    /// Starts the monthly reward claim. The mediator waits 3 s before sending monthlyreward and
    /// query, while the slider drains to 0 over 2.5 s. The button is re-registered with a null
    /// handler and gets the same label Refresh uses for the unsigned state.
    /// </summary>
    public void OnBtnMouthly(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnMonthlyClickCall?.Invoke();
        SetAnimationState(JxwAnimState.Gift);
        btnDou.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        btnDouText.Text = "每日一逗";
        var sliderTween = DOTween.To(() => slider.ExValue, x => slider.ExValue = x, 0, 2.5f);
        // Targeting the slider's RectTransform ties the tween to that object for DOTween's
        // target-based controls.
        sliderTween.SetTarget(slider.CachedRectTransform);
        sliderTween.SetEase(Ease.Linear);
    }

    /// <summary>
    /// Re-registers the button with a null handler first, then lets the mediator request the first
    /// gift.
    /// </summary>
    public void OnBtnFirstGift(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        btnDou.AddOnClick(null, null, BtnAnimType.None, ClickType.Open, SoundName.clickInterface);
        OnBtnFirstGiftCall?.Invoke();
    }

    /// <summary>
    /// Arguments is the JxwAnimState registered in OnCreate; any other click argument fails the
    /// cast.
    /// </summary>
    public void OntBtnClickJxw(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OntBtnClickJxwCall?.Invoke((JxwAnimState)Arguments);
    }

    /// <summary>
    /// Passes the state's enum name to the avatar's behaviour tree. A missing JxwAniBehaviorTree is
    /// tolerated, but jxwAvatarRoot itself must exist.
    /// </summary>
    public void SetAnimationState(JxwAnimState state)
    {
        JxwAniBehaviorTree jxwAniTree = jxwAvatarRoot.GetComponentInChildren<JxwAniBehaviorTree>();
        if (jxwAniTree != null)
        {
            jxwAniTree.SetBTAnimationArgu(state.ToString());
        }
    }

    public void OnPlayJxwAnimation(JxwAnimState state)
    {
        int textIndex = -1;
        string fxName = "";
        float fxDuration = 0;

        if (state == JxwAnimState.Upgrade)
        {
            fxName = "Avatar/Effects/Fx_Zaibao_Upgrade";
            fxDuration = 2.5f;
        }
        else if (state == JxwAnimState.Touch_Left || state == JxwAnimState.Touch_Right)
        {
            textIndex = 2;
        }
        else if (state == JxwAnimState.Touch_Mouth)
        {
            textIndex = 3;
            fxName = "Avatar/Effects/Fx_Zaibao_Touchmouth";
            fxDuration = 2f;
        }
        else if (state == JxwAnimState.Touch_Fa)
        {
            textIndex = 4;
        }
        else if (state == JxwAnimState.In)
        {
            fxName = "Avatar/Effects/Fx_Zaibao_In";
            fxDuration = 2f;
        }
        else if (state == JxwAnimState.Gift)
        {
            fxName = "Avatar/Effects/Fx_Zaibao_Gift";
            fxDuration = 4f;
        }
        if (textIndex != -1)
        {
            ShowDialog(0, 1.5f, textIndex);
        }

        if (!string.IsNullOrEmpty(fxName))
            PlayFx(fxName, fxDuration, jxwAvatarRoot.transform);
    }

    /// <summary>
    /// Spawns the effect under the given parent at its origin, with sort order 801, and schedules
    /// its despawn after aDuration. Both the object and the timer are tracked so Hide can end them
    /// early.
    /// </summary>
    private void PlayFx(string aFxName, float aDuration, Transform aParent)
    {
        FXManager fX = FXManager.instance;
        GameObject fX1 = fX.GetFXPrefab(aFxName, aParent);
        Singleton<UIManager>.instance.SetFxOrder(fX1, 801, SortingLayerName);
        fX1.transform.localPosition = Vector3.zero;
        aliveEffect.Add(fX1);
        var timer = Timer.Register(aDuration, () =>
        {
            fX.DespawnFX(fX1.transform);
        });
        aliveTimer.Add(timer);
    }
    protected override void RegisterMediator()
    {
        // Building the mediator with this panel as its view is what subscribes all the Action
        // fields.
        AddMediator(new UIMascotDailyMediator(UIMascotDailyMediatorName, this));
    }

    /// <summary>
    /// Sends a monthly_sign5 request directly, with the action fixed to test, which adds resetMonth
    /// -1 alongside the same common fields as monthlysign5CliCmd.
    /// </summary>
    private void SetMouthly()
    {
        AccountData data = (ApplicationFacade.Instance.RetrieveProxy("AccountProxy") as AccountProxy).GetData;
        JsonData send = new JsonData();
        send["cmd"] = "monthly_sign5";
        send["apiVersion"] = 5;
        JsonData parms = new JsonData();
        send["params"] = parms;
        string action = "test";
        parms["action"] = action;
        parms["userId"] = data.userId;
        parms["gameId"] = 9999;
        parms["intClientId"] = GameConnectDef.intClientId;
        parms["devType"] = "iOS";
        parms["msgVer"] = 2;
        if (action.Equals("reward"))
            parms["doublereward"] = 0;
        if (action.Equals("test"))
            parms["resetMonth"] = -1;
        new JsonRequest(send).Send();
    }
}
