/*
 * Reward popup that lists the rewards in a PrizeTipsData, plays a sound and a celebration effect,
 * and offers either one claim button or a pair of normal and double claim buttons. An optional
 * countdown claims automatically. Each button first raises a public event that the mediator uses
 * to destroy the panel, then runs the stored callback from the data once and clears it. The
 * countdown's finish action runs the yes callback and raises OnCountTimerOutCall, which also
 * destroys the panel. The celebration effect goes back to FXManager when the panel hides or
 * disposes.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns.Mediator;
using LGui;
using System.Text;
using UnityEngine;

public class UITipsPrizePanel : TopPopUIBase
{
    public const string UITipsPrizeMediatorName = "UITipsPrizeMediatorName";
    public const string Name = "UITipsPrizePanel";
    public LGuiRootMgr prizeTipsMgr;
    public LGuiImageNum txGet;
    public LGuiImageNum Tx_Countdown;
    public LGuiBase btnGet;
    public LGuiBase prizeParent;
    Timer countTimer;
    GameObject fx;
    LGuiBase getDouble;
    LGuiBase getNormal;
    LGuiBase BG;
    /// <summary>
    /// Public events the mediator subscribes to; each one closes the panel.
    /// </summary>
    public System.Action OnBtnNormalGetClickCall;
    public System.Action OnBtnDoubleGetClickCall;
    public System.Action OnBtnGetClickCall;
    public System.Action OnCountTimerOutCall;
    /// <summary>
    /// Copied from the data in InitPrizeTips; each one is run at most once and then set to null.
    /// </summary>
    private System.Action normalGetCallBack;
    private System.Action doubleGetCallBack;
    private System.Action getCallBack;
    private System.Action noCallBack;
    /// <summary>
    /// Seconds left in the countdown, reduced by deltaTime on each update tick.
    /// </summary>
    float countTime;
    /// <summary>
    /// Countdown length in seconds.
    /// </summary>
    const float COUNT_DOWN_TIME = 2;
    public override void OnCreate(ShowUIArg showUIArg)
    {
        prizeTipsMgr = LGuiGlobal.Mgr.CreateModule(Root, "M_Tips_Prize", 0, "");
        BG = prizeTipsMgr.Get("BG");
        txGet = prizeTipsMgr.Get("Tx_Get") as LGuiImageNum;
        Tx_Countdown = prizeTipsMgr.Get("Tx_Countdown") as LGuiImageNum;
        btnGet = prizeTipsMgr.Get("btn_Get");
        prizeParent = prizeTipsMgr.Get("Prize");
        var fx = prizeTipsMgr.Get("FX");
        getDouble = prizeTipsMgr.Get("btn_Get_Double");
        getNormal = prizeTipsMgr.Get("btn_Get_Normal");
        // showArg is cast with as; a wrong type gives null, which InitPrizeTips logs before
        // returning.
        InitPrizeTips(showUIArg.showArg as PrizeTipsData);
    }

    public void InitPrizeTips(PrizeTipsData showTipsData)
    {
        // Any missing piece of the data stops setup before callbacks or widgets are touched,
        // leaving the prefab defaults in place.
        if (showTipsData == null)
        {
            Debug.Log("showTipsData is null");
            return;
        }
        if (showTipsData.showRewardData == null)
        {
            Debug.Log("showTipsData showRewardData is null");
            return;
        }
        if (showTipsData.showRewardData.rewardList == null)
        {
            Debug.Log("showTipsData showRewardData rewardList is null");
            return;
        }
        normalGetCallBack = showTipsData.normalCallBack;
        doubleGetCallBack = showTipsData.doubleCallBack;
        getCallBack = showTipsData.yesCallBack;
        noCallBack = showTipsData.noCallBack;

        Tx_Countdown.gameObject.SetActive(false);

        txGet.Text = "立即领取"; txGet.NumScale = 1;
        // prizeTipsType is a flag set, and each flag is tested on its own, so CountDown can
        // combine with either button layout.
        if ((showTipsData.prizeTipsType & PrizeTipsType.CountDown) != 0)
        {
            Tx_Countdown.gameObject.SetActive(true);
            Tx_Countdown.NumScale = 0.6f;
            countTime = COUNT_DOWN_TIME;
            countTimer = Timer.Register(COUNT_DOWN_TIME,
            () =>
            {
                // When the countdown finishes, the label shows (0).
                countTime = 0;

                builder.Clear();
                builder.Append("（");
                builder.Append(countTime);
                builder.Append("）");
                this.Tx_Countdown.Text = builder.ToString();

                if (countTimer != null)
                {
                    Timer.Cancel(countTimer);
                    countTimer = null;
                }
                // The timer reads yesCallBack from the data object and clears it there, rather
                // than going through getCallBack.
                if (showTipsData.yesCallBack != null)
                {
                    showTipsData.yesCallBack();
                    showTipsData.yesCallBack = null;
                }
                OnCountTimerOutCall?.Invoke();
            },

            (float tm) =>
            {
                countTime -= Time.deltaTime;

                builder.Clear();
                builder.Append("（");
                // The label shows the whole seconds left plus one: with 1.4 s left it reads (2),
                // and with 0.3 s left it reads (1).
                builder.Append((int)countTime + 1);
                builder.Append("）");
                this.Tx_Countdown.Text = builder.ToString();

            }, false, false, null, true);
        }
        // If both button flags are set, the later AdBtnNeedClick block wins and shows the normal
        // and double buttons.
        if ((showTipsData.prizeTipsType & PrizeTipsType.NormalBtnNeedClick) != 0)
        {
            getDouble.gameObject.SetActive(false);
            getNormal.gameObject.SetActive(false);
            btnGet.gameObject.SetActive(true);
            btnGet.AddOnClick(OnBtnGetClick, null);
        }
        if ((showTipsData.prizeTipsType & PrizeTipsType.AdBtnNeedClick) != 0)
        {
            getDouble.gameObject.SetActive(true);
            getNormal.gameObject.SetActive(true);
            btnGet.gameObject.SetActive(false);
            getDouble.AddOnClick(OnBtnDoubleGetClick, null);
            getNormal.AddOnClick(OnBtnNormalGetClick, null);
        }

        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.commonRewardInterface);


        // The effect is fetched under Root only while the field is empty.
        if (fx == null)
        {
            fx = FXManager.instance.GetFXPrefab("Avatar/Effects/Fx_Congratulations", Root.transform);
        }

        // The effect is given sorting order 802 on the PopUp layer.
        UIManager.instance.SetFxOrder(fx, 802, LGuiLayer.PopUp);
        // Old reward entries are removed before the list is rebuilt.
        prizeParent.DestroyChildren();
        (prizeTipsMgr.Get("Title_Tips") as LGuiImage).ImageName = showTipsData.HeadImg;

        for (int i = 0; i < showTipsData.showRewardData.rewardList.Count; i++)
        {
            RewardDetail info = showTipsData.showRewardData.rewardList[i];
            LGuiRootMgr prizeMGR = LGuiGlobal.Mgr.CreateModule(prizeParent, "M_Prize", 0, "");
            LGuiText Tx_Prize = prizeMGR.Get("Tx_Prize") as LGuiText;
            // desc wins when it is set. Otherwise preDes, count and unit are joined, so preDes
            // "x", count 5 and unit "y" give "x5y".
            string textStr = string.IsNullOrEmpty(info.desc) ? (info.preDes + info.count + info.unit) : info.desc; Tx_Prize.Text = textStr;
            string itemPath = info.picUrl;
            LGuiImage Icon_Prize = prizeMGR.Get("Icon_Prize") as LGuiImage;
            Icon_Prize.ImageName = itemPath;
            // Picture paths containing "paizhuo" get a fixed 165 by 165 size; all others keep the
            // prefab size.
            if (itemPath.Contains("paizhuo")) { Icon_Prize.SizeDelta = new Vector2(165, 165); }
        }

        if (showTipsData.isShowUIHand)
        {
            // The guide hand points at btnGet.
            MonoSingleton<UIHandManager>.Instance.TweenHand2Target(btnGet, LGuiLayer.PopUp, UIHandManager.HandPriority.Top);
        }
    }
    void OnBtnNormalGetClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnNormalGetClickCall?.Invoke();
        if (normalGetCallBack != null)
        {
            normalGetCallBack();
            normalGetCallBack = null;
        }

    }


    /// <summary>
    /// Cancelling the countdown first stops the automatic claim from also running after a manual
    /// one.
    /// </summary>
    void OnBtnGetClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        if (countTimer != null)
        {
            Timer.Cancel(countTimer);
            countTimer = null;
        }
        OnBtnGetClickCall?.Invoke();
        if (getCallBack != null)
        {
            getCallBack();
            getCallBack = null;
        }

    }
    void OnBtnDoubleGetClick(LGuiBase ReceiveObj, object Arguments, object backArg)
    {
        OnBtnDoubleGetClickCall?.Invoke();
        if (doubleGetCallBack != null)
        {
            doubleGetCallBack();
            doubleGetCallBack = null;
        }

    }
    /// <summary>
    /// Runs the stored no callback once; it does not close the panel by itself.
    /// </summary>
    public void CloseWin()
    {
        if (noCallBack != null)
        {
            noCallBack();
            noCallBack = null;
        }
    }

    public override void OnHide()
    {
        base.OnHide();

        if (fx != null)
        {
            // The effect goes back to FXManager on hide as well as on dispose.
            FXManager.instance.DespawnFX(fx.transform);
        }
    }

    public override void BeforeDispose()
    {

        if (fx != null)
        {
            FXManager.instance.DespawnFX(fx.transform);
        }
        base.BeforeDispose();
    }

    #region 初始化
    /// <summary>
    /// 初始化数据和组件状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    /// <summary>
    /// 初始化面板
    /// </summary>
    protected override void InitPanel()
    {
    }

    /// <summary>
    /// 注册需要缓存的组件
    /// </summary>
    protected override void RegisterComponent()
    {
    }

    /// <summary>
    /// 注册Mediator
    /// </summary>
    protected override void RegisterMediator()
    {
        AddMediator(new UITipsPrizePanelMediator(UITipsPrizeMediatorName, this));
    }
    #endregion


    /// <summary>
    /// Shared by both countdown actions to build the label text; its initial capacity is 10
    /// characters.
    /// </summary>
    System.Text.StringBuilder builder = new System.Text.StringBuilder(10);
}
