/*
 * Runs a lottery wheel with a 12-slot prize ring, a spinning arrow, five check-in day rewards and
 * a rule popup. OnCreate builds the fixed widgets and slot modules. InitLuck fills them from
 * config and starts the alternating slot lights. The start button reports to OnBtnStartClickCall
 * only when no spin is running. StartRotate makes Update spin the arrow freely, and ShowLuckReward
 * then eases it onto the winning slot. After the effects finish, it reports the reward through one
 * of two stop callbacks, depending on whether a video offer applies. isPause and isProgressEnd
 * together block starting and closing while a spin is in progress.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;

public class UILuckPanel : BaseUI
{
    public const string UILuckMediatorName = "UILuckMediatorName";
    public const string Name = "UILuckPanel";

    public LGui.LGuiRootMgr luckMgr;

    public LGui.LGuiBase btnClose;
    public LGui.LGuiBase rewardTips;
    public LGui.LGuiBase btnStart;
    public LGui.LGuiBase parentContent;
    public LGui.LGuiBase rouletteHigh;
    public LGui.LGuiBase rouletteLow;
    public LGui.LGuiBase roulette;
    LGui.LGuiBase Center;

    public LGui.LGuiText txDay;

    public LGui.LGuiBase parentPrizeDay;

    public List<UILuckPanelHandler> luckList = new List<UILuckPanelHandler>();
    public List<LGui.LGuiRootMgr> luckMgrList = new List<LGui.LGuiRootMgr>();

    public List<UIDaysRewardHandler> daysRewardList = new List<UIDaysRewardHandler>();
    public List<LGui.LGuiRootMgr> daysRewardMgrList = new List<LGui.LGuiRootMgr>();

    public Timer lightMoveTimer;
    public GameObject fxLightZhuanPan_1;
    public GameObject fxLightZhuanPan_2;
    public LGui.LGuiBase arrow;
    /// <summary>
    /// Together with speed, sets the arrow's rate at 360 * circle * speed degrees per second, which
    /// is 864 with the defaults 4 and 0.6; ShowLuckReward uses the same rate to time the final
    /// turn.
    /// </summary>
    public int circle = 4;
    /// <summary>
    /// Winning slot index from the last reward, used to place the landing effect and the arrow at
    /// -30 * slotId degrees.
    /// </summary>
    public int slotId;

    /// <summary>
    /// true=》 暂停 转盘要减速
    /// false=》 启动 转盘要加速
    /// </summary>
    private bool isPause = true;

    /// <summary>
    /// true=》 结束 停止转圈圈
    /// false=》 未结束
    /// </summary>
    public bool isProgressEnd = true;

    /// <summary>
    /// 是否是超级转盘
    /// 销毁就默认为false
    /// </summary>
    public bool isSuperLottery = false;
    public float speed = 0.6f;
    public Action OnCloseCommonCall;
    public Action<bool, ShowRewardData> OnLuckPanelStopCall;
    public Action<bool, ShowRewardData> OnLuckPanelStopWithVideoCall;
    public Action<bool> OnStartRotateCall;
    public Action OnShowCall;
    public Action OnBtnStartClickCall;

    #region 规则
    LGui.LGuiBase btnShuoming;
    LGui.LGuiRootMgr mgrRule;
    LGui.LGuiBase ruleBtnClose;
    LGui.LGuiText ruleText;

    #endregion

    /// <summary>
    ///  设置Z轴层级
    /// </summary>
    /// <returns></returns>
    public override int TypeZ()
    {
        return 9000;
    }

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        luckMgr = CreateBaseUIModule(Root, "Luck", 0, SortingLayerName);
        Center = luckMgr.Get("Center").SetTweenType(LGui.TweenType.PopUp);

        btnClose = luckMgr.Get("btn_Close");
        btnClose.AddOnClick(OnBtnClose, null, BtnAnimType.Scale, LGui.ClickType.Close,SoundName.clickInterface);

        btnStart = luckMgr.Get("btn_Start");
        Singleton<RedPointManager>.instance.SetNodeUI("RedPointBonusSystem", luckMgr.gameObject.name, btnStart);

        btnStart.AddOnClick(OnBtnStart, null, BtnAnimType.ColorBlack, LGui.ClickType.Open,SoundName.clickInterface);

        //中间滚动奖励
        parentContent = luckMgr.Get("Luck_Prize_01");

        rouletteHigh = luckMgr.Get("High");
        rouletteLow = luckMgr.Get("Low");

        arrow = luckMgr.Get("Arrow");
        roulette = luckMgr.Get("di_Roulette");

        txDay = luckMgr.Get("Tx_Day") as LGui.LGuiText;


        #region 规则
        {
            // The rule popup gets its own overriding Canvas at sorting order 805 and a
            // GraphicRaycaster, so it draws above the wheel and receives clicks there; it starts
            // hidden and is toggled by btn_Shuoming and its own close button.
            mgrRule = LGui.LGuiGlobal.Mgr.CreateModule(luckMgr.gameObject, "Pet_guizeUI ", 0, luckMgr.mSortingLayerName);
            Canvas canvas = mgrRule.gameObject.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingLayerName = luckMgr.mSortingLayerName;
            canvas.sortingOrder = 805;
            mgrRule.gameObject.AddComponent<GraphicRaycaster>();
            mgrRule.GetComponent<LGui.LGuiEmptyEx>().raycastTarget = true;

            ruleBtnClose = mgrRule.Get("btn_Close");
            ruleBtnClose.AddOnClick((ReceiveObj, Arguments, backArg) =>
            {
                mgrRule.gameObject.SetActive(false);
            }, null, BtnAnimType.ColorBlack, LGui.ClickType.Open,SoundName.clickInterface);
            ruleText = mgrRule.Get("VContent") as LGui.LGuiText;

            mgrRule.Get("VViewport").SetRaycastTarget(true);

            //规则text 赋值
            ruleText.Text = GameConstDataMgr.mascotRuleData.luckRuleText;

            //初始隐藏
            mgrRule.gameObject.SetActive(false);

            btnShuoming = luckMgr.Get("btn_Shuoming");
            btnShuoming.AddOnClick((ReceiveObj, Arguments, backArg) =>
            {
                mgrRule.gameObject.SetActive(true);
            }, null, BtnAnimType.ColorBlack, LGui.ClickType.Open, SoundName.clickInterface);
        }
        #endregion

        // Places twelve prize slots around the wheel, slot i rotated by -30 * i degrees, so slot 3
        // sits at -90; handlers and modules are stored at the same index.
        for (int i = 0; i < 12; i++)
        {
            var lucky = LGui.LGuiGlobal.Mgr.CreateModule(parentContent, "M_Luck_Prize_01", 0, "");
            lucky.transform.GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0, 0, i * -30));
            lucky.transform.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            UILuckPanelHandler luckyHandler = lucky.gameObject.AddComponent<UILuckPanelHandler>();

            luckList.Add(luckyHandler);
            luckMgrList.Add(lucky);
        }

        parentPrizeDay = luckMgr.Get("Prize_Day");
        // Creates five day-reward modules, each reparented to its fixed anchor Prize_Luck_Day_1 to
        // Prize_Luck_Day_5 while keeping its local layout.
        for (int i = 0; i < 5; i++)
        {
            var lucky = LGui.LGuiGlobal.Mgr.CreateModule(parentPrizeDay, "Prize_Luck_Day", 0, "");
            lucky.transform.SetParent(luckMgr.Get("Prize_Luck_Day_" + (i + 1)).transform, false);
            UIDaysRewardHandler luckyHandler = lucky.gameObject.AddComponent<UIDaysRewardHandler>();

            daysRewardList.Add(luckyHandler);
            daysRewardMgrList.Add(lucky);
        }

        RefreshLotteryDi();

        luckMgr.Get("TopLeft").gameObject.SetActive(false);
        // Without a show argument the default LuckPanelShowArg remains, with isPop false.
        if(createUIMsg != null && createUIMsg.showArg != null)
        {
            luckPanelShowArg = createUIMsg.showArg as LuckPanelShowArg;
        }
    }

    public override void OnHide()
    {
        base.OnHide();
        PopupManager.Instance.HidePanelCall(Name);
    }

    public override void OnShow()
    {
        EventStop.gameObject.SetActive(true);
        StopEvent();
        base.OnShow();
        Center.PlayTween();
        OnShowCall?.Invoke();
        // Points the guide hand at the start button at order 804 unless the button already has
        // one.
        if (!btnStart.IsSetHandUI)
            UIHandManager.Instance.TweenHand2Target(btnStart, "UI", UIHandManager.HandPriority.Center, 804);
    }

    public override void Hide()
    {
        EventStop.gameObject.SetActive(false);
        base.Hide();
    }

    /// <summary>
    /// Shows the High background for a super lottery and the Low one otherwise.
    /// </summary>
    public void RefreshLotteryDi()
    {
        rouletteHigh.gameObject.SetActive(isSuperLottery);
        rouletteLow.gameObject.SetActive(!isSuperLottery);
    }
    /// <summary>
    /// Fills slot i from lotteryConfig[i] and day cell i from rewardList[i], so the lists may hold
    /// at most 12 and 5 entries, matching the modules made in OnCreate. It then shows the check-in
    /// day count and restarts the light animation.
    /// </summary>
    public void InitLuck(List<LotteryDetail> lotteryConfig, LotteryDaysRewardConfig lotteryDaysRewardConfig)
    {
        RefreshLotteryDi();

        if (lotteryConfig.Count > 0)
        {
            for (int i = 0; i < lotteryConfig.Count; i++)
            {
                var item = luckList[i];
                var itemData = luckMgrList[i];
                item.InitLuckUI(lotteryConfig[i], itemData, isSuperLottery);
            }
        }

        if (lotteryDaysRewardConfig != null)
        {
            var configList = lotteryDaysRewardConfig.rewardList;
            for (int i = 0; i < configList.Count; i++)
            {
                var item = daysRewardList[i];
                var itemData = daysRewardMgrList[i];
                item.InitUI(configList[i], itemData, lotteryDaysRewardConfig.daysCheckIn);
            }
            txDay.Text = lotteryDaysRewardConfig.daysCheckIn + "";
        }

        LightMoveFun();
    }

    /// <summary>
    /// While not paused, the arrow turns clockwise at a constant rate scaled by frame time.
    /// </summary>
    private void Update()
    {
        if (isPause)
        {
            return;
        }

        arrow.transform.Rotate(new Vector3(0, 0, -360 * circle) * speed * Time.deltaTime);
    }

    /// <summary>
    /// Ignored while the arrow spins or a spin is still finishing; otherwise it only notifies
    /// OnBtnStartClickCall and plays the wheel sound, leaving the spin itself to StartRotate.
    /// </summary>
    public void OnBtnStart(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (!isPause || !isProgressEnd)
        {
            return;
        }

        OnBtnStartClickCall?.Invoke();
        SoundManager.Instance.PlaySound(SoundName.common_zhuanpan, SoundType.Fx);
    }

    /// <summary>
    /// Acts only when paused: marks the spin as running, reports this through OnStartRotateCall
    /// with false, and attaches the first wheel effect to the arrow, turned 14 degrees.
    /// </summary>
    public void StartRotate()
    {
        if (isPause)
        {
            {
                isPause = false;
                isProgressEnd = false;
                OnStartRotateCall?.Invoke(isProgressEnd);
                fxLightZhuanPan_1 = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Zhuanpan_01", arrow.transform);
                Singleton<UIManager>.instance.SetFxOrder(fxLightZhuanPan_1, 801, "UI");
                fxLightZhuanPan_1.transform.localEulerAngles += new Vector3(0f, 0f, 14f);
                fxLightZhuanPan_1.transform.localPosition = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Cancels any earlier light timer so the new one replaces it. Each time the 0.8 s timer fires,
    /// it passes start to all 12 slots, then flips start between 0 and 1, giving 0, 1, 0, 1.
    /// </summary>
    public void LightMoveFun()
    {
        int start = 0;
        if (lightMoveTimer != null)
        {
            Timer.Cancel(lightMoveTimer);
        }
        lightMoveTimer = Timer.Register(0.8f, () =>
        {
            for (int i = 0; i < 12; i++)
            {
                luckList[i].RefreshLight(start);
            }
            if (start == 1)
            {
                start--;
            }
            else
            {
                start++;
            }
        }, null, true);
    }

    /// <summary>
    /// One second after the result arrives, the free spin stops and a timed rotation carries the
    /// arrow to the winning slot. The arrow's rotation z value modulo 360 gives arr, and right =
    /// 360 - arr. The target angle is num = |-right - 30 * slotId|, reached in (num + 90) / (360 *
    /// circle * speed) seconds. For arr 0 and slotId 3: right = 360, num = 450, and the duration is
    /// 540 / 864 = 0.625 s, so the landing effect appears 0.3 s earlier, at 0.325 s.
    /// </summary>
    public void ShowLuckReward(ShowRewardData showRewardData)
    {
        AddTimer(Timer.Register(1.0f, () =>
        {
            isPause = true;
            int arr = Mathf.FloorToInt(arrow.transform.GetComponent<RectTransform>().rotation.z % 360);
            int right = 360 - arr;

            slotId = showRewardData.slotId;

            Sequence seq = DOTween.Sequence();
            float num = Math.Abs(-right + -30 * slotId);
            float order = (num + 90f) / (360 * circle * speed);

            AddTimer(Timer.Register(order - 0.3f, () =>
            {
                fxLightZhuanPan_2 = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Zhuanpan_02", roulette.transform);
                Singleton<UIManager>.instance.SetFxOrder(fxLightZhuanPan_2, 801, "UI");
    
                fxLightZhuanPan_2.transform.localPosition = Vector3.zero;
                // Rotates the landing effect to -30 * slotId so it lies over the winning slot.
                fxLightZhuanPan_2.transform.localRotation = Quaternion.Euler(0f, 0f, -30 * slotId);
            }));

            // On completion the first effect is removed. 1.2 s later the spin counts as ended, the
            // landing effect is removed, and the reward is reported. The video variant is used
            // only when isPop is false and the reward qualifies.
            seq.Append(arrow.transform.DORotate(new Vector3(0, 0, -num), order, RotateMode.Fast)).
               OnComplete(delegate {
                   Singleton<FXManager>.instance.DespawnFX(fxLightZhuanPan_1.transform);
                   AddTimer(Timer.Register(1.2f, () =>
                   {
                       isProgressEnd = true;
                       Singleton<FXManager>.instance.DespawnFX(fxLightZhuanPan_2.transform);

                       if (!luckPanelShowArg.isPop && this.IsNeedShowVieoBtn(showRewardData))
                       {
                           OnLuckPanelStopWithVideoCall?.Invoke(isProgressEnd, showRewardData);
                       }
                       else
                       {
                           OnLuckPanelStopCall?.Invoke(isProgressEnd, showRewardData);
                       }
                   }));
               });
        }));

    }

    /// <summary>
    /// Never true for a super lottery, and a diamond anywhere in the rewards returns true at once.
    /// Otherwise it needs a double-reward count above zero, chips as the first reward, at least
    /// 2000 chips summed over all chip entries, and no order bought today. For example, chip
    /// rewards of 1500 and 600 sum to 2100 and qualify. Throws when GameDataProxy is not
    /// registered.
    /// </summary>
    private bool IsNeedShowVieoBtn(ShowRewardData rewardData)
    {
        if (isSuperLottery)
        {
            return false;
        }
        var gameDataProxy = ApplicationFacade.Instance.RetrieveProxy(GameDataProxy.NAME) as GameDataProxy;
        if (gameDataProxy == null)
        {
            throw new Exception(GameDataProxy.NAME + "is null.");
        }
        var videoRemainCount = gameDataProxy.GetData.videoRemainCount;

        long chip = 0;
        for (int i = 0; i < rewardData.rewardList.Count; i++)
        {
            if (rewardData.rewardList[i].itemId == "user:chip")
            {
                chip += rewardData.rewardList[i].count;
            }

            if (rewardData.rewardList[i].itemId == "user:diamond")
            {
                return true;
            }
        }

        if (videoRemainCount.doubleRemain > 0
            && rewardData.rewardList.Count != 0
            && rewardData.rewardList[0].itemId == "user:chip"
            && chip >= 2000
            && gameDataProxy.GetData.isBuyOrderToday == false)
        {
            return true;
        }
        return false;
    }

    public void OnBtnClose(LGui.LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        // Closing is ignored during a spin or while its end is still pending.
        if (!isPause || !isProgressEnd)
        {
            return;
        }
        CloseCommon();
    }
    public void CloseCommon()
    {
        OnCloseCommonCall?.Invoke();
    }

    /// <summary>
    /// Returns the panel to idle: clears the spin flags, sends isFinishLuckReceive with true, stops
    /// the light timer and removes the guide hand if the start button has one.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        PopupManager.Instance.HidePanelCall(Name);
        isPause = true;
        isProgressEnd = true;
        ApplicationFacade.Instance.SendNotification("isFinishLuckReceive", isProgressEnd);
        Timer.Cancel(lightMoveTimer);
        if (btnStart.IsSetHandUI)
        {
            UIHandManager.Instance.HandReset();
        }
    }

    #region 逻辑不相干
    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }


    #endregion

    #region 视图注册
    protected override void RegisterMediator()
    {
        base.AddMediator(new UILuckPanelMediator(UILuckMediatorName, this));
    }
    /// <summary>
    /// Show argument for the panel; when isPop is true, a finished spin always reports through
    /// OnLuckPanelStopCall.
    /// </summary>
    public class LuckPanelShowArg
    {
        public bool isPop;
    }
    private LuckPanelShowArg luckPanelShowArg = new LuckPanelShowArg();
    #endregion
}
