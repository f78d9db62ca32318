/*
 * Runs a timed tile-picking panel. OnCreate binds the widgets, takes one slot per child of
 * MJ_Prefebs and spawns an unflipped tile in each. Update counts down from totalTime, and every
 * panel click restarts the count. A click raycasts into the 3D tiles and forwards the slot index
 * through OnClickMjCall; the mediator answers with RefreshResultData, which flips that tile and,
 * on success, ends the round after a delay. EndMoPai, reached by success or timeout, turns the
 * bottom button into a claim or confirm button and asks for the remaining tiles, which ShowLeftMj
 * flips.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Avatar;
using DG.Tweening;
using LGui;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using ResData = Avatar.ResData;

public class UIHaiDiLaoYue : BaseUI
{
    public const string UIHaiDiLaoYueMediatorName = "UIHaiDiLaoYueMediatorName";
    public const string Name = "UIHaiDiLaoYue";

    private LGuiRootMgr mgr;

    private LGuiBase panel;
    private LGuiImage btn;
    private LGuiImageNum btnText;

    private LGuiText countdonwTime;
    /// <summary>
    /// These three lists are parallel and indexed by slot: the slot transform, whether that slot
    /// has been flipped, and the tile object currently placed in it (null until created).
    /// </summary>
    private List<Transform> mjPrefabParents = new List<Transform>();
    private List<bool> mjStatus = new List<bool>();
    private List<GameObject> mjList = new List<GameObject>();
    /// <summary>
    /// ShowLeftMj requires exactly this many values, and CreateOneMj rejects any index outside 0 to
    /// mjNumber - 1.
    /// </summary>
    private int mjNumber = 8;

    private LGuiBase leftIconParent;
    private LGuiBase leftIconDi;
    public LGuiText leftIconText;
    private LGuiBase rightIconParent;
    private LGuiText rightIconText;

    private LGuiBase fanxingParent;
    private LGuiText fanxingDes;
    private LGuiImageNum fanxingBeishu;
    private LGuiImage iconMj01;
    private LGuiImage iconMj02;

    private LGuiBase jinbiParent;
    private LGuiImageNum jinbiScore;

    private LGuiBase mjPrefabs;
    private LGuiText consumeTips;
    private LGuiText consumeNum;
    private LGuiText successTips;

    private float totalTime = 10;
    /// <summary>
    /// Seconds left as a float; SetCountdownTime shows only its truncated integer part.
    /// </summary>
    private float countdown;

    public Action OnShowCall;
    public Action OnShowJieSuanEndUICall;
    public Action OnCardClickCall;
    public Action<bool> OnEndMoPaiCall;
    public Action<int> OnClickMjCall;
    public Action OnBtnSkipCall;
    public Action OnBtnGetRewardCall;

    private GameObject inFx;
    private GameObject openFx;
    private GameObject shuziFx;
    private GameObject fanxingFx;

    private List<GameObject> idleFxs = new List<GameObject>();

    /// <summary>
    /// Once set, clicks are ignored and Update stops calling EndMoPai; only InitPanel clears it.
    /// </summary>
    private bool isEndMoPai;

    public bool isPauseCountdown;
    /// <summary>
    /// The mediator sets this when it sends a touch request, and RefreshResultData clears it, so
    /// only one reveal request is pending at a time.
    /// </summary>
    public bool isTouching;

    /// <summary>
    /// Set when any result arrives; EndMoPai uses it to tell a timeout with no reveal apart from a
    /// finished round.
    /// </summary>
    private bool hasMoPai;
    /// <summary>
    /// False for one second after a non-success flip, blocking clicks while the flip animation
    /// plays.
    /// </summary>
    private bool isNotRotating = true;

    /// <summary>
    /// Reused by SetChipTx on every counter update.
    /// </summary>
    private StringBuilder builder = new StringBuilder();

    public override void OnCreate(ShowUIArg createUIMsg)
    {
        mgr = LGuiGlobal.Mgr.CreateModule(CenterRoot, "Haidilaoyue", sortingLayerName: SortingLayerName);
        ApplicationFacade.Instance.CreateUIModule("UIHaiDiLaoYueShop", mgr.gameObject, this, Name);
        panel = mgr.Get("di_haidilaoyue");
        countdonwTime = mgr.Get("daoshu") as LGuiText;
        leftIconParent = mgr.Get("haidilaoyue_icon");
        leftIconDi = mgr.Get("icon_di_1");
        leftIconText = mgr.Get("icon_shuzi_1") as LGuiText;
        rightIconParent = mgr.Get("haidilaoyue_icon_chouzhong");
        rightIconText = mgr.Get("icon_shuzi_2") as LGuiText;
        iconMj01 = mgr.Get("majiang_01") as LGuiImage;
        iconMj02 = mgr.Get("majiang_02") as LGuiImage;
        fanxingParent = mgr.Get("text_fanxing");
        fanxingDes = mgr.Get("fanxing") as LGuiText;
        fanxingBeishu = mgr.Get("beishu_num") as LGuiImageNum;
        jinbiParent = mgr.Get("shuzi");
        jinbiScore = mgr.Get("Score_huangse") as LGuiImageNum;
        mjPrefabs = mgr.Get("MJ_Prefebs");
        // Each direct child becomes a slot in hierarchy order, so a slot index equals its child
        // position.
        foreach (Transform child in mjPrefabs.transform)
        {
            mjPrefabParents.Add(child);
            mjStatus.Add(false);
            mjList.Add(null);
        }

        // A mismatch is only logged, and the lists still hold one entry per child.
        if (mjPrefabParents.Count != mjNumber)
        {
            Debug.LogError("mjPrefabParents.Count != " + mjNumber);
        }

        btn = mgr.Get("btn") as LGuiImage;
        btnText = mgr.Get("Tx_tiaoguo") as LGuiImageNum;
        consumeTips = mgr.Get("text_shuoming") as LGuiText;
        consumeNum = mgr.Get("text_shuzi") as LGuiText;
        successTips = mgr.Get("text_shuoming2") as LGuiText;

        panel.AddOnClick(OnClickPanel, btnAnimType: BtnAnimType.None);
        btn.AddOnClick(OnBtnSkip);
        leftIconDi.AddOnClick(OnBtnCardClick);

        countdown = totalTime;

        // Spawns a tile of value 2 in every slot without rotation, so each slot starts with an
        // idle effect.
        InitCreateMj();
    }

    public override CanvasType GetCanvasType()
    {
        return CanvasType.HaiDiLaoYue;
    }

    public override void OnShow()
    {
        base.OnShow();
        EventStop.gameObject.SetActive(true);
        StopEvent();

        inFx = PlayFx("Avatar/Effects/Fx_UI_Haidilaoyue_In", mgr.transform);
        // DespawnFX cannot clear the caller's field, so the lambda nulls inFx itself.
        AddTimer(Timer.Register(3f, () => { DespawnFX(inFx); inFx = null; }));
    }

    public override int TypeZ()
    {
        return 9000;
    }

    private void OnBtnCardClick(LGuiBase receiveObj, object arguments, object backArg)
    {
        OnCardClickCall?.Invoke();
    }

    private void OnBtnClosePanel(LGuiBase receiveObj, object arguments, object backArg)
    {
        ClosePanel();
    }

    private void OnBtnSkip(LGuiBase receiveObj, object arguments, object backArg)
    {
        OnBtnSkipCall?.Invoke();

        ClosePanel();
    }

    private void OnBtnGet(LGuiBase receiveObj, object arguments, object backArg)
    {
        OnBtnGetRewardCall?.Invoke();

        ClosePanel();
    }

    private void OnClickPanel(LGuiBase receiveObj, object arguments, object backArg)
    {
        // Any click on the panel refills the countdown, so a timeout needs totalTime seconds with
        // no clicks.
        SetCountdownTime(totalTime);

        if (Physics.Raycast(CanvasTop.worldCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
        {
            if (hit.collider != null)
            {
                // This is -1 when the hit collider is not one of the tile roots, and such a hit is
                // ignored. Hits must land on the tile object itself, not on one of its
                // children.
                int index = mjList.IndexOf(hit.collider.gameObject);

                // The click is forwarded only for an unflipped slot while the round is running, no
                // flip is animating and no touch request is pending.
                if (index >= 0 && !isEndMoPai && !mjStatus[index] && isNotRotating && !isTouching)
                {
                    OnClickMjCall?.Invoke(index);
                }
            }
        }
    }

    private void ClosePanel()
    {
        // After the panel is destroyed, the mediator's handler for this callback sends
        // ShowJieSuanPanel.
        UIManager.DestroyUI(Name);

        OnShowJieSuanEndUICall?.Invoke();
    }

    public void InitCreateMj()
    {
        for (int i = 0; i < mjPrefabParents.Count; i++)
        {
            CreateOneMj(2, i);
        }
    }

    public void ShowLeftMj(List<int> values)
    {
        // Every slot that is still unflipped is flipped to its value with rotation and no success
        // effect; for example, if slot 3 was already revealed, values[3] is ignored.
        if (values == null || values.Count != mjNumber)
        {
            Debug.LogError("海底捞月的麻将子数量不为" + mjNumber);
            return;
        }

        for (int i = 0; i < values.Count; i++)
        {
            if (!mjStatus[i])
            {
                CreateOneMj(values[i], i, true);
            }
        }
    }

    public void CreateOneMj(int value, int index, bool needRotate = false, bool isSuccess = false)
    {
        if (index < 0 || index >= mjNumber)
        {
            Debug.LogError("index is out of size:" + index);
            return;
        }

        // A flipped slot is never replaced, so a second result for the same index only logs.
        if (mjStatus[index])
        {
            Debug.LogError("该位置已经翻牌了:" + index);
            return;
        }

        // The tile already in the slot is returned to MJResMgr before the new one takes its place.
        if (mjList[index] != null)
        {
            Transform toDespawn = mjList[index].transform;
            mjList[index] = null;
            MJResMgr.instance.DespawnMJ(toDespawn);
        }
       
        // The size vector is MjOldSize with its y and z components swapped.
        GameObject mj = MJResMgr.instance.GetMJRes(value, true,
            new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z, GameConstDef.MjOldSize.y), -1);
        mjList[index] = mj;
        mj.transform.SetParent(mjPrefabParents[index]);
        mj.transform.localScale = Vector3.one;
        mj.transform.localPosition = Vector3.zero;
        mj.transform.localEulerAngles = Vector3.zero;

        // Only the tile and its direct children are moved to layer 5; deeper descendants keep
        // their layer.
        mj.layer = 5;
        for (int i = 0; i < mj.transform.childCount; i++)
        {
            mj.transform.GetChild(i).gameObject.layer = 5;
        }

        MJResMgr.instance.SetToHdlyGoldMat(mj);

        // Marking the slot flipped makes OnClickPanel and ShowLeftMj skip it from now on.
        if (needRotate)
        {
            mjPrefabParents[index].GetComponent<Animation>().Play("Haidilaoyue_Kaipai");
            mjStatus[index] = true;

            if (isSuccess)
            {
                // The open effect and sound start 0.4 s into the flip animation.
                AddTimer(Timer.Register(0.4f, () =>
                {
                    openFx = PlayFx("Avatar/Effects/Fx_Hidilaoyue_MJ_Open", mj.transform);
                    SoundManager.Instance.PlaySound(SoundName.Shandian, SoundType.Fx);
                }));
            }
            else
            {
                // Clicks stay blocked until the timer restores the flag one second later.
                isNotRotating = false;

                AddTimer(Timer.Register(1f, () => { isNotRotating = true; }));
            }
        }
        else
        {
            // Kept in idleFxs so that BeforeDispose can return these effects.
            GameObject idleFx = PlayFx("Avatar/Effects/Fx_Hidilaoyue_MJ_Idle", mj.transform);
            idleFxs.Add(idleFx);
        }
    }

    public GameObject PlayFx(string fxName, Transform parent)
    {
        GameObject fxGO = FXManager.instance.GetFXPrefab(fxName);
        // Draws the effect at sorting order 401 on this panel's sorting layer.
        UIManager.instance.SetFxOrder(fxGO, 401, SortingLayerName);
        fxGO.transform.SetParent(parent);
        fxGO.transform.localPosition = Vector3.zero;
        fxGO.transform.localEulerAngles = Vector3.zero;
        fxGO.transform.localScale = Vector3.one;

        return fxGO;
    }

    /// <summary>
    /// Clearing fx here only changes the local parameter, so the timers that return an effect
    /// early clear the caller's field themselves.
    /// </summary>
    public void DespawnFX(GameObject fx)
    {
        if (fx != null)
        {
            FXManager.instance.DespawnFX(fx.transform);
            fx = null;
        }
    }

    public void EndMoPai(bool isSuccess)
    {
        // Set first so that Update does not call EndMoPai again on later frames.
        isEndMoPai = true;

        countdonwTime.gameObject.SetActive(false);
        consumeTips.gameObject.SetActive(false);
        successTips.gameObject.SetActive(isSuccess);

        btn.gameObject.SetActive(true);

        UIHandManager.Instance.TweenHand2Target(
            btn, SortingLayerName, UIHandManager.HandPriority.Bottom, 804);

        // The button handler and label depend on the outcome: claim the reward on success, or just
        // close.
        if (isSuccess)
        {
            btn.AddOnClick(OnBtnGet);
            btnText.Text = "领取";
        }
        else
        {
            btn.AddOnClick(OnBtnClosePanel);
            btnText.Text = "确定";
        }

        // When time ran out before any result arrived, a skip request is sent and the panel closes
        // without asking for the remaining tiles.
        if (!hasMoPai)
        {
            OnBtnSkipCall?.Invoke();
            ClosePanel();
            return;
        }

        // Otherwise the mediator sends an allTile request whose reason depends on isSuccess.
        OnEndMoPaiCall?.Invoke(isSuccess);
    }

    public void RefreshBaseData(HaiDiLaoYueBaseData data)
    {
        // The number effect replays only when the consume text changes, for example from "1" to
        // "2"; any earlier effect is returned first.
        if (!consumeNum.Text.Equals(data.consume.ToString()))
        {
            DespawnFX(shuziFx);
            shuziFx = PlayFx("Avatar/Effects/Fx_UI_hdly_text_shuzi", consumeNum.transform);
            AddTimer(Timer.Register(1f, () => { DespawnFX(shuziFx); shuziFx = null; }));
        }

        leftIconText.Text = $"{data.left}";
        jinbiScore.Text = "+" + $"{data.coin}";
        rightIconText.Text = $"{data.coin}";
        consumeNum.Text = $"{data.consume}";

        // Any other count of huTiles leaves both icons as they were.
        if (data.huTiles.Count == 1)
        {
            iconMj02.gameObject.SetActive(false);

            iconMj01.ImageName = "Rule" + data.huTiles[0];
        }
        else if (data.huTiles.Count == 2)
        {
            iconMj02.gameObject.SetActive(true);

            iconMj01.ImageName = "Rule" + data.huTiles[0];
            iconMj02.ImageName = "Rule" + data.huTiles[1];
        }
    }

    public void RefreshResultData(HaiDiLaoYueResultData data)
    {
        // The counters are refreshed before the tile is revealed.
        RefreshBaseData(data.baseData);

        btn.gameObject.SetActive(false);
        hasMoPai = true;
        isTouching = false;

        if (data.resultIndex != -1)
        {
            CreateOneMj(data.resultTile, data.resultIndex, true, data.isSuccess);
        }
        else
        {
            Debug.LogError("currentIndex为-1");
        }

        if (data.isSuccess)
        {
            // The flag is set at once to block clicks and the timeout, while the reward display
            // and EndMoPai(true) wait 1.5 s.
            isEndMoPai = true;

            AddTimer(Timer.Register(1.5f, () =>
            {
                leftIconParent.gameObject.SetActive(false);
                rightIconParent.gameObject.SetActive(false);

                fanxingParent.gameObject.SetActive(true);
                jinbiParent.gameObject.SetActive(true);

                fanxingDes.Text = data.fanXingDes;
                fanxingBeishu.Text = $"{data.fanXingBeishu}";

                // Animates the coin counter over one second, writing each step through SetChipTx.
                MonoSingleton<IncreaseFxPlayManager>.Instance.NumIncrease(new IncreaseFxPlayManager.IncreaseData()
                {
                    time = 1,
                    deltaChip = data.baseData.coin,
                    finalChip = data.baseData.coin,
                    UpdateCoinTxt = SetChipTx,
                    useOrginalFormat = true,
                    instanceID = jinbiScore.GetInstanceID(),
                });

                fanxingFx = PlayFx("Avatar/Effects/Fx_UI_Haidilaoyue_fanxing", fanxingDes.transform);
                AddTimer(Timer.Register(3f, () => { DespawnFX(fanxingFx); fanxingFx = null; }));

                fanxingParent.GetComponent<Animation>().Play("Haidilaoyue_Shuzi_In");
                jinbiParent.GetComponent<Animation>().Play("Haidilaoyue_Shuzi_In");

                // EndMoPai does not check isEndMoPai, so it still runs here with the flag already
                // set.
                EndMoPai(true);
            }));
        }
        else
        {
            // On a non-success result the card counters stay visible and the reward widgets stay
            // hidden.
            leftIconParent.gameObject.SetActive(true);
            rightIconParent.gameObject.SetActive(true);
            fanxingParent.gameObject.SetActive(false);
            jinbiParent.gameObject.SetActive(false);
        }
    }

    public void SetChipTx(string chip)
    {
        builder.Clear();
        builder.Append("+").Append(chip);

        jinbiScore.Text = builder.ToString();
    }

    private void SetCountdownTime(float time)
    {
        countdown = time;

        // The text changes only when the whole-second value changes, so 9.7 and 9.2 both show "9".
        if (!countdonwTime.Text.Equals(((int) countdown).ToString()))
        {
            countdonwTime.Text = ((int)countdown).ToString();
        }
    }

    private void Update()
    {
        // While paused, the countdown is frozen, but the check below still runs.
        if (!isPauseCountdown)
        {
            countdown -= Time.deltaTime;

            SetCountdownTime(countdown);
        }

        // The countdown is clamped at zero, and the round ends as a failure once, the first time
        // this is reached.
        if (countdown <= 0)
        {
            countdown = 0;

            if (!isEndMoPai)
            {
                EndMoPai(false);
            }
        }
    }

    public override void BeforeDispose()
    {
        DespawnFX(inFx);
        DespawnFX(openFx);
        DespawnFX(shuziFx);
        DespawnFX(fanxingFx);

        for (int i = 0; i < idleFxs.Count; i++)
        {
            DespawnFX(idleFxs[i]);
        }

        idleFxs.Clear();

        // Every tile still placed is returned to MJResMgr before the lists are emptied.
        for (int i = 0; i < mjList.Count; i++)
        {
            if (mjList[i] != null)
            {
                MJResMgr.instance.DespawnMJ(mjList[i].transform);
            }
        }

        mjList.Clear();
        mjPrefabParents.Clear();

        UIHandManager.Instance.HandReset();
        base.BeforeDispose();
    }

    /// <summary>
    /// 初始化数据与各组件状态
    /// </summary>
    protected override void InitDataAndSetComponentState()
    {
    }

    protected override void InitPanel()
    {
        // Resets the round flags and hides the result widgets so the panel opens in its pre-reveal
        // state.
        btn.ImageName = "Commond_UI1_114";
        fanxingParent.gameObject.SetActive(false);
        jinbiParent.gameObject.SetActive(false);
        successTips.gameObject.SetActive(false);
        isEndMoPai = false;
        isPauseCountdown = false;
        isNotRotating = true;
        isTouching = false;
        hasMoPai = false;
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        AddMediator(new UIHaiDiLaoYueMediator(UIHaiDiLaoYueMediatorName, this));
    }
}
