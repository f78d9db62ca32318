/*
 * Keeps one seat's mahjong hand as a left-to-right list of pooled MJItem objects and controls how
 * those tiles are spawned, removed, laid out and animated. Tiles are taken from MJResMgr and given
 * back to it on removal. Slot i sits at GetStartPosX() + MJSize.x * i, and a freshly drawn tile
 * can sit a further MJOffset to the right. DeleteMJ, DeleteMJs and DeleteMJInOrdered record the
 * vacated index in mSelectIndex, and ArrangeInsertMJ then slides the last (drawn) tile into
 * mInsertIndex, so nothing moves unless such a deletion came first. Many steps report to
 * TransMgr.TransCompleted with a step name, some only after a Timer or tween; those timers and
 * sequences are kept so Reset can cancel them.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class OwnHandHandlerBase : MonoBehaviour
{
    /// <summary>
    /// Hand order matters: index i is drawn at slot i, and the last element is treated as the drawn
    /// tile by the insert and offset logic.
    /// </summary>
    public List<MJItem> mjItemList = new List<MJItem>();
    /// <summary>
    /// Scratch list refilled by ArrangeInsertMJ with the neighbours that must shift one slot to
    /// make room.
    /// </summary>
    protected List<MJItem> moveList = new List<MJItem>();
    public int SeatId { get; set; }

    protected MJItem mSelected = null;
    /// <summary>
    /// Tiles picked for the three-tile exchange; DrawMJs clears their isSelect flags before
    /// dropping the dictionary.
    /// </summary>
    protected Dictionary<MJItem, int> mSelectedHSZ = null;

    protected int mSelectIndex = -1; // 选中的牌的所处的位置索引
    protected int mInsertIndex = -1; // 选中的牌要插入的位置索引

    protected bool isWin = false;
    protected bool isTing = false;
    protected bool isMingPai = false;
    protected bool isHideOwnMj = false;

    protected static float mSelectedOffsetY = 0.025f;
    /// <summary>
    /// Evaluates to 0.025 + 0.01 = 0.035; spawned tiles get this much extra collider height, and
    /// for the local hand the collider center is moved down by half of it.
    /// </summary>
    protected static float mBoxY = mSelectedOffsetY + 0.01f;
    /// <summary>
    /// Resting Y for a tile at the end of the insert animation; Reset sets it back to 0.
    /// </summary>
    protected float mOwnMjY = 0;
    /// <summary>
    /// Y used when the hand is turned to face 180 degrees on reconnect in TingMingPaiMJ.
    /// </summary>
    protected float HideOwnWjY = -0.01f;


    /// <summary>
    /// Effects parented to tiles; Reset despawns any still listed, and PlayFaPaiFX removes its own
    /// entry when its timer fires.
    /// </summary>
    public List<GameObject> fxList = new List<GameObject>();
    /// <summary>
    /// Every Timer registered here is cancelled by Reset, so delayed callbacks never run against a
    /// hand that was already cleared.
    /// </summary>
    protected List<Timer> timers = new List<Timer>();

    public bool isDelHSZ = false;
    public bool isCanClickMJ = false;
    public int mHSZCount = 3;
    /// <summary>
    /// Insert-animation sequences still running; each one removes itself on completion and Reset
    /// kills the rest.
    /// </summary>
    private List<Sequence> mArrangeInsertList = new List<Sequence>();

    /// <summary>
    /// Extra horizontal gap that sets a newly drawn tile apart from the sorted hand; tiles carrying
    /// it are flagged with isMPOffset.
    /// </summary>
    protected virtual float MJOffset
    {
        get
        {
            return GameConstDef.MPOffset;
        }
    }

    /// <summary>
    /// Returns the handler to an empty hand: stops sequences and timers first so no pending
    /// callback touches the tiles, then despawns tiles and effects and clears all flags.
    /// </summary>
    public virtual void Reset()
    {
        mSelected = null;
        mSelectedHSZ = null;
        mSelectIndex = -1;
        mInsertIndex = -1;
        isWin = false;
        isHideOwnMj = false;
        isTing = false;
        isMingPai = false;
        foreach (var a in mArrangeInsertList)
        {
            // Kill(false) does not complete the sequence, so its OnComplete, which would report
            // ArrangeInsertMJ, does not run.
            a.Kill(false);
        }
        mArrangeInsertList.Clear();
        foreach (var t in timers)
        {
            t?.Cancel(false);
        }
        timers.Clear();
        for (int i = 0; i < mjItemList.Count; i++)
        {
            Singleton<MJResMgr>.instance.DespawnMJ(mjItemList[i].transform);
        }
        for (int i = 0; i < fxList.Count; i++)
        {
            Singleton<FXManager>.instance.DespawnFX(fxList[i].transform);
        }
        fxList.Clear();
        mjItemList.Clear();
        ResetOwnCamera();
        mOwnMjY = 0;
        isDelHSZ = false;
        isHideOwnMj = false;
    }
    /// <summary>
    /// False in this base class; derived handlers return true for the local player, which switches
    /// on collider tweaks, selection and the face-up animations.
    /// </summary>
    public virtual bool IsSelf
    {
        get
        {
            return false;
        }
    }

    public virtual float MJScale
    {
        get
        {
            return GameConstDef.MJScale;
        }
    }

    public virtual Vector3 MJSize
    {
        get
        {
            return GameConstDef.MjSize;
        }
    }

    /// <summary>
    /// 游戏结束时重置所有麻将激活的状态，如选中、张开等状态
    /// </summary>
    public void GameOverResetMJ()
    {
        // Only rotation is zeroed; positions, such as a raised selected tile, are left as they
        // are.
        for (int i = 0; i < mjItemList.Count; i++)
        {            
            mjItemList[i].gameObject.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void SetMingPaiFlag(bool flag)
    {
        isMingPai = flag;
    }

    public virtual void HuHideOwnCard(HandMJData handMJData = null)
    {
    }

    protected virtual void HideOwnCard(HandMJData handMJData = null)
    {

    }

    // StartX
    protected float startPosiX = 0f;
    protected virtual float GetStartPosX()
    {
        return startPosiX;
    }

    /// <summary>
    /// Applies mat to tiles whose color (mjV / 10, e.g. 23 gives 2) equals color, or to every tile
    /// when color is -1, skipping keys of filter.
    /// </summary>
    public void ChangeMjItemMat(Material mat, int color = -1, Dictionary<MJItem, int> filter = null)
    {
        for (var i = mjItemList.Count - 1; i >= 0; i--)
        {
            var item = mjItemList[i];
            if (Mathf.FloorToInt(item.mjV / 10) == color || color == -1)
            {
                if (filter == null || !filter.ContainsKey(item))
                {
                    GameObject mjOwn = item.gameObject;
                    Singleton<MJResMgr>.instance.SetMat(mjOwn, mat);
                }
            }
            // Every tile becomes clickable again, including tiles whose material was left
            // unchanged by the color or filter test.
            item.isNotClick = false;
        }
    }
    /// <summary>
    /// Has effect only for the local hand: lowers the selected tile back to Y 0 and broadcasts a
    /// focus refresh with mjV -1 and focus false so listeners drop any highlight.
    /// </summary>
    protected void ClearSelected(bool bNotify = true)
    {
        if (mSelected != null && IsSelf)
        {
            mSelected.transform.localPosition = new Vector3(mSelected.transform.localPosition.x, 0, mSelected.transform.localPosition.z);
            mSelected.isSelect = false;
            mSelected = null;
            ReFreshMJState mJState = new ReFreshMJState();
            mJState.mjV = -1;
            mJState.focus = false;
            ApplicationFacade.Instance.SendNotification("ReFreshFocusState", mJState);
        }
    }

    /// <summary>
    /// Marks the hand as won, then reports SetWinStatus after 0.9 s when the local player has won
    /// and the table allows a delayed win animation, otherwise after 0 s.
    /// </summary>
    public void SetWinStatus()
    {
        GameTableProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        isWin = true;
        float delay = 0;
        if (proxy.GetSelfPlayerState == PlayerState.Win)
        {
            if (proxy.GetGameTableData.CanDelayWinAnimate)
            {
                delay = 0.9f;
            }
        }
        timers.Add(Timer.Register(delay, () =>
        {
            // The delay flag is cleared in the callback, so the 0.9 s wait is taken once per time
            // the flag is set.
            proxy.GetGameTableData.CanDelayWinAnimate = false;
            Singleton<TransMgr>.instance.TransCompleted("SetWinStatus");
        }));
    }

    /// <summary>
    /// Sets the flag and reports completion at once; no tiles change here.
    /// </summary>
    public void SetTingStatus()
    {
        isTing = true;
        Singleton<TransMgr>.instance.TransCompleted("SetTingStatus");
    }

    /// <summary>
    /// Adds the tiles received in the three-tile exchange, sorts the hand, and lets the new tiles
    /// settle from a raised height down to Y 0.
    /// </summary>
    public virtual void DrawMJs(HSZData hszData)
    {
        if (mSelectedHSZ != null)
        {
            foreach (var item in mSelectedHSZ)
            {
                item.Key.isSelect = false;
            }
        }
        mSelectedHSZ = null;
        for (var i = 0; i < hszData.mjList.Count; i++)
        {
            // The size passed swaps the old size's Y and Z and adds mBoxY to the height; the same
            // size argument is used by each spawning method below.
            GameObject mjOwn = Singleton<MJResMgr>.instance.GetMJRes(hszData.mjList[i], IsSelf, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z + mBoxY, GameConstDef.MjOldSize.y), SeatId);
            MJItem item = mjOwn.GetComponent<MJItem>();
            if (IsSelf)
            {
                // Moving the center down by half the added height keeps the collider's top where
                // it was and extends it only downward.
                item.boxCollider.center = new Vector3(0, -mBoxY / 2, 0);
                item.SetShadowMode(MJItem.MJItemShadow.None);
            }
            else
            {
                item.SetShadowMode(MJItem.MJItemShadow.Stand);
            }
            mjOwn.transform.SetParent(transform.Find("Special/MjParent").transform);
            mjOwn.transform.localScale = Vector3.one * MJScale;
            mjOwn.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            if (IsSelf)
            {
                // New tiles start past the hand at slot 10 + i and 0.02 up; AdpMJPos below
                // rewrites X but keeps this Y.
                mjOwn.transform.localPosition = new Vector3(GetStartPosX() + MJSize.x * (10 + i), 0.02f, -MJSize.x);
            }
            else
            {
                mjOwn.transform.localPosition = new Vector3(GetStartPosX() + MJSize.x * (10 + i), 0f, -MJSize.x);
            }
            SetMJLayer(mjOwn);
            mjItemList.Add(item);
        }
        // Sorts the whole hand; isRecommendSort decides whether the last tile keeps the drawn-tile
        // gap.
        AdpMJPos(true, hszData.isRecommendSort);
        if (!IsSelf)
        {
            // For other seats, a random set of tiles, as many as were received, is lifted 0.02 so
            // the exchanged tiles cannot be read from their positions; Next(0, Count - 1) picks
            // only among indices below the last one.
            System.Random random = new System.Random();
            List<int> randomList = new List<int>();
            while (randomList.Count < hszData.mjList.Count)
            {
                int temp = random.Next(0, mjItemList.Count - 1);
                if (!randomList.Contains(temp))
                {
                    randomList.Add(temp);
                }
            }

            for (int j = 0; j < randomList.Count; j++)
            {
                mjItemList[randomList[j]].transform.localPosition += new Vector3(0f, 0.02f, 0f);
            }
        }
        // On recovery, tiles snap to Y 0 at once; otherwise after 0.3 s every tile tweens to Y 0
        // over 0.5 s.
        if (hszData.isRecoverHSZ)
        {
            for (int i = 0; i < mjItemList.Count; i++)
            {
                GameObject mjOwn = mjItemList[i].gameObject;
                Vector3 p = mjOwn.transform.localPosition;
                p.y = 0;
                mjOwn.transform.localPosition = p;
            }
        }
        else
        {
            timers.Add(Timer.Register(0.3f, () =>
            {
                for (int i = 0; i < mjItemList.Count; i++)
                {
                    GameObject mjOwn = mjItemList[i].gameObject;
                    mjOwn.transform.DOLocalMoveY(0, 0.5f);
                }
            }));
        }


    }

    /// <summary>
    /// Spawns one drawn tile, appends it as the last element, picks its final rotation, and lets
    /// DrawMJSetMJPosi place it and report DrawMJ.
    /// </summary>
    public void DrawMJ(HandMJData handMJData)
    {
        GameObject mjOwn = Singleton<MJResMgr>.instance.GetMJRes(handMJData.mjV, IsSelf, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z + mBoxY, GameConstDef.MjOldSize.y), SeatId);
        mjOwn.transform.SetParent(transform.Find("Special/MjParent").transform);
        mjOwn.transform.localScale = Vector3.one * MJScale;

        SetMJLayer(mjOwn);
        MJItem item = mjOwn.GetComponent<MJItem>();
        DrawMJSetMaterial(item);
        if (SvrFieldUtility.IsLaiziOrBaoPai(item.mjV))
        {
            item.ShowLaiziTag(9, 1.0f);
        }
        mjItemList.Add(item);

        Vector3 targetRotation = Vector3.zero;
        // Face-up hands show tiles turned 180 degrees; a hidden draw overrides this with a
        // face-down -90 X rotation and disables drag and click.
        if (isMingPai)
        {
            targetRotation = new Vector3(0, 180f, 0);
        }
        if (handMJData.hide)
        {
            targetRotation = new Vector3(-90, 0, 0);
            item.isCanNotDrag = true;
            item.isNotClick = true;
        }

        DrawMJSetMJPosi(handMJData.HasHand, handMJData.isAnim, targetRotation, item);
    }
    /// <summary>
    /// Empty hook called after the drawn tile is spawned, before it is placed.
    /// </summary>
    protected virtual void DrawMJSetMaterial(MJItem item)
    {
    }
    /// <summary>
    /// Animated draws start tilted 0.1 above the last slot plus MJOffset, then rotate over 0.25 s
    /// and drop with OutBack over 0.35 s; selection refresh and the DrawMJ report wait for the drop
    /// to finish.
    /// </summary>
    protected virtual void DrawMJSetMJPosi(bool hasHand, bool isAnim, Vector3 targetRotation, MJItem mjOwn)
    {
        if (isAnim)
        {
            mjOwn.transform.localRotation = Quaternion.Euler(new Vector3(0, 30f, 45f));
            mjOwn.transform.localPosition = new Vector3(GetStartPosX() + MJSize.x * (mjItemList.Count - 1) + MJOffset, 0.1f, 0f);
            mjOwn.isMPOffset = true;
            mjOwn.transform.DOLocalRotate(targetRotation, 0.25f);
            mjOwn.transform.DOLocalMoveY(0f, 0.35f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                ApplicationFacade.Instance.SendNotification("RefreshMJSelect");
                ClearSelected(false);
                TransMgr.Instance.TransCompleted("DrawMJ");
            });
        }
        else
        {
            // Without animation only rotation, Y and Z are set; the tile keeps whatever X it
            // already has.
            mjOwn.transform.localEulerAngles = targetRotation;
            mjOwn.transform.localPosition = new Vector3(mjOwn.transform.localPosition.x, 0f, 0f);
            ApplicationFacade.Instance.SendNotification("RefreshMJSelect");
            TransMgr.Instance.TransCompleted("DrawMJ");
        }
    }
    /// <summary>
    /// 墙拿麻将，显示麻将牌
    /// </summary>
    /// <param name="mjQiData"></param>
    public void QiMJ(MJQiData mjQiData)
    {
        var mjDataLen = mjQiData.mjData.Length;
        GameObject mjOwn;
        List<Vector3> targetPosiList = new List<Vector3>();
        for (int i = 0; i < mjDataLen; i++)
        {
            mjOwn = Singleton<MJResMgr>.instance.GetMJRes(mjQiData.mjData[i], IsSelf, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z + mBoxY, GameConstDef.MjOldSize.y), SeatId);
            mjOwn.transform.SetParent(transform.Find("Special/MjParent").transform);
            mjOwn.transform.localScale = Vector3.one * MJScale;
            mjOwn.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));

            Vector3 targetPosi = new Vector3(GetStartPosX() + MJSize.x * mjItemList.Count, 0, 0);
            // For other seats the tile is shifted by half the difference and half the sum of its
            // depth and height, so RotateAroundBottom turns it upright into the slot.
            Vector3 posOffect = new Vector3(0, (MJSize.z - MJSize.y) * 0.5f, (MJSize.z + MJSize.y) * 0.5f);

            mjOwn.transform.localPosition = targetPosi;
            targetPosiList.Add(new Vector3(mjOwn.transform.position.x, mjOwn.transform.position.y, mjOwn.transform.position.z));

            MJItem item = mjOwn.GetComponent<MJItem>();
            if (IsSelf)
            {
                item.boxCollider.center = new Vector3(0, -mBoxY / 2, 0);
                item.SetShadowMode(MJItem.MJItemShadow.None);
                float rolateTime = mjQiData.rolateTime;
                if (!mjQiData.hide)
                {
                    // The local player's tiles rotate face up over the time given in the data;
                    // hidden tiles stay flat and cannot be dragged or clicked.
                    mjOwn.transform.DOLocalRotate(Vector3.zero, rolateTime, RotateMode.Fast);
                }
                else
                {
                    item.isCanNotDrag = true;
                    item.isNotClick = true;
                }
            }
            else
            {
                item.SetShadowMode(MJItem.MJItemShadow.Stand);
                mjOwn.transform.localPosition = targetPosi - posOffect;
                if (!mjQiData.hide)
                {
                    item.RotateAroundBottom(90f, 0.5f);
                }
            }
            SetMJLayer(mjOwn);
            mjItemList.Add(item);
            if (IsSelf)
            {
                // Each tile dealt into the local hand flashes a light effect.
                PlayFaPaiFX(item);
            }
        }
    }

    /// <summary>
    /// Parents a light effect to the tile, puts it and all its children on layer 9 with order 804,
    /// and despawns it after 0.4 s.
    /// </summary>
    private void PlayFaPaiFX(MJItem mj)
    {
        GameObject fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_MjLight", mj.transform);
        fx.transform.localPosition = Vector3.zero;
        fx.layer = 9;
        Transform[] childList = fx.GetComponentsInChildren<Transform>();
        foreach (var c in childList)
        {
            c.gameObject.layer = 9;
        }
        Singleton<UIManager>.instance.SetFxOrder(fx, 804);
        fxList.Add(fx);
        timers.Add(Timer.Register(0.4f, () =>
        {
            Singleton<FXManager>.instance.DespawnFX(fx.transform);
            // Removing the entry keeps Reset from despawning the same effect a second time.
            fxList.Remove(fx);
        }));
    }

    /// <summary>
    /// Adds the replacement tiles drawn for flowers, one DeleteMJCount notification per tile;
    /// unlike DrawMJ it reports no transaction completion.
    /// </summary>
    public void BuFlowersMJ(BuFlowerMjData mjData)
    {
        int mjDataLen = mjData.mjList.Count;
        for (int i = 0; i < mjDataLen; i++)
        {
            GameObject mjOwn = Singleton<MJResMgr>.instance.GetMJRes(mjData.mjList[i], IsSelf, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z + mBoxY, GameConstDef.MjOldSize.y), SeatId);
            mjOwn.transform.SetParent(transform.Find("Special/MjParent").transform);
            mjOwn.transform.localScale = Vector3.one * MJScale;
            MJItem item = mjOwn.GetComponent<MJItem>();
            if (IsSelf)
            {
                item.boxCollider.center = new Vector3(0, -mBoxY / 2, 0);
                item.SetShadowMode(MJItem.MJItemShadow.None);
            }
            else
            {
                item.SetShadowMode(MJItem.MJItemShadow.Stand);
            }
            // While the local player is in ting, new tiles are grayed at once to match the rest of
            // the hand.
            if (IsSelf && isTing)
            {
                Singleton<MJResMgr>.instance.SetToGrayMat(mjOwn);
                item.isGray = true;
            }
            SetMJLayer(mjOwn);
            mjItemList.Add(item);
            
            ApplicationFacade.Instance.SendNotification("DeleteMJCount", 1);
            Vector3 targetRotation = Vector3.zero;
            if (isMingPai)
            {
                targetRotation = new Vector3(0, 180f, 0);
            }
            if (mjData.isAnim)
            {
                mjOwn.transform.localRotation = Quaternion.Euler(new Vector3(0, 30f, 45f));
                // The drawn-tile gap is applied only when the data asks for it, and isMPOffset
                // records that for later layout.
                mjOwn.transform.localPosition = new Vector3(GetStartPosX() + MJSize.x * (mjItemList.Count - 1) + (mjData.isOffect ? MJOffset : 0), 0.1f, 0f);
                item.isMPOffset = mjData.isOffect;
                mjOwn.transform.DOLocalRotate(targetRotation, 0.25f);
                mjOwn.transform.DOLocalMoveY(0, 0.35f).SetEase(Ease.OutBack);
            }
            else
            {
                mjOwn.transform.localEulerAngles = targetRotation;
                mjOwn.transform.localPosition = new Vector3(mjOwn.transform.localPosition.x, 0f, 0f);
                ApplicationFacade.Instance.SendNotification("RefreshMJSelect");
            }
        }
    }

    /// <summary>
    /// Rebuilds the hand from scratch: despawns all current tiles, then spawns the listed values at
    /// consecutive slots, face-down at -90 X when the data is hidden, and reports
    /// ReconSpawnMJInHand.
    /// </summary>
    public void Spawn(MJInHandData mJInHandData)
    {
        for (int i = 0; i < mjItemList.Count; i++)
        {
            Singleton<MJResMgr>.instance.DespawnMJ(mjItemList[i].transform);
        }
        mjItemList.Clear();
        for (int i = 0; i < mJInHandData.mjData.Count; i++)
        {
            GameObject mjOwn = Singleton<MJResMgr>.instance.GetMJRes(mJInHandData.mjData[i], IsSelf, new Vector3(GameConstDef.MjOldSize.x, GameConstDef.MjOldSize.z + mBoxY, GameConstDef.MjOldSize.y), SeatId);
            mjOwn.transform.SetParent(transform.Find("Special/MjParent").transform);
            mjOwn.transform.localScale = Vector3.one * MJScale;
            mjOwn.transform.localEulerAngles = Vector3.zero;
            Vector3 targetPosi = new Vector3(GetStartPosX() + MJSize.x * mjItemList.Count, 0, 0);
            mjOwn.transform.localPosition = targetPosi;

            MJItem item = mjOwn.GetComponent<MJItem>();
            if (IsSelf)
            {
                item.boxCollider.center = new Vector3(0, -mBoxY / 2, 0);
                if (mJInHandData.hide)
                {
                    item.isCanNotDrag = true;
                    item.isNotClick = true;
                }
            }
            else
            {
                item.SetShadowMode(MJItem.MJItemShadow.Stand);
            }
            if (mJInHandData.hide)
            {
                mjOwn.transform.localEulerAngles = new Vector3(-90, 0, 0);
            }
            if (SvrFieldUtility.IsLaiziOrBaoPai(item.mjV))
            {
                item.ShowLaiziTag(9, 1.0f);
            }
            SetMJLayer(mjOwn);
            mjItemList.Add(item);
        }
        Singleton<TransMgr>.instance.TransCompleted("ReconSpawnMJInHand");
    }
    /// <summary>
    /// 亮牌
    /// </summary>
    /// <param name="pushCardData"></param>
    public void PushCard(PushCardData pushCardData)
    {
        Material mat = Singleton<MJResMgr>.instance.GetMJMat();
        if (!pushCardData.isReconnect)
        {
            if (mjItemList.Count > 0)
            {
                HandGesData handGesData = new HandGesData();
                handGesData.ActionType = HandActionType.EndTuiPai;
                handGesData.localSeat = pushCardData.localSeatId;
                float tmpRightPosX = mjItemList[mjItemList.Count - 1].gameObject.transform.localPosition.x;
                float tmpLeftPosX = mjItemList[0].gameObject.transform.localPosition.x;
                // Short hands get a fixed gesture width centered on the hand; e.g. ends at 0 and
                // 0.1 give center 0.05 and gesture ends -0.0535 and 0.1535.
                if (mjItemList.Count < 6)
                {
                    float centerPosX = (tmpRightPosX + tmpLeftPosX) / 2f;
                    float handsGesItemWidth = 0.207f;
                    tmpRightPosX = centerPosX + handsGesItemWidth / 2;
                    tmpLeftPosX = centerPosX - handsGesItemWidth / 2;
                }
                handGesData.PosRight = new Vector3(tmpRightPosX, 0, 0);
                handGesData.PosLeft = new Vector3(tmpLeftPosX, 0, 0);
                PlayHandAction(handGesData);

                // Tiles start moving 0.2 s after the gesture; each slides to Z -0.0375 over 0.23
                // s, then rotates to 90 X over 0.57 s and plays the push sound when it finishes.
                timers.Add(Timer.Register(0.2f, () =>
                {
                    for (int i = mjItemList.Count - 1; i >= 0; i--)
                    {
                        GameObject mjOwn = mjItemList[i].gameObject;
                        Singleton<MJResMgr>.instance.SetMat(mjOwn, mat);

                        mjOwn.transform.DOLocalMoveZ(-0.03750f, 0.23f).OnComplete(() =>
                        {
                            mjOwn.transform.DOLocalRotate(new Vector3(90, 0, 0), 0.57f).OnComplete(() =>
                            {
                                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.Tuidao, SoundType.Fx, false);
                            });
                        });
                    }

                }));
            }
        }
        else
        {
            // Reconnect path adds the same Z shift and 90 degrees of X to the current values
            // instead of tweening to them.
            for (int i = mjItemList.Count - 1; i >= 0; i--)
            {
                GameObject mjOwn = mjItemList[i].gameObject;
                mjOwn.transform.localPosition += new Vector3(0f, 0, -0.03750f);
                mjOwn.transform.localEulerAngles += new Vector3(90, 0f, 0f);
                Singleton<MJResMgr>.instance.SetMat(mjOwn, mat);
            }
        }
        ClearSelected();
    }

    /// <summary>
    /// Removes one tile for a play. In a face-up hand the tile is found by value; otherwise mjValue
    /// is not consulted and only a position is chosen, then recorded in mSelectIndex for
    /// ArrangeInsertMJ.
    /// </summary>
    public virtual void DeleteMJ(int mjValue, bool isFirst = false)
    {
        if (isMingPai)
        {
            DeleteMJInOrdered(mjValue, isFirst);
            return;
        }
        if (mjItemList.Count == 0)
        {
            return;
        }

        // A hand of one tile is logged and left unchanged.
        if (mjItemList.Count == 1)
        {
            Debug.LogError("删除错误:手牌只有一张");
            return;
        }
        System.Random r = new System.Random();

        // The last tile is taken in ting, on a win, or when isFirst is set. Otherwise an index
        // below the last is drawn, and r.Next(0, 100) > 50 (51 to 99) switches to the last tile;
        // e.g. with 14 tiles, index 0 to 12 or, about half the time, 13.
        int position = mjItemList.Count - 1;
        if (isTing)
        {
            position = mjItemList.Count - 1;
        }
        else if (!isWin && !isFirst)
        {
            position = r.Next(0, mjItemList.Count - 1);
            if (r.Next(0, 100) > 50)
            {
                position = mjItemList.Count - 1;
            }
        }
        mSelectIndex = position;
        MJItem mjItem = mjItemList[position];
        mjItemList.Remove(mjItem);
        Singleton<MJResMgr>.instance.DespawnMJ(mjItem.transform);

        // Random target among indices below the new last one; ArrangeInsertMJ uses it as is for
        // other seats and recomputes it for the local or face-up hand.
        mInsertIndex = r.Next(0, mjItemList.Count - 1);
    }

    /// <summary>
    /// Removes tiles for a claim such as chi or peng. Face-up hands delete by value; otherwise
    /// positions are chosen at random below the last index, and mSelectIndex ends at the last index
    /// removed.
    /// </summary>
    public virtual void DeleteMJs(List<int> mjValueList, bool isHSZ = false, bool isContainFirst = false)
    {
        if (mjValueList.Count > mjItemList.Count)
        {
            Debug.LogError("DeleteMJs Error!!  Del Count > MJList Count:" + mjValueList.Count + "," + mjItemList.Count);
        }
        if (isMingPai)
        {
            DeleteMJListInOrdered(mjValueList);
            return;
        }
        System.Random r = new System.Random();
        int delCount = mjValueList.Count;

        if (isContainFirst) // 自己摸了第一手牌吃牌，此时他已经不存在手牌中，需要删除一张摸的牌
        {
            // The drawn tile counts as one of the claimed values, so it is removed from the end
            // and one fewer random removal follows.
            delCount = mjValueList.Count - 1;
            if (mjItemList.Count > 0)
            {
                mSelectIndex = mjItemList.Count - 1;
                MJItem mjItemHead = mjItemList[mjItemList.Count - 1];
                mjItemList.Remove(mjItemHead);
                Singleton<MJResMgr>.instance.DespawnMJ(mjItemHead.transform);
            }
        }
        for (int i = 0; i < delCount; i++)
        {
            if (mjItemList.Count > 0)
            {
                int random = r.Next(0, mjItemList.Count - 1);
                mSelectIndex = random;
                MJItem self1 = mjItemList[random];
                mjItemList.Remove(self1);
                Singleton<MJResMgr>.instance.DespawnMJ(self1.transform);
            }
        }
    }


    /// <summary>
    /// 删除花牌
    /// </summary>
    /// <param name="mjValueList"></param>
    public virtual void DeleteHuaMJs(List<int> mjValueList)
    {
        if (isMingPai)
        {
            DeleteMJListInOrdered(mjValueList);
            return;
        }
        for (int i = 0; i < mjValueList.Count; i++)
        {
            int random = mjItemList.Count - 1;
            MJItem self1 = mjItemList[random];
            mjItemList.Remove(self1);
            Singleton<MJResMgr>.instance.DespawnMJ(self1.transform);
        }
    }

    /// <summary>
    /// 排序状态下 从后端服务器传回的牌可能与当前手牌中的值不完全一致，如173  传回的可能是171 ，此时需要按传回值对比手牌
    /// </summary>
    /// <param name="mjValueList"></param>
    protected void DeleteMJListInOrdered(List<int> mjValueList)
    {
        // Each value claims the first hand index not yet claimed, so duplicates map to different
        // tiles; e.g. values [5, 5] on hand [5, 5, 7] take indices 0 and 1. Values with no match
        // are skipped.
        HashSet<int> deletIndex = new HashSet<int>();
        List<MJItem> deletMJList = new List<MJItem>();
        for (int i = 0; i < mjValueList.Count; i++)
        {
            for (int j = 0; j < mjItemList.Count; j++)
            {
                if (mjItemList[j].mjV == mjValueList[i] && !deletIndex.Contains(j))
                {
                    deletIndex.Add(j);
                    deletMJList.Add(mjItemList[j]);
                    break;
                }
            }
        }
        // Removal happens only after all matching, so the indices compared above stay valid while
        // matching.
        for (int j = 0; j < deletMJList.Count; j++)
        {
            MJItem item = deletMJList[j];
            mjItemList.Remove(item);
            Singleton<MJResMgr>.instance.DespawnMJ(item.transform);
        }
    }

    /// <summary>
    /// Removes one tile by value from a face-up hand and records its former index in mSelectIndex;
    /// if no tile has the value, nothing changes.
    /// </summary>
    protected void DeleteMJInOrdered(int mjValue, bool isContainFist = false)
    {
        GameTableProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        MJItem findItem = null;

        // 1. 选了出牌，摸的牌相同，total全返回不出
        if (mSelected != null && mSelected.mjV == mjValue && proxy.GetSelfPlayerState != PlayerState.Win)
        {
            // Removing the selected tile directly also clears mSelected, so no stale selection
            // points at a despawned tile.
            mSelectIndex = mjItemList.IndexOf(mSelected);
            mjItemList.Remove(mSelected);
            Singleton<MJResMgr>.instance.DespawnMJ(mSelected.transform);
            mSelected = null;
            return;
        }

        // 2. 查找对应的牌，优先删除最后一张
        if (mjItemList[mjItemList.Count - 1].mjV == mjValue)
        {
            findItem = mjItemList[mjItemList.Count - 1];
        }
        else
        {
            for (int i = 0; i < mjItemList.Count; i++)
            {
                if (mjItemList[i].mjV == mjValue)
                {
                    findItem = mjItemList[i];
                    break;
                }
            }
        }
        if (findItem != null)
        {
            mSelectIndex = mjItemList.IndexOf(findItem);
            mjItemList.Remove(findItem);
            Singleton<MJResMgr>.instance.DespawnMJ(findItem.transform);
        }
    }

    /// <summary>
    /// Optionally sorts by Compare, then recomputes every tile's X from its index.
    /// </summary>
    public void AdpMJPos(bool bSort = false, bool isContainDrawMJ = false)
    {
        if (bSort)
        {
            mjItemList.Sort(new System.Comparison<MJItem>(Compare));
        }
        RefreshMJPos(isContainDrawMJ);
    }
    /// <summary>
    /// Sets X to start + MJSize.x * i and Z to 0 while keeping Y; when isContainDrawMJ is set the
    /// last tile gets the extra MJOffset and is flagged isMPOffset.
    /// </summary>
    protected void RefreshMJPos(bool isContainDrawMJ = false)
    {
        for (int i = 0; i < mjItemList.Count; i++)
        {
            MJItem item = mjItemList[i];
            GameObject mjOwn = item.gameObject;

            DOTween.Kill(mjOwn, false);
            if (isContainDrawMJ && i == mjItemList.Count - 1)
            {
                mjOwn.transform.localPosition = new Vector3(GetStartPosX() + MJSize.x * i + MJOffset, mjOwn.transform.localPosition.y, 0f);
                item.isMPOffset = true;
            }
            else
            {
                mjOwn.transform.localPosition = new Vector3(GetStartPosX() + MJSize.x * i, mjOwn.transform.localPosition.y, 0f);
            }
        }
    }
    /// <summary>
    /// Virtual so a derived handler can change the sort order used by sorting and by the insert
    /// search.
    /// </summary>
    public virtual int Compare(MJItem mj1, MJItem mj2)
    {
        return SvrFieldUtility.Compare(mj1.mjV, mj2.mjV);
    }

    /// <summary>
    /// Sorts and lays out the hand immediately, clears both indices so no pending insert runs, and
    /// reports ArrangeMJ after 0.3 s.
    /// </summary>
    public void ArrangeMJ(bool isContainDrawMJ = false)
    {
        AdpMJPos(true, isContainDrawMJ);

        mSelectIndex = -1;
        mInsertIndex = -1;
        timers.Add(Timer.Register(0.3f, () =>
        {
            TransMgr.Instance.TransCompleted("ArrangeMJ");
        }));
    }

    /// <summary>
    /// Moves the last tile to index, shifting the rest right; e.g. [a, b, c, d] with index 1
    /// becomes [a, d, b, c]. An index past the end is logged and ignored.
    /// </summary>
    public void ResortList(int index)
    {
        if (index > mjItemList.Count - 1)
        {
            Debug.LogError(index);
            Debug.LogError(mjItemList.Count - 1);
            return;
        }
        MJItem last = mjItemList[mjItemList.Count - 1];
        mjItemList.RemoveAt(mjItemList.Count - 1);
        mjItemList.Insert(index, last);
    }

    /// <summary>
    /// Chooses mInsertIndex for the drawn (last) tile in a sorted hand, assuming the other tiles
    /// are already in Compare order.
    /// </summary>
    protected void BeforeArrangeInsertMJ()
    {
        // 摸的牌需要插入到合适的位置
        // [1,1,3,4,5](2)
        // insertIndex 表示最终需要放到的索引
        int totalCount = mjItemList.Count;
        if (totalCount == 0)
        {
            return;
        }
        MJItem mjItem = mjItemList[totalCount - 1];
        mInsertIndex = -1;
        if (totalCount >= 2) // 第二张是一样牌
        {
            // A drawn tile equal to its left neighbour already sits in order, so it stays at the
            // end.
            if (mjItemList[totalCount - 1].mjV == mjItemList[totalCount - 2].mjV)
            {
                mInsertIndex = -1;
            }
            else
            {
                // First tile the drawn tile does not exceed gives the target; with [1, 1, 3, 4, 5]
                // and a drawn 2 that is index 2. If none is found, or the hand has one tile, the
                // target is the last index.
                for (int i = 0; i < mjItemList.Count - 1; i++) // 与其他牌
                {
                    if (Compare(mjItem, mjItemList[i]) <= 0)
                    {
                        mInsertIndex = i;
                        break;
                    }
                }
            }
        }

        if (mInsertIndex == -1)
        {
            mInsertIndex = mjItemList.Count - 1;
        }
    }


    /// <summary>
    /// Animates the drawn tile into the gap left by the last deletion. Win, no recorded deletion,
    /// or a deletion of the last slot end at once with ArrangeInsertMJ reported.
    /// </summary>
    public virtual void ArrangeInsertMJ(bool isContainDrawMJ = false)
    {
        if (IsSelf || isMingPai)
        {
            BeforeArrangeInsertMJ();
        }
        if (isWin) // 不整理绿色胡的牌
        {
            mInsertIndex = -1;
            TransMgr.Instance.TransCompleted("ArrangeInsertMJ");
            return;
        }

        if (mSelectIndex == -1) // 没有摸牌不用插入
        {
            mInsertIndex = -1;
            TransMgr.Instance.TransCompleted("ArrangeInsertMJ");
            return;
        }
        if (IsSelf)
        {
            ClearSelected();
        }

        // mSelectIndex equal to Count means the removed tile was the rightmost one, so the tiles
        // left are already contiguous.
        if (mSelectIndex != -1 && mSelectIndex == mjItemList.Count)
        {
            mSelectIndex = -1;
            TransMgr.Instance.TransCompleted("ArrangeInsertMJ");
            return;
        }
        for (int i = 0; i < mjItemList.Count; i++)
        {
            DOTween.Kill(mjItemList[i].gameObject);
        }
        // The drawn tile is the last element; ResortList later moves it in the list to
        // mInsertIndex.
        MJItem mjItem = mjItemList[mjItemList.Count - 1];

        // 摸的牌插入到最后一张的位置
        if (mInsertIndex == mjItemList.Count - 1)
        {
            // Target is the end: tiles from the gap onward slide left one slot over 0.2 s, and the
            // last one also drops its MJOffset gap; e.g. 13 tiles with the gap at 5 move indices 5
            // to 12.
            float moveInterval = 0.2f;
            for (int i = mSelectIndex; i <= mInsertIndex; i++)
            {
                MJItem item = mjItemList[i];
                if (i == mInsertIndex)
                {
                    float offset = item.isMPOffset ? MJOffset : 0f;
                    item.isMPOffset = false;
                    item.transform.DOLocalMoveX(item.transform.localPosition.x - MJSize.x - offset, moveInterval).OnComplete(() =>
                    {
                        // Completion is reported only by the tween of the last tile.
                        TransMgr.Instance.TransCompleted("ArrangeInsertMJ");
                    });
                }
                else
                {
                    item.transform.DOLocalMoveX(item.transform.localPosition.x - MJSize.x, moveInterval);
                }
            }
            mSelectIndex = -1;
            return;
        }

        float targetPosiX;
        // After a deletion, tiles at or past mSelectIndex still sit one slot right of their index.
        // Inserting left of the gap (select 8, insert 3) puts the tile where index 3 is now;
        // inserting right (select 3, insert 8) puts it one width left of index 8, i.e. slot 8.
        if (mInsertIndex < mSelectIndex)
        {
            targetPosiX = mjItemList[mInsertIndex].transform.localPosition.x;
        }
        else
        {
            targetPosiX = mjItemList[mInsertIndex].transform.localPosition.x - MJSize.x;
            if (mInsertIndex == mjItemList.Count - 1) // 摸牌插入最后一张
            {
                targetPosiX = targetPosiX - MJSize.x;
            }
        }
        moveList.Clear();

        //=======================================================================
        //手牌单独移动的逻辑结构
        float moveUpInterval = 0.24f;
        float moveUpTurnInterval = 0.16f;
        float moveTurnInterval = 0.08f;
        float moveDownInterval = 0.24f;

        // Neighbours start shifting after the lift, sideways and turn legs (0.24 + 0.16 + 0.08 =
        // 0.48 s); this sum is taken before any extra delay.
        float moveToTargetInterval = moveUpInterval + moveUpTurnInterval + moveTurnInterval;
        float DelayTime = 0;
        // A jump of more than six tile widths adds 0.05 s to the sideways leg and passes that
        // delay to the hand gesture; MoveTime totals 0.72 s, or 0.77 s with the delay.
        if (Mathf.Abs(targetPosiX - mjItem.transform.localPosition.x) > MJSize.x * 6)
        {
            DelayTime = 0.05f;
            moveUpTurnInterval += DelayTime;
        }
        float MoveTime = moveUpInterval + moveUpTurnInterval + moveTurnInterval + moveDownInterval;
        //=======================================================================

        if (mInsertIndex < mSelectIndex)
        {
            // Inserting left of the gap: tiles from mInsertIndex up to the gap each shift one slot
            // right to close the gap.
            for (int i = mInsertIndex; i < mSelectIndex; i++)
            {
                moveList.Add(mjItemList[i]);
            }
            for (int i = 0; i < moveList.Count; i++)
            {
                moveList[i].transform.DOLocalMoveX(moveList[i].transform.localPosition.x + MJSize.x, moveDownInterval).SetDelay(moveToTargetInterval);
            }
        }
        else
        {
            // Inserting right of the gap: tiles from the gap up to mInsertIndex each shift one
            // slot left.
            for (int i = mSelectIndex; i < mInsertIndex; i++)
            {
                moveList.Add(mjItemList[i]);
            }
            for (int i = 0; i < moveList.Count; i++)
            {
                moveList[i].transform.DOLocalMoveX(moveList[i].transform.localPosition.x - MJSize.x, moveDownInterval).SetDelay(moveToTargetInterval);
            }
        }

        // For other seats the tile is hidden for MoveTime while the hand gesture carries it, is
        // snapped to the target at once, and completion is reported without waiting for the
        // animation.
        if (!IsSelf)
        {
            mjItem.gameObject.SetActive(false);
            timers.Add(Timer.Register(MoveTime, () =>
            {
                mjItem.gameObject.SetActive(true);
            }));
            HandGesData handGesData = new HandGesData();
            handGesData.localSeat = SeatId;
            handGesData.MjData = mjItem.mjV;
            handGesData.DelayTime = DelayTime;
            handGesData.ActionType = HandActionType.ChaPai;
            handGesData.PosRight = mjItem.transform.localPosition;
            handGesData.PosLeft = new Vector3(targetPosiX, mOwnMjY, 0);
            PlayHandAction(handGesData);
            mjItem.transform.localPosition = new Vector3(targetPosiX, mOwnMjY, 0);
            ResortList(mInsertIndex);
            mInsertIndex = -1;
            TransMgr.Instance.TransCompleted("ArrangeInsertMJ");
        }
        else
        {
            // The list is reordered before the tween, so the tile's index already matches its
            // final slot while it moves.
            ResortList(mInsertIndex);

            Sequence actionList = DOTween.Sequence();
            // Lift 0.06 while moving toward the camera and tilting -10 degrees, slide to the
            // target X, straighten, then lower to mOwnMjY; the 0.1 s pause precedes the final snap
            // and report.
            actionList.Append(mjItem.transform.DOLocalMoveY(0.06f, moveUpInterval).OnStart(() =>
            {
                mjItem.transform.DOLocalMoveZ(-0.02f, moveUpInterval);
                Vector3 p = mjItem.transform.localEulerAngles;
                p.z = -10;
                mjItem.transform.localEulerAngles = p;
            }));
            actionList.Append(mjItem.transform.DOLocalMoveX(targetPosiX, moveUpTurnInterval));
            actionList.Append(mjItem.transform.DOLocalRotate(Vector3.zero, moveTurnInterval, RotateMode.Fast));
            actionList.Append(mjItem.transform.DOLocalMoveY(mOwnMjY, moveDownInterval).OnStart(() =>
            {
                mjItem.transform.DOLocalMoveZ(0, moveDownInterval);
            }));

            actionList.AppendInterval(0.1f);
            actionList.OnComplete(() =>
            {
                // Two-component Vector3 puts Z at 0, the same value the lowering tween aimed for.
                mjItem.transform.localPosition = new Vector3(targetPosiX, mOwnMjY);
                mInsertIndex = -1;
                TransMgr.Instance.TransCompleted("ArrangeInsertMJ");
                mArrangeInsertList.Remove(actionList);
            });
            // Tracked so Reset can kill the sequence; it removes itself on completion.
            mArrangeInsertList.Add(actionList);
        }
    }

    /// <summary>
    /// Sends the gesture data as a HandAction notification; virtual so a derived handler can handle
    /// it differently.
    /// </summary>
    public virtual void PlayHandAction(HandGesData handGesData)
    {
        ApplicationFacade.Instance.SendNotification("HandAction", handGesData);
    }

    /// <summary>
    /// Grays tiles whose mjV / 10 equals color; unlike TingGrayAllMJ it does not set isGray.
    /// </summary>
    public void GrayOwnCard(int color)
    {
        for (int i = mjItemList.Count - 1; i >= 0; i--)
        {
            if (Mathf.FloorToInt(mjItemList[i].mjV / 10) == color)
            {
                GameObject mjOwn = mjItemList[i].gameObject;
                Singleton<MJResMgr>.instance.SetToGrayMat(mjOwn);
            }
        }
    }

    /// <summary>
    /// 听局全部置灰
    /// </summary>
    public void TingGrayAllMJ()
    {
        for (int i = mjItemList.Count - 1; i >= 0; i--)
        {
            GameObject mjOwn = mjItemList[i].gameObject;
            Singleton<MJResMgr>.instance.SetToGrayMat(mjOwn);
            mjItemList[i].isGray = true;
        }
    }

    /// <summary>
    /// 选择听局置灰
    /// </summary>
    public void ChooseTingMjGrayOwnCard()
    {
        // Exits unless the table has ting data in ting state with a current ting choice.
        GameTableProxy proxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (proxy.GetGameTableData.tingStatusData == null || !proxy.GetGameTableData.tingStatusData.IsTing() || proxy.GetGameTableData.tingStatusData.curTingData == null)
        {
            return;
        }

        for (int i = mjItemList.Count - 1; i >= 0; i--)
        {
            // Tiles that are not valid ting choices are grayed and unclickable; valid ones are
            // made clickable, but their material is not changed back here.
            if (!proxy.GetGameTableData.tingStatusData.IsTingMJValue(mjItemList[i].mjV))
            {
                GameObject mjOwn = mjItemList[i].gameObject;
                Singleton<MJResMgr>.instance.SetToGrayMat(mjOwn);
                mjItemList[i].isNotClick = true;
            }
            else
            {
                mjItemList[i].isNotClick = false;
            }
        }
    }

    /// <summary>
    /// 亮牌
    /// </summary>
    /// <param name="isRonnect"></param>
    public void TingMingPaiMJ(bool isRonnect)
    {

        // Turns every tile 180 degrees about Y, snapping on reconnect and tweening over 0.3 s
        // otherwise. Setting isMingPai makes later deletions match by value instead of by random
        // position.
        ClearSelected();
        for (int i = mjItemList.Count - 1; i >= 0; i--)
        {
            GameObject mjOwn = mjItemList[i].gameObject;
            if (isRonnect)
            {
                mjOwn.transform.localEulerAngles = new Vector3(0, 180f, 0);
                // On reconnect the tile is also set to HideOwnWjY height.
                mjOwn.transform.localPosition = new Vector3(mjOwn.transform.localPosition.x, HideOwnWjY, mjOwn.transform.localPosition.z);
            }
            else
            {
                mjOwn.transform.DOLocalRotate(new Vector3(0, 180f, 0), 0.3f);
            }
        }
        isMingPai = true;
    }

    /// <summary>
    /// 换牌
    /// </summary>
    /// <param name="mJInHandData"></param>
    public void ChangeMJTiles(MJInHandData mJInHandData)
    {
        GameObject mjOwn = null;
        List<int> mjDataList = mJInHandData.mjData;
        // Counts that do not match are logged only. The loop below swaps only as many tiles as
        // both the hand and the data hold.
        if (mjItemList.Count < mjDataList.Count)
        {
            Debug.LogError("改变手牌，手牌删除错误：手牌不够, localSeat:" + mJInHandData.localSeat);
        }
        else if (mjItemList.Count > mjDataList.Count)
        {
            Debug.LogError("改变手牌，手牌删除错误：手牌多了, localSeat:" + mJInHandData.localSeat);
        }

        // Each new tile copies the old one's scale, rotation and position, so the swap shows no
        // movement; the old tile is despawned and the list entry replaced in place.
        for (int i = 0; i < Mathf.Min(mjItemList.Count, mjDataList.Count); i++)
        {
            MJItem item = mjItemList[i];
            mjOwn = Singleton<MJResMgr>.instance.GetMJRes(mjDataList[i], false, new Vector3());
            mjOwn.transform.SetParent(transform.Find("Special/MjParent").transform);
            mjOwn.transform.localScale = item.transform.localScale;
            mjOwn.transform.localEulerAngles = item.transform.localEulerAngles;
            mjOwn.transform.localPosition = item.transform.localPosition;

            Singleton<MJResMgr>.instance.DespawnMJ(item.transform);
            MJItem itemNew = mjOwn.GetComponent<MJItem>();
            SetMJLayer(mjOwn);
            mjItemList[i] = itemNew;
        }
        Singleton<TransMgr>.instance.TransCompleted("ChangeOtherTiles");
    }

    /// <summary>
    /// 设置手牌点击状态
    /// </summary>
    /// <param name="status"></param>
    public void SetAllMjClickStatus(bool status)
    {
        for (int i = mjItemList.Count - 1; i >= 0; i--)
        {
            if (mjItemList[i] != null)
            {
                // status true makes every tile clickable and false blocks clicks; null entries are
                // skipped.
                mjItemList[i].isNotClick = !status;
            }
        }
    }

    /// <summary>
    /// Shows the laizi tag on tiles whose value is listed and hides it on tiles whose value is not;
    /// an empty list leaves every tag as it is.
    /// </summary>
    public void RefreshLaiziHandMJ(List<int> laiziValues)
    {
        for (int i = 0; i < laiziValues.Count; i++)
        {
            for (int j = mjItemList.Count - 1; j >= 0; j--)
            {
                if (mjItemList[j] != null && mjItemList[j].mjV == laiziValues[i])
                {
                    mjItemList[j].ShowLaiziTag(9, 1.0f);
                }
                else if (!laiziValues.Contains(mjItemList[j].mjV))
                {
                    mjItemList[j].HideLaiziTag();
                }
            }
        }
    }

    /// <summary>
    /// 所有牌立起
    /// </summary>
    public void StandUpOwnCard()
    {
        // Clears the selection, then stands tiles up: other seats rotate around the bottom edge
        // with the Up shadow, the local hand rotates back to zero and shows laizi tags again.
        ClearSelected();
        for (int i = mjItemList.Count - 1; i >= 0; i--)
        {
            GameObject mjOwn = mjItemList[i].gameObject;
            MJItem mjItem = mjOwn.GetComponent<MJItem>();
            if (!IsSelf)
            {
                mjItem.SetShadowMode(MJItem.MJItemShadow.Up);
                mjItem.RotateAroundBottom(90f, 0.5f);
            }
            else
            {
                mjItem.SetShadowMode(MJItem.MJItemShadow.None);
                mjOwn.transform.DOLocalRotate(new Vector3(0, 0f, 0f), 0.5f, RotateMode.Fast);
                if (SvrFieldUtility.IsLaiziOrBaoPai(mjItem.mjV))
                {
                    mjItem.ShowLaiziTag(9, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Values come out in reverse hand order, rightmost tile first; an empty hand gives an empty
    /// list.
    /// </summary>
    public List<int> GetOwnHandMJList()
    {
        List<int> result = new List<int>();
        if (mjItemList != null)
        {
            for (int i = mjItemList.Count - 1; i >= 0; i--)
            {
                result.Add(mjItemList[i].mjV);
            }
        }
        return result;
    }

    /// <summary>
    /// Tags tiles whose value is listed with the chicken effect; IsAleardyHasChicken keeps repeated
    /// calls from adding a second tag. A null list does nothing.
    /// </summary>
    public void RefreshAllChickenMjs(List<int> chickenMjs)
    {
        if (chickenMjs == null)
        {
            return;
        }
        for (int i = 0; i < chickenMjs.Count; i++)
        {
            for (int j = mjItemList.Count - 1; j >= 0; j--)
            {
                if (mjItemList[j] != null && mjItemList[j].mjV == chickenMjs[i] && !mjItemList[j].IsAleardyHasChicken())
                {
                    mjItemList[j].ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_003", 0, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Empty hooks in this class; Reset calls ResetOwnCamera, and each spawning method calls
    /// SetMJLayer for every new tile.
    /// </summary>
    public virtual void ResetOwnCamera()
    {
    }

    public virtual void HuOwnCamera()
    {
    }

    public virtual void SetMJLayer(GameObject mj)
    {

    }

    public virtual void HideDragFingerOption()
    {
        return;
    }
}
