/*
 * Plays the horse-tile result reveal for up to four seats. OnCreate builds the panel under the
 * host's Center node, attaches one hidden hand per seat and hides everything. ShowKaiMaResult then
 * runs a timed sequence. At 1.1 s each seat's hand plays a drop animation, and 0.4 s later that
 * seat's tiles are laid out and stored in vMjDict. At 2.1 s the stored tiles are highlighted or
 * grayed against the result data. At 4.5 s Hide releases the tiles and effects and the waiting
 * ShowBuyHorseResult transition is completed, while the hands themselves live until BeforeDispose.
 */
using LGui;
using System;
using System.Collections.Generic;
using UnityEngine;
public class UIGameKaiMaPanel : ModuleUI
{
    public const string UIGameKaiMaMediatorName = "UIGameKaiMaMediatorName";
    public const string Name = "UIGameKaiMaPanel";
    private LGuiRootMgr gameUIPanelMgr;
    private GameObject kaijuTextEff;
    private LGuiRootMgr rootMgr;
    /// <summary>
    /// Seat path prefixes indexed by zero-based view seat; OnCreate and MakeOpenlyMJs both build
    /// child paths from them, so indexes 0 to 3 must stay aligned with the seat nodes of the
    /// Kaima_Common module.
    /// </summary>
    private List<string> mHandParentName = new List<string>
    {
        "Player_01/",
        "Player_02/",
        "Player_03/",
        "Player_04/"
    };
    /// <summary>
    /// One HandHandle per seat, in creation order; PlayChuPai, ForceCutAnim and SetHandLayer all
    /// index it by zero-based view seat.
    /// </summary>
    private List<HandHandle> mRightHands = new List<HandHandle>();
    /// <summary>
    /// Hand objects matching mRightHands entry for entry, kept so ClearHand can despawn them.
    /// </summary>
    private List<GameObject> mRightGos = new List<GameObject>();
    public Action OnHideCall;
    private List<int> mHandTypes;
    /// <summary>
    /// Laid-out tiles keyed by zero-based view seat; MakeOpenlyMJs fills it, PlayHorseMJAnim reads
    /// it and ClearMJ releases and empties it.
    /// </summary>
    private Dictionary<int, List<MJItem>> vMjDict = new Dictionary<int, List<MJItem>>();
    /// <summary>
    /// Effects spawned by PlayHorseMJAnim, kept so ClearFx can despawn them.
    /// </summary>
    private List<GameObject> vFxObjList = new List<GameObject>();
    public override void OnCreate(object arg)
    {
        gameUIPanelMgr = arg as LGuiRootMgr;
        LGuiBase parent = gameUIPanelMgr.Get("Center");
        rootMgr = LGuiGlobal.Mgr.CreateModule(parent, "Kaima_Common", 0, gameUIPanelMgr.mSortingLayerName);
        myGameObj = rootMgr.Get("Kaima_Common").gameObject;
        kaijuTextEff = rootMgr.Get("Txt_Kaima").gameObject;
        // Seat i uses a path built from its prefix, Hand_0 and i + 1; hands are added in this loop
        // order, which is what lets mRightHands be indexed by seat.
        for (int i = 0; i < 4; i++)
        {
            string path = StringUtils.GetPathString(mHandParentName[i], "Hand_0", (i + 1).ToString());
            GameObject gameObject = rootMgr.transform.Find(path).gameObject;
            if (gameObject != null)
            {
                InitHands(gameObject, 999, i);
            }
        }
        Singleton<UIManager>.instance.SetFxOrder(kaijuTextEff, 802, "Main");
        Singleton<UIManager>.instance.SetFxOrder(myGameObj, 802, "Main");
        // Starts hidden; ShowKaiMaResult turns the root and the text effect on.
        rootMgr.gameObject.SetActive(value: false);
        kaijuTextEff.SetActive(value: false);
    }
    protected override void InitPanel()
    {
    }
    protected override void InitDataAndSetComponentState()
    {
    }
    public void ShowKaiMaResult(WinData data)
    {
        // Even with no data the ShowBuyHorseResult transition is completed, so whatever waits on
        // it still continues.
        if (data == null)
        {
            Logger.LogError("ShowKaiMaResult data = null");
            Singleton<TransMgr>.instance.TransCompleted("ShowBuyHorseResult");
            return;
        }
        ApplicationFacade.Instance.SendNotification("CannelTuoGuan");
        rootMgr.gameObject.SetActive(value: true);
        kaijuTextEff.SetActive(value: true);
        // Tiles are laid out at 1.1 s plus the 0.4 s delay inside PlayChuPai, so at 1.5 s, which
        // is before the 2.1 s highlight step reads vMjDict; closing that gap would let the
        // highlight run on an empty dictionary.
        AddTimer(Timer.Register(1.1f, delegate
        {
            if (data.maResultData != null && data.maResultData.userMaiMaResultDic != null)
            {
                GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
                foreach (KeyValuePair<int, List<int>> item in data.maResultData.userMaiMaResultDic)
                {
                    // GetViewPos gives a one-based view seat; subtracting 1 gives the index into
                    // mRightHands and mHandParentName, e.g. view seat 3 becomes index 2.
                    int num = gameTableProxy.GetViewPos(item.Key) - 1;
                    List<int> value = item.Value;
                    PlayChuPai(num, value, MakeOpenlyMJs);
                }
            }
        }));
        AddTimer(Timer.Register(2.1f, delegate
        {
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.game_kaima);
            PlayHorseMJAnim(data.moreUserDetials);
        }));
        // Hide runs before OnHideCall and before the transition completes, so listeners see the
        // tiles and effects already released.
        AddTimer(Timer.Register(4.5f, delegate
        {
            Hide();
            OnHideCall?.Invoke();
            Singleton<TransMgr>.instance.TransCompleted("ShowBuyHorseResult");
        }));
    }
    /// <summary>
    /// Hands are stopped and hidden but kept for the next reveal; only tiles and effects are
    /// despawned.
    /// </summary>
    public void Hide()
    {
        ClearFx();
        ClearMJ();
        for (int i = 0; i < 4; i++)
        {
            ForceCutAnim(i);
        }
        kaijuTextEff.SetActive(value: false);
        rootMgr.gameObject.SetActive(value: false);
    }
    /// <summary>
    /// Gets a hand of the given type, parents it under parent without keeping its world position,
    /// makes sure it has a HandHandle whose callback is OnPlayEnd, applies the UI layer and leaves
    /// it inactive. SetHandLayer(seatId) reads mRightHands[seatId], so calls must come in seat
    /// order starting at 0.
    /// </summary>
    public void InitHands(GameObject parent, int handType, int seatId)
    {
        GameObject hand = Singleton<MJResMgr>.instance.GetHand(handType);
        hand.name = "rightHand";
        mRightGos.Add(hand);
        hand.transform.SetParent(parent.transform, worldPositionStays: false);
        HandHandle component = hand.GetComponent<HandHandle>();
        if (component == null)
        {
            component = hand.AddComponent<HandHandle>();
        }
        mRightHands.Add(component);
        component.mCallback = OnPlayEnd;
        SetHandLayer(seatId);
        hand.SetActive(value: false);
    }
    /// <summary>
    /// Resets each handle, despawns each hand object and then empties both lists; null entries are
    /// skipped.
    /// </summary>
    public void ClearHand()
    {
        for (int i = 0; i < mRightHands.Count; i++)
        {
            if (mRightHands[i] != null)
            {
                mRightHands[i].OnReset();
            }
        }
        for (int j = 0; j < mRightGos.Count; j++)
        {
            if (mRightGos[j] != null)
            {
                Singleton<HandResManager>.instance.DespawnHand(mRightGos[j].transform);
            }
        }
        mRightGos.Clear();
        mRightHands.Clear();
    }
    /// <summary>
    /// Whatever state ended, the hand is hidden and then onComplete runs if one was given.
    /// </summary>
    public void OnPlayEnd(string stateName, HandHandle hand, Action onComplete = null)
    {
        if (stateName == "chupai01" || stateName == "chupai02")
        {
            hand.Hide();
        }
        else
        {
            hand.Hide();
        }
        if (onComplete != null)
        {
            onComplete();
        }
    }
    /// <summary>
    /// An index with no hand only logs an error, so callers may pass a seat that has none.
    /// </summary>
    private void ForceCutAnim(int index)
    {
        if (index < mRightHands.Count)
        {
            mRightHands[index].Stop();
            mRightHands[index].Hide();
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("ForceCutAnim INDEX out of range:{0}, mRightHands'count is {1}", index, mRightHands.Count);
        }
    }
    /// <summary>
    /// Stops any current animation, shows the seat's hand reset to its local origin, puts the first
    /// value of mjValues in it as a tile and plays chupai01. The tile value falls back to 2 when
    /// mjValues is null or empty. After 0.4 s the tile in the hand is hidden and callback receives
    /// the same index and list; the callback fires even when the index has no hand.
    /// </summary>
    public void PlayChuPai(int index, List<int> mjValues, Action<int, List<int>> callback = null)
    {
        ForceCutAnim(index);
        int num = 2;
        if (mjValues != null && mjValues.Count > 0)
        {
            num = mjValues[0];
        }
        if (index < mRightHands.Count)
        {
            mRightHands[index].Show();
            mRightHands[index].transform.localPosition = Vector3.zero;
            mRightHands[index].transform.localEulerAngles = Vector3.zero;
            mRightHands[index].transform.localScale = Vector3.one;
            GameObject mJRes = Singleton<MJResMgr>.instance.GetMJRes(num);
            mRightHands[index].SetMJ(mJRes.transform);
            mJRes.transform.localPosition = Vector3.zero;
            mJRes.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
            // The tile held in the hand is rotated -90 degrees on x, while tiles laid out by
            // MakeOpenlyMJs use no rotation.
            mJRes.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
            mRightHands[index].Play("chupai01");
        }
        AddTimer(Timer.Register(0.4f, delegate
        {
            if (index < mRightHands.Count)
            {
                mRightHands[index].HideMj();
            }
            if (callback != null)
            {
                callback(index, mjValues);
            }
        }));
    }
    /// <summary>
    /// Layer 5 is Unity's built-in UI layer; a hand already on it is skipped, so the sort order of
    /// 800 is applied only the first time.
    /// </summary>
    public void SetHandLayer(int index)
    {
        if (mRightHands[index].gameObject.layer != 5)
        {
            Singleton<UIManager>.instance.SetFxOrder(mRightHands[index].gameObject, 800, gameUIPanelMgr.mSortingLayerName);
            SetLayer(mRightHands[index].gameObject, 5);
        }
    }
    /// <summary>
    /// GetComponentsInChildren includes go itself, so the root and its active descendants all
    /// receive the layer.
    /// </summary>
    public void SetLayer(GameObject go, int layer)
    {
        Transform[] componentsInChildren = go.GetComponentsInChildren<Transform>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            componentsInChildren[i].gameObject.layer = layer;
        }
    }
    /// <summary>
    /// Lays out mjs as a row under the seat's ma node, each tile OpenlyMjSize.x further along x,
    /// e.g. the third tile (i = 2) sits at 2 × OpenlyMjSize.x. The list is stored under index even
    /// when mjs is null, which gives PlayHorseMJAnim an empty entry. Dictionary.Add throws on a
    /// repeated key, so ClearMJ must run before the same seat is laid out again.
    /// </summary>
    public void MakeOpenlyMJs(int index, List<int> mjs)
    {
        string path = StringUtils.GetPathString(mHandParentName[index], "ma_0", (index + 1).ToString(), "_1");
        GameObject gameObject = rootMgr.transform.Find(path).gameObject;
        List<MJItem> list = new List<MJItem>();
        if (mjs != null)
        {
            for (int i = 0; i < mjs.Count; i++)
            {
                GameObject mJRes = Singleton<MJResMgr>.instance.GetMJRes(mjs[i]);
                mJRes.transform.SetParent(gameObject.transform, worldPositionStays: false);
                mJRes.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
                mJRes.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                mJRes.transform.localPosition = new Vector3(GameConstDef.OpenlyMjSize.x * (float)i, 0f, 0f);
                mJRes.layer = 5;
                // Only direct children are moved to layer 5 here, unlike SetLayer, which walks the
                // whole tree.
                for (int j = 0; j < mJRes.transform.childCount; j++)
                {
                    mJRes.transform.GetChild(j).gameObject.layer = 5;
                }
                MJItem component = mJRes.GetComponent<MJItem>();
                list.Add(component);
                component.SetShadowMode(MJItem.MJItemShadow.Up);
            }
        }
        vMjDict.Add(index, list);
    }
    /// <summary>
    /// Despawns every tile in every seat list and empties the dictionary, so MakeOpenlyMJs can add
    /// the same seats again.
    /// </summary>
    private void ClearMJ()
    {
        foreach (KeyValuePair<int, List<MJItem>> item in vMjDict)
        {
            List<MJItem> value = item.Value;
            if (value != null)
            {
                for (int i = 0; i < value.Count; i++)
                {
                    Singleton<MJResMgr>.instance.DespawnMJ(value[i].transform);
                }
            }
        }
        vMjDict.Clear();
    }
    /// <summary>
    /// Flattens each result entry into one record per listed seat (view seat, tile value, score),
    /// then checks every laid-out tile. A tile matches the first record whose view seat minus 1
    /// equals the tile's dictionary key and whose value equals the tile's mjV.
    /// </summary>
    private void PlayHorseMJAnim(MoreUserDetailInfo data)
    {
        if (data == null)
        {
            UnityEngine.Debug.LogError("PlayHorseMJAnim data = null");
            return;
        }
        List<MorePatterns> horseResultInfos = data.horseResultInfos;
        if (horseResultInfos == null)
        {
            return;
        }
        // Offset along local z applied to every effect attached to a tile.
        Vector3 vector = new Vector3(0f, 0f, -0.1f);
        List<HorseResultSeatData> list = new List<HorseResultSeatData>();
        GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxy(GameTableProxy.NAME) as GameTableProxy;
        for (int i = 0; i < data.horseResultInfos.Count; i++)
        {
            int mjValue = data.horseResultInfos[i].mjValue;
            if (data.horseResultInfos[i].seats == null)
            {
                continue;
            }
            for (int j = 0; j < data.horseResultInfos[i].seats.Count; j++)
            {
                HorseResultSeatData horseResultSeatData = new HorseResultSeatData();
                horseResultSeatData.seat = gameTableProxy.GetViewPos(data.horseResultInfos[i].seats[j]);
                horseResultSeatData.mjValue = mjValue;
                horseResultSeatData.horseScore = data.horseResultInfos[i].horseScore;
                list.Add(horseResultSeatData);
            }
        }
        foreach (KeyValuePair<int, List<MJItem>> item in vMjDict)
        {
            int key = item.Key;
            List<MJItem> value = item.Value;
            if (value == null)
            {
                continue;
            }
            for (int k = 0; k < value.Count; k++)
            {
                int mjV = value[k].mjV;
                bool flag = false;
                bool flag2 = false;
                for (int l = 0; l < list.Count; l++)
                {
                    if (key != list[l].seat - 1 || mjV != list[l].mjValue)
                    {
                        continue;
                    }
                    // For view seat 1 a positive score sets flag and a negative one sets flag2;
                    // for other seats the signs swap. Example: view seat 1 with score 3 gets both
                    // Yel effects, while view seat 2 with score 3 sets flag2 and gets the Blue
                    // effect.
                    if (list[l].seat == 1)
                    {
                        flag = list[l].horseScore > 0;
                        flag2 = list[l].horseScore < 0;
                    }
                    else
                    {
                        flag = list[l].horseScore < 0;
                        flag2 = list[l].horseScore > 0;
                    }
                    if (flag)
                    {
                        GameObject fXPrefab = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_MaLight_Yel");
                        Singleton<UIManager>.instance.SetFxOrder(fXPrefab, 804, gameUIPanelMgr.mSortingLayerName);
                        fXPrefab.transform.SetParent(value[k].transform);
                        fXPrefab.transform.localPosition = vector;
                        fXPrefab.transform.localScale = Vector3.one;
                        fXPrefab.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        vFxObjList.Add(fXPrefab);
                        GameObject fXPrefab2 = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_MaLight_Yel_01");
                        Singleton<UIManager>.instance.SetFxOrder(fXPrefab2, 804, gameUIPanelMgr.mSortingLayerName);
                        fXPrefab2.transform.SetParent(value[k].transform);
                        fXPrefab2.transform.localPosition = vector;
                        fXPrefab2.transform.localScale = Vector3.one;
                        fXPrefab2.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        vFxObjList.Add(fXPrefab2);
                    }
                    else
                    {
                        // Every match without flag gets the Blue effect, including a match whose
                        // score is 0.
                        GameObject fXPrefab3 = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_MaLight_Blue");
                        Singleton<UIManager>.instance.SetFxOrder(fXPrefab3, 804, gameUIPanelMgr.mSortingLayerName);
                        fXPrefab3.transform.SetParent(value[k].transform);
                        fXPrefab3.transform.localPosition = vector;
                        fXPrefab3.transform.localScale = Vector3.one;
                        fXPrefab3.transform.localRotation = Quaternion.Euler(Vector3.zero);
                        vFxObjList.Add(fXPrefab3);
                    }
                    break;
                }
                // A tile with no matching record, or a match with score 0, leaves both flags false
                // and is grayed; a zero-score match therefore gets both the Blue effect and the
                // gray material.
                if (!flag && !flag2)
                {
                    Singleton<MJResMgr>.instance.SetToGrayMat(value[k].gameObject);
                }
            }
        }
    }
    private void ClearFx()
    {
        if (vFxObjList != null && vFxObjList.Count > 0)
        {
            for (int i = 0; i < vFxObjList.Count; i++)
            {
                Singleton<FXManager>.instance.DespawnFX(vFxObjList[i].transform);
            }
            vFxObjList.Clear();
        }
    }
    protected override void RegisterComponent()
    {
    }
    protected override void RegisterMediator()
    {
        AddMediator(new UIGameKaiMaMediator("UIGameKaiMaMediatorName", this));
    }
    /// <summary>
    /// Releases effects and tiles but keeps the hands, which only BeforeDispose despawns.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        ClearFx();
        ClearMJ();
    }
    public override void BeforeDispose()
    {
        base.BeforeDispose();
        ClearHand();
        ClearFx();
        ClearMJ();
    }
}
