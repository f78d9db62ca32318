/*
 * Plays the table's timed UI effects and animations for four seats. Most methods take a pooled
 * effect prefab from FXManager, parent it under one of four seat anchors or the "Center" node, set
 * its sort order to 801, and place it using localPosVectors. They then register timers through
 * AddTimer that despawn the effect and report a fixed key to TransMgr.TransCompleted, so a queued
 * sequence can go on. Live effects are tracked in fxObjs, borrowed tile objects in recycleObjes
 * and instantiated markers in dingQueDic, and OnReset clears all three. OnCreate must run first:
 * it stores the root manager and computes the per-seat offsets that the play methods index with a
 * 1-based local seat id minus one.
 */
using UnityEngine;
using LGui;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class UIFXpanel : ModuleUI
{
    /// <summary>
    /// Name under which RegisterMediator adds the UIFXpanelMediator for this panel.
    /// </summary>
    public const string UIFXpanelMediatorName = "UIFXpanelMediatorName";

    /// <summary>
    ///     位置信息
    /// </summary>
    public string[] parentNames = { "BottomLeft", "CenterRight", "TopCenter", "CenterLeft" };
    /// <summary>
    /// Markers instantiated in MyCallback; they are only hidden after playing and stay here until
    /// OnReset destroys them.
    /// </summary>
    private List<GameObject> dingQueDic = new List<GameObject>();

    /// <summary>
    ///     当前屏幕宽度
    /// </summary>
    public float screenWidth;

    /// <summary>
    ///     当前屏幕高度
    /// </summary>
    public float screenHeight;

    /// <summary>
    ///     相对于头像的位置
    /// </summary>
    public Vector2[] localPosVectors;

    private LGuiRootMgr[] headIconMgr = new LGuiRootMgr[4];
    private LGuiBase[] headIconParentList = new LGuiBase[4];

    /// <summary>
    /// Root manager given to OnCreate; every anchor such as "Center", "TopCenter" or a seat name is
    /// looked up through its Get by child name.
    /// </summary>
    private LGuiRootMgr mgr;
    /// <summary>
    /// Info module created lazily by the first ShowInfo call, then only shown or hidden, never
    /// recreated.
    /// </summary>
    private LGuiRootMgr info;

    /// <summary>
    /// Set when the single-entry path of DingQueFlyAction has already animated the own seat, so the
    /// next full list skips index 0 once.
    /// </summary>
    public bool isOwnDingQueComplete = false;

    /// <summary>
    ///     特效
    /// </summary>
    public List<Transform> fxObjs = new List<Transform>();
    /// <summary>
    /// Tile objects borrowed from MJResMgr while the wildcard animation runs; OnReset destroys any
    /// still listed here instead of returning them.
    /// </summary>
    public List<Transform> recycleObjes = new List<Transform>();

    public override void OnCreate(object arg)
    {
        // The argument is cast with as, so anything other than an LGuiRootMgr leaves mgr null and
        // later anchor lookups fail.
        this.mgr = arg as LGuiRootMgr;

        screenWidth = UIRoot.SelfAdaption.Width;
        screenHeight = UIRoot.SelfAdaption.Height;
        // Offsets follow parentNames order and are fixed at creation. For a 1920x1080 adaption
        // size: seat 0 gets (960,540), seat 1 (-760,100), seat 2 (0,-340), seat 3 (760,100).
        localPosVectors = new Vector2[]{
            new Vector2(screenWidth/2, screenHeight/2),
            new Vector2(-(screenWidth/2 - 200), 100),
            new Vector2(0, -(screenHeight/2 - 200)),
            new Vector2(screenWidth/2 - 200, 100)
        };
    }

    public override void OnReset()
    {
        base.OnReset();
        // Markers are destroyed outright because they came from Instantiate, not from the effect
        // pool.
        foreach (var item in dingQueDic)
        {
            GameObject.DestroyImmediate(item);
        }
        if (dingQueDic != null)
        {
            dingQueDic.Clear();
        }
        // The Unity null check skips tiles already destroyed elsewhere; the rest are destroyed
        // rather than handed back to MJResMgr.
        foreach (var item in this.recycleObjes)
        {
            if (item != null)
            {
                GameObject.DestroyImmediate(item.gameObject);
            }
        }
        this.recycleObjes.Clear();
        // Pooled effects go back to FXManager, so timers still pending hit their own null checks
        // or Remove calls on an already cleared list.
        foreach (var item in fxObjs)
        {
            if (item != null)
            {
                Singleton<FXManager>.instance.DespawnFX(item);
            }
        }
        this.fxObjs.Clear();
        // The info module is only hidden, so the next ShowInfo reuses the same instance.
        if (info != null)
        {
            info.gameObject.SetActive(false);
        }
        this.isOwnDingQueComplete = false;
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    /// <summary>
    ///     播放碰杠动作
    /// </summary>
    /// <param name="optionAnimateData"></param>
    public void PlayingChiPengGangAction(OptionAnimateData optionAnimateData)
    {
        string animationName = "";

        bool isBoy = optionAnimateData.isBoy;

        // Each option type picks an effect asset path. All types except "peng" and "huJiaoZhuanYi"
        // also register a per-type timer that reports "OptionComplete"; for those two this method
        // never reports it.
        switch (optionAnimateData.optionType)
        {
            case "gang":
                animationName = "Avatar/Effects/Fx_UI_Gang_02";
                AddTimer(Timer.Register(0.8f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "peng":
                animationName = "Avatar/Effects/Fx_UI_Peng";
                break;
            case "chi":
                animationName = "Avatar/Effects/Fx_UI_Chi_02";
                AddTimer(Timer.Register(0.8f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "ting":
                animationName = "Avatar/Effects/Fx_UI_Ting";
                AddTimer(Timer.Register(0.8f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "guohu":
                animationName = "Avatar/Effects/Fx_UI_Guohu";
                AddTimer(Timer.Register(1.15f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "qiangGangHu":
                animationName = "Avatar/Effects/Fx_UI_Qiangganghu";
                AddTimer(Timer.Register(1f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "ziMo":
                animationName = "Avatar/Effects/Fx_UI_Zimo";
                AddTimer(Timer.Register(1f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "gangKai":
                animationName = "Avatar/Effects/Fx_UI_Gangshangkaihua";
                AddTimer(Timer.Register(0.9f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "gangKaiHaiDiLaoYue":
                animationName = "Avatar/Effects/Fx_UI_Haidilaoyue";
                AddTimer(Timer.Register(0.9f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "haiDiLaoYue":
                animationName = "Avatar/Effects/Fx_UI_Haidilaoyue";
                AddTimer(Timer.Register(0.95f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                break;
            case "huJiaoZhuanYi":
                animationName = "Avatar/Effects/Fx_UI_Haidilaoyue";
                break;
            // "hu" and any unrecognised type share the same asset and a 1 s completion timer, and
            // both write the log line.
            case "hu":
            default:
                animationName = "Avatar/Effects/Fx_UI_Hu_02";
                AddTimer(Timer.Register(1f, () =>
                {
                    Singleton<TransMgr>.instance.TransCompleted("OptionComplete");
                }));
                Debug.Log("winType animationName not found !!!");
                break;
        }
        // One sound is played using the data's isBoy, however many seats show the effect.
        this.PlaySoundChiPengGangHuSound(optionAnimateData.optionType, isBoy);

        // The seat list is used only when it holds two or more ids; a one-entry list falls back to
        // the single localSeatId field.
        if (optionAnimateData.localSeatIdList != null && optionAnimateData.localSeatIdList.Count > 1)
        {
            List<GameObject> allPrefabs = new List<GameObject>();
            for (int i = 0; i < optionAnimateData.localSeatIdList.Count; i++)
            {
                // Seat ids are 1-based. For example, id 3 becomes index 2, which gives anchor
                // "TopCenter" and offset (0, -(screenHeight/2 - 200)).
                int localSeatId = optionAnimateData.localSeatIdList[i] - 1;
                Transform parent = this.mgr.Get(parentNames[localSeatId]).transform;
                GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab(animationName, parent);
                Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
                prefab.transform.localPosition = localPosVectors[localSeatId];
                fxObjs.Add(prefab.transform);
                allPrefabs.Add(prefab);
            }

            // A single 1.5 s timer despawns every copy, separate from the completion timer above,
            // so completion can fire before or after the effects disappear.
            AddTimer(Timer.Register(1.5f, () =>
            {
                for (int i = 0; i < allPrefabs.Count; i++)
                {
                    if (allPrefabs[i] != null)
                    {
                        Singleton<FXManager>.instance.DespawnFX(allPrefabs[i].transform);
                        fxObjs.Remove(allPrefabs[i].transform);
                    }
                }
            }));
        }
        else
        {
            // Same 1-based to 0-based conversion as the list branch; only one effect is spawned.
            int localSeatId = optionAnimateData.localSeatId - 1;
            Transform parent = this.mgr.Get(parentNames[localSeatId]).transform;

            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab(animationName, parent);
            Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
            prefab.transform.localPosition = localPosVectors[localSeatId];

            fxObjs.Add(prefab.transform);

            AddTimer(Timer.Register(1.5f, () =>
            {
                if (prefab != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                    fxObjs.Remove(prefab.transform);
                }
            }));
        }
    }

    /// <summary>
    /// Plays a voice clip of type HumanPai with the given isBoy, plus a second Fx clip for some
    /// types.
    /// </summary>
    private void PlaySoundChiPengGangHuSound(string optionType, bool isBoy)
    {
        switch (optionType)
        {
            case "ting":
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.ting, SoundType.HumanPai, true, isBoy);
                break;
            case "qiangGangHu":
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.hu, SoundType.HumanPai, true, isBoy);
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.Shandian, SoundType.Fx, false, true);
                break;
            case "ziMo":
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.zimo, SoundType.HumanPai, true, isBoy);
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.ZiMoText, SoundType.Fx, false, true);
                break;
            case "gangKai":
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.zimo, SoundType.HumanPai, true, isBoy);
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.ZiMoText, SoundType.Fx, false, true);
                break;
            case "gangKaiHaiDiLaoYue":
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.zimo, SoundType.HumanPai, true, isBoy);
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.ZiMoText, SoundType.Fx, false, true);
                break;
            // These types play nothing here.
            case "gang":
            case "peng":
            case "chi":
            case "guohu":
            case "haiDiLaoYue":
            case "huJiaoZhuanYi":
                break;
            // Unknown types get the same voice and Fx pair as "hu".
            case "hu":
            default:
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.hu, SoundType.HumanPai, true, isBoy);
                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.Shandian, SoundType.Fx, false, true);
                break;
        }
    }
    //特殊胡特效播放
    public void PlayXueliuHongzhongFx(XlhzSpecialHuAnimateData data)
    {
        // Null data does nothing at all, including not reporting "XlhzSpecialHuAnim".
        if (data != null)
        {
            GameObject prefab = null;
            Vector3 targetPos = Vector3.zero;
            List<GameObject> allPrefabs = new List<GameObject>();
            String fxName;
            // Starts at 1 s and only grows: it ends up as the largest delay among the special
            // seats, and is never below 1 s.
            float fxDelayTime = 1f;
            // Normal seats get the plain per-type effect from the same mapping as
            // PlayingChiPengGangAction. No per-type completion timer is added, and these seats do
            // not extend the shared delay.
            if (data.normalLocalSeatIdList != null)
            {
                for (int i = 0; i < data.normalLocalSeatIdList.Count; i++)
                {
                    int value = data.normalLocalSeatIdList[i];
                    fxName = null;
                    switch (data.optionType)
                    {
                        case "gang":
                            fxName = "Avatar/Effects/Fx_UI_Gang_02";
                            break;
                        case "peng":
                            fxName = "Avatar/Effects/Fx_UI_Peng";
                            break;
                        case "chi":
                            fxName = "Avatar/Effects/Fx_UI_Chi_02";
                            break;
                        case "ting":
                            fxName = "Avatar/Effects/Fx_UI_Ting";
                            break;
                        case "guohu":
                            fxName = "Avatar/Effects/Fx_UI_Guohu";
                            break;
                        case "qiangGangHu":
                            fxName = "Avatar/Effects/Fx_UI_Qiangganghu";
                            break;
                        case "ziMo":
                            fxName = "Avatar/Effects/Fx_UI_Zimo";
                            break;
                        case "gangKai":
                            fxName = "Avatar/Effects/Fx_UI_Gangshangkaihua";
                            break;
                        case "gangKaiHaiDiLaoYue":
                            fxName = "Avatar/Effects/Fx_UI_Haidilaoyue";
                            break;
                        case "haiDiLaoYue":
                            fxName = "Avatar/Effects/Fx_UI_Haidilaoyue";
                            break;
                        case "huJiaoZhuanYi":
                            fxName = "Avatar/Effects/Fx_UI_Haidilaoyue";
                            break;
                        case "hu":
                            fxName = "Avatar/Effects/Fx_UI_Hu_02";
                            break;
                        default:
                            fxName = "Avatar/Effects/Fx_UI_Hu_02";
                            break;
                    }
                    Transform parent = mgr.Get(parentNames[value - 1]).transform;
                    prefab = Singleton<FXManager>.instance.GetFXPrefab(fxName, parent);
                    targetPos = localPosVectors[value - 1];
                    // The voice gender is looked up per seat from the game table instead of taken
                    // from the data.
                    PlaySoundChiPengGangHuSound(data.optionType, (this.IsSeatBoy(value)));
                    Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
                    prefab.transform.localPosition = targetPos;
                    fxObjs.Add(prefab.transform);
                    allPrefabs.Add(prefab);
                }
            }
            // Each entry maps a 1-based seat id to a hu type key, which is resolved against
            // normalHuTypes in the special-hu config.
            foreach (KeyValuePair<int, string> kv in data.speciallocalSeatIds)
            {
                String littleFxName = null;//小特效
                int localSeatId = kv.Key;
                String hupaiType = kv.Value;
                FxDetailConfig littleFxConfig = GameConstDataMgr.SpecialHuConfigData.normalHuTypes[hupaiType];
                // A null config skips that seat entirely: no effect, no sound and no effect on the
                // delay.
                if (littleFxConfig != null)
                {
                    //播放大特效
                    if (localSeatId == 1)
                    {
                        // Seat 1 gets the full-size effect and its delayTime. For example, a
                        // running delay of 1 and a config delayTime of 2.3 give 2.3.
                        fxDelayTime = littleFxConfig.delayTime > fxDelayTime ? littleFxConfig.delayTime : fxDelayTime;
                        littleFxName = "Avatar/Effects/" + littleFxConfig.fxName;
                    }
                    else
                    {
                        //播放小特效
                        if (!string.IsNullOrEmpty((littleFxConfig.littleFxName)))
                        {
                            // Other seats use the smaller asset from Effects_little with its own
                            // littleDelayTime.
                            littleFxName = "Avatar/Effects_little/" + littleFxConfig.littleFxName;
                            float tempMax = littleFxConfig.littleDelayTime;
                            fxDelayTime = tempMax > fxDelayTime ? tempMax : fxDelayTime;
                        }
                        else
                        {
                            // Without a little effect name, the standard hu effect is used with a
                            // 1 s floor on the delay.
                            littleFxName = "Avatar/Effects/Fx_UI_Hu_02";
                            fxDelayTime = 1f > fxDelayTime ? 1f : fxDelayTime;

                        }
                    }

                    Transform parent = mgr.Get(parentNames[localSeatId - 1]).transform;
                    prefab = Singleton<FXManager>.instance.GetFXPrefab(littleFxName, parent);
                    targetPos = localPosVectors[localSeatId - 1];
                    PlaySoundChiPengGangHuSound(data.optionType, (this.IsSeatBoy(localSeatId)));
                    Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
                    prefab.transform.localPosition = targetPos;
                    fxObjs.Add(prefab.transform);
                    allPrefabs.Add(prefab);
                }

            }
            // One timer, set to the longest delay collected, despawns every effect spawned above
            // and then reports "XlhzSpecialHuAnim". With only normal seats it fires after 1 s.
            AddTimer(Timer.Register(fxDelayTime, () =>
            {
                for (int i = 0; i < allPrefabs.Count; i++)
                {
                    if (allPrefabs[i] != null)
                    {
                        Singleton<FXManager>.instance.DespawnFX(allPrefabs[i].transform);
                        fxObjs.Remove(allPrefabs[i].transform);
                    }
                }
                //分发播放完成操作
                Singleton<TransMgr>.instance.TransCompleted("XlhzSpecialHuAnim");
            }));
        }
    }
    //特殊胡大赢家特效的播放
    public void PlayXueliuHongzhongBigWinFx(XlhzSpecialHuAnimateData data)
    {
        // Null data does nothing and reports no completion.
        if (data != null)
        {
            GameObject prefab = null;
            //获取传入的特效数据
            var fanStrType = data.fanStrType;
            float fxDelayTime = 1f;
            FxDetailConfig fxDetailConfig;
            String fxName = null;
            //从总的卡牌类型中获取当前的卡牌类型数据
            fxDetailConfig = GameConstDataMgr.SpecialHuConfigData.bigWinHuTypes[fanStrType];
            if (fxDetailConfig != null)
            {
                // The configured delay replaces the 1 s default outright, unlike the max rule in
                // PlayXueliuHongzhongFx.
                fxDelayTime = fxDetailConfig.delayTime;
                fxName = "Avatar/Effects/" + fxDetailConfig.fxName;
                // The big-win effect always plays centred on the "Center" anchor, not on a seat.
                Transform parent = mgr.Get("Center").transform;
                prefab = Singleton<FXManager>.instance.GetFXPrefab(fxName, parent);
                this.PlaySoundChiPengGangHuSound(data.optionType, data.isBoy);
                Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
                prefab.transform.localPosition = Vector3.zero;

                fxObjs.Add(prefab.transform);

                AddTimer(Timer.Register(fxDelayTime, () =>
                {
                    if (prefab != null)
                    {
                        Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                        fxObjs.Remove(prefab.transform);
                    }
                    Singleton<TransMgr>.instance.TransCompleted("XlhzSpecialHuBigWinAnim");
                }));
            }
            else
            {
                // A missing config still reports "XlhzSpecialHuBigWinAnim", so callers get the key
                // either way.
                Debug.LogWarning("can't not find bigWinHuTypes key");
                Singleton<TransMgr>.instance.TransCompleted("XlhzSpecialHuBigWinAnim");
            }
        }
    }

    /* 1定缺 2定缺 3定缺 4定缺 */
    public void DingQueFlyAction(List<int> colorType)
    {
        // These offsets are separate from localPosVectors. For example, seat 1 starts at
        // (-(screenWidth/2 - 370), 60) instead of (-(screenWidth/2 - 200), 100).
        Vector2[] tmpLocalPosVectors = new Vector2[] {
            new Vector2(screenWidth / 2, screenHeight / 2 - 100),
            new Vector2(-(screenWidth / 2 - 370), 60),
            new Vector2(0, -(screenHeight / 2 - 200)),
            new Vector2(screenWidth / 2 - 370, 80)
        };

        Vector2 localPos = tmpLocalPosVectors[0];

        // A list of two or more entries is indexed by seat: position i is seat index i, and its
        // value is that seat's colour. A single entry is treated as the own seat only.
        if (colorType.Count > 1)
        {
            string parentName = "";
            for (int i = 0; i < colorType.Count; i++)
            {
                // If the own seat already animated through the single-entry path, index 0 is
                // skipped once and the flag is cleared. For example, [2] followed by [2,0,1,1]
                // animates seats 1 to 3 only.
                if (isOwnDingQueComplete && i == 0) { isOwnDingQueComplete = false;continue; }
                parentName = parentNames[i];
                localPos = tmpLocalPosVectors[i];
                // The callback receives the index passed in, so the sound plays only when the last
                // list position finishes its flight.
                CreateCommonModel(colorType[i], parentName, localPos, i, false, delegate (int index)
                {
                    if (index == colorType.Count - 1)
                    {
                        MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.dingque2, SoundType.HumanPai, false, true);
                    }
                });
            }
        }
        else
        {
            // Marks the own seat as done so the next full list does not animate it again.
            isOwnDingQueComplete = true;
            CreateCommonModel(colorType[0], parentNames[0], localPos, 0, true);
        }

    }

    /// <summary>
    /// colorType indexes three-element arrays, so only 0 to 2 are valid. index 0 means the own seat
    /// and selects the other start image set and placement.
    /// </summary>
    public void CreateCommonModel(int colorType, string parentName, Vector2 localPos, int index, bool isOwn = false, Action<int> onCreateComplete = null)
    {
        string[] image_start = new string[] { "PlayingGUI_60", "PlayingGUI_56", "PlayingGUI_50" };
        if (index == 0)
        {
            image_start = new string[] { "PlayingGUI_31", "PlayingGUI_32", "PlayingGUI_36" };
        }
        string[] image_end = new string[] { "PlayingGUI_73", "PlayingGUI_113", "PlayingGUI_78" };
        string startName = image_start[colorType];
        string endName = image_end[colorType];
        Transform target;
        // A temporary object carrying the start image is created under the seat anchor. MyCallback
        // destroys it once the flight ends, or it is destroyed right away on reconnect.
        GameObject flyMode = new GameObject("flyModel");
        LGuiImage image = flyMode.AddComponent<LGuiImage>();
        LGuiImageEx imageEnd = flyMode.AddComponent<LGuiImageEx>();
        image.ImageName = startName;
        flyMode.transform.SetParent(mgr.Get(parentName).transform);
        flyMode.transform.localPosition = localPos;
        Transform temp;
        // Other seats start at zero scale and pop in. The own seat starts at full scale as a
        // 140x140 image at one of three fixed positions chosen by colorType.
        if (index != 0)
        {
            flyMode.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            flyMode.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 140);

            Vector2[] posVector = new Vector2[]{
                new Vector2(486,247),
                new Vector2(829,247),
                new Vector2(657,247)
            };
            flyMode.transform.localPosition = posVector[colorType];
        }
        // The flight target is "playing_Headicon/state_Headicon1" under the same anchor, shown
        // before the flight begins.
        temp = mgr.Get(parentName).transform.Find("playing_Headicon");
        target = temp.Find("state_Headicon1");
        target.gameObject.SetActive(true);
        var sequence = DOTween.Sequence();
        Vector3 tLocalPos = target.GetComponent<RectTransform>().localPosition;
        Vector3 tParentLocalPos = temp.GetComponent<RectTransform>().localPosition;


        // The two local positions are summed to get the target's position in anchor space, which
        // matches the fly object's parent. Any scale or rotation on playing_Headicon is not
        // applied.
        Vector3 targetPos = new Vector3(tParentLocalPos.x + tLocalPos.x, tParentLocalPos.y + tLocalPos.y, tParentLocalPos.z + tLocalPos.z);
        // On reconnect the end image is set directly and the fly object is removed. No callback,
        // sound or marker effect runs.
        if ((ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().Data as GameTableData).isReconnect == true)
        {
            target.GetComponent<LGuiImage>().ImageName = endName;
            UnityEngine.GameObject.DestroyImmediate(flyMode);
            return;
        }
        // Step timings: the own seat uses scale 0 s, settle 0.15 s, pause 0.1 s, move 0.8 s; other
        // seats use 0.3, 0.15, 0.1 and 0.5. With the final 0.1 s shrink, both total 1.15 s.
        float arg1 = index == 0 ? 0f : 0.3f;
        float arg2 = 0.15f;
        float arg3 = 0.1f;
        float arg4 = index == 0 ? 0.8f : 0.5f;
        sequence.Append(flyMode.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), arg1))
             .Append(flyMode.transform.DOScale(new Vector3(1, 1, 1), arg2))
        .AppendInterval(arg3)
        .Append(flyMode.transform.DOLocalMove(targetPos, arg4).SetEase(Ease.InOutSine))
        .Append(flyMode.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 0.1f))
        .OnComplete(() =>
        {
            // The caller's callback runs before MyCallback swaps the image and destroys the fly
            // object.
            if (onCreateComplete != null)
            {
                onCreateComplete(index);
            }
            MyCallback(target, endName, flyMode, colorType);
        });
    }


    /// <summary>
    /// colorType picks one of three marker prefabs, loaded through Resources rather than the
    /// FXManager pool. The marker is instantiated under the head icon target and recorded in
    /// dingQueDic for OnReset.
    /// </summary>
    public void MyCallback(Transform parent, string imageName, GameObject flyMode, int colorType)
    {
        string[] image_start = new string[] { "Fx_UI_Dingque_Wan_Small", "Fx_UI_Dingque_Tong_Small", "Fx_UI_Dingque_Tiao_Small" };
        GameObject prefab = null;
        GameObject dingQue = null;
        prefab = Resources.Load("Avatar/Effects/" + image_start[colorType]) as GameObject;

        dingQue = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity, parent) as GameObject;
        dingQueDic.Add(dingQue);
        Singleton<UIManager>.instance.SetFxOrder(dingQue, 801);
        // After 0.75 s the marker is hidden but not destroyed; only OnReset removes it.
        AddTimer(Timer.Register(0.75f, () =>
         {
             dingQue.gameObject.SetActive(false);
         }));
        dingQue.transform.localPosition = Vector3.zero;
        // The head icon shows the end image before the fly object is destroyed.
        parent.GetComponent<LGuiImage>().ImageName = imageName;
        GameObject.DestroyImmediate(flyMode);
    }

    /// <summary>
    /// 播放过胡输赢的星星动画
    /// </summary>
    public void PlayGuoHuStarAnim(OptionAnimateData optionAnimateData)
    {
        // A star effect flies from the seat offset to "ErRen/Guohu" under the head icon. When it
        // arrives it despawns and reports "ShowGuoHuStarAnim".
        int localSeatId = optionAnimateData.localSeatId - 1;
        string animationName = "Avatar/Effects/Fx_UI_Guohu_Stars";
        Transform parent = mgr.Get(parentNames[localSeatId]).transform;
        Transform playingHeadIcon = mgr.Get(parentNames[localSeatId]).transform.Find("playing_Headicon");
        Transform headIconTrans = playingHeadIcon.Find("ErRen/Guohu");
        // If the icon child is missing, nothing plays and "ShowGuoHuStarAnim" is never reported.
        if (playingHeadIcon != null && headIconTrans != null)
        {
            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab(animationName, parent);
            Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
            prefab.transform.localPosition = localPosVectors[localSeatId];
            Vector3 tLocalPos = headIconTrans.GetComponent<RectTransform>().localPosition;
            Vector3 tParentLocalPos = playingHeadIcon.GetComponent<RectTransform>().localPosition;

            Vector3 targetPos = new Vector3(tParentLocalPos.x + tLocalPos.x, tParentLocalPos.y + tLocalPos.y, tParentLocalPos.z + tLocalPos.z);

            // The star is not added to fxObjs, so OnReset does not despawn it if a reset happens
            // mid-flight.
            prefab.transform.DOLocalMove(targetPos, 0.5f).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                prefab.gameObject.SetActive(false);
                Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                TransMgr.Instance.TransCompleted("ShowGuoHuStarAnim");
            });

            // The glow starts at once, in parallel with the star flight.
            this.PlayUserGuoHuIconShine(optionAnimateData, headIconTrans);
        }

    }

    /// <summary>
    /// 播放过胡图标的闪光特效
    /// </summary>
    public void PlayUserGuoHuIconShine(OptionAnimateData optionAnimateData, Transform obj)
    {
        string animationName = "Avatar/Effects/Fx_Guohu_Btn_Glow";
        if (obj != null)
        {
            // The glow is parented to the icon itself and centred on it.
            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab(animationName, obj);

            Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
            prefab.transform.localPosition = Vector3.zero;

            fxObjs.Add(prefab.transform);
            // The glow outlives the 0.5 s star flight and is despawned after 2.8 s.
            AddTimer(Timer.Register(2.8f, () =>
            {
                if (prefab != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                    fxObjs.Remove(prefab.transform);
                }
            }));

        }
    }

    /// <summary>
    /// 播放流局的动画
    /// </summary>
    public void PlayLiuJuFxAnim()
    {
        GameObject parent = mgr.Get("Center").gameObject;
        if (parent != null)
        {
            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Liuju", parent.transform);
            Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
            prefab.transform.localPosition = Vector3.zero;

            fxObjs.Add(prefab.transform);
            // After 1.5 s the completion is reported first, and the effect is despawned in the
            // same callback.
            AddTimer(Timer.Register(1.5f, () =>
            {
                TransMgr.Instance.TransCompleted("ShowLiuJuAnim");
                if (prefab != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                    fxObjs.Remove(prefab.transform);
                }
            }));
        }
    }

    /// <summary>
    ///     播放赖子确定动画
    /// </summary>
    public void ShowLaiziQueDingAnim(List<int> mjValues)
    {
        // With no values, the completion is reported at once so the waiting sequence is not held.
        if (mjValues == null || mjValues.Count <= 0)
        {
            TransMgr.Instance.TransCompleted("ShowLaiziQueDingAnim");
            return;
        }

        GameObject parent = mgr.Get("Center").gameObject;
        if (parent != null)
        {
            GameObject zitiAnim = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Laiziqueding", parent.transform);
            Singleton<UIManager>.instance.SetFxOrder(zitiAnim, 801);
            // The text effect sits screenHeight/2 - 200 above centre, for example 340 on a 1080
            // height.
            zitiAnim.transform.localPosition = new Vector3(0, this.screenHeight / 2 - 200, 0);

            GameObject lightAnim = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Laiziqueding_02", parent.transform);
            Singleton<UIManager>.instance.SetFxOrder(lightAnim, 801);
            lightAnim.transform.localPosition = Vector3.zero;

            List<GameObject> mlList = new List<GameObject>();
            float mScale = 2000;
            // Tile spacing is the tile width times 2400.
            float startX = GameConstDef.MjSize.x * 1200 * 2;
            // Integer division sets the first tile's x. For example, 3 values start at 1 ×
            // spacing, and each placed tile steps one spacing to the right.
            float posX = mjValues.Count / 2 * startX;
            for (int i = 0; i < mjValues.Count; i++)
            {
                // Non-positive values are skipped, but the start x was already computed from the
                // full count.
                if (mjValues[i] > 0)
                {
                    GameObject mj = Singleton<MJResMgr>.instance.GetMJRes(mjValues[i]);
                    mj.transform.SetParent(lightAnim.transform);
                    mj.transform.localScale = new Vector3(mScale, mScale, mScale);
                    mj.transform.localPosition = new Vector3(posX, 0, -50);
                    mj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    posX += startX;
                    
                    // Layer 5 is Unity's built-in UI layer. Only direct children are moved to it,
                    // not deeper descendants.
                    mj.layer = 5;
                    for (int j = 0; j < mj.transform.childCount; j++)
                    {
                        mj.transform.GetChild(j).gameObject.layer = 5;
                    }
                    mlList.Add(mj);
                    // Recorded so that OnReset destroys the tile if a reset happens before it is
                    // returned to MJResMgr.
                    this.recycleObjes.Add(mj.transform);
                }
            }

            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.game_laiziqueding, SoundType.Fx);
            // Only the first value is sent with the "ShowLaiziInfo" notification.
            ApplicationFacade.Instance.SendNotification("ShowLaiziInfo", mjValues[0]);

            fxObjs.Add(zitiAnim.transform);
            fxObjs.Add(lightAnim.transform);

            // After 2.5 s the text is despawned and the tiles fly to the wildcard slot. Only after
            // they arrive are the tiles returned, the light effect despawned and the completion
            // reported.
            AddTimer(Timer.Register(2.5f, () =>
             {
                 if (zitiAnim != null)
                 {
                     Singleton<FXManager>.instance.DespawnFX(zitiAnim.transform);
                     fxObjs.Remove(zitiAnim.transform);
                 }
                 this.PlayMJZoomOutAnim(mlList, () =>
                  {
                      for (int i = 0; i < mlList.Count; i++)
                      {
                          if (mlList[i] != null)
                          {
                              this.recycleObjes.Remove(mlList[i].transform);
                              Singleton<MJResMgr>.instance.DespawnMJ(mlList[i].transform);
                          }
                      }
                      if (lightAnim != null)
                      {
                          Singleton<FXManager>.instance.DespawnFX(lightAnim.transform);
                          fxObjs.Remove(lightAnim.transform);
                      }
                      TransMgr.Instance.TransCompleted("ShowLaiziQueDingAnim");
                  });
             }));
        }
    }

    /// <summary>
    /// Shrinks each tile to half size and moves it to the wildcard slot over 0.5s. The callback
    /// runs once, when the last tile arrives. An empty or null list calls it immediately.
    /// </summary>
    private void PlayMJZoomOutAnim(List<GameObject> mjList, Action callback = null)
    {
        if (mjList == null)
        {
            if (callback != null)
            {
                callback();
            }
            Debug.LogError("PlayMJZoomOutAnim mjList = null");
            return;
        }
        // Tiles move in world space because they sit under the light effect's hierarchy, not under
        // the "laizi_mj" anchor.
        Vector3 startVec = mgr.Get("laizi_mj").gameObject.transform.position;
        if (mjList.Count == 0 && callback != null)
        {
            callback();
        }
        for (int i = 0; i < mjList.Count; i++)
        {
            Vector3 vec = mjList[i].transform.localScale;
            mjList[i].transform.DOScale(vec * 0.5f, 0.5f);
            Tweener move = mjList[i].transform.DOMove(startVec, 0.5f);
            // All tweens last 0.5 s, so attaching the callback to the last move makes it fire when
            // the whole group has finished.
            if (i == mjList.Count - 1)
            {
                move.OnComplete(() =>
                {
                    if (callback != null)
                    {
                        callback();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Returns the first transform named name among check and its active descendants, or null.
    /// GetComponentsInChildren without arguments skips inactive objects.
    /// </summary>
    public Transform GetTransform(Transform check, string name)
    {
        Transform[] list = check.GetComponentsInChildren<Transform>();

        foreach (Transform child in list)
        {
            if (child.name == name)
            {
                return child;
            }
        }

        return null;
    }

    public void ShowInfo(string serviceFee, int maxFan)
    {
        if (info == null)
        {
            // Created once under "TopCenter" and kept in info for later calls.
            info = LGuiGlobal.Mgr.CreateModule(mgr.Get("TopCenter"), "Info", 0, "");
        }
        (info.transform.GetComponent<Canvas>()).sortingLayerName = "UI";
        info.Get("Tx_Consume").GetComponent<LGuiText>().Text = "本场门票消耗" + serviceFee + "金币";
        // maxFan -1 means no cap. For example, serviceFee "5" with maxFan 8 shows the fee line
        // plus a cap of 8.
        if (maxFan == -1)
        {
            info.Get("Tx_Extremity").GetComponent<LGuiText>().Text = "金币不封顶";
        }
        else
        {
            info.Get("Tx_Extremity").GetComponent<LGuiText>().Text = "金币封顶" + maxFan + "倍";
        }
        info.gameObject.SetActive(true);
    }

    public void HideInfo()
    {
        if (info != null)
        {
            info.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 播放聚宝盆动画
    /// </summary>
    public void ShowDragCoinJuBaoPenAnim()
    {
        // The coin effect starts at the seat 0 offset under "BottomLeft".
        GameObject parent = mgr.Get("BottomLeft").gameObject;
        if (parent != null)
        {
            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_UI_Flygold_new", parent.transform);
            Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
            prefab.transform.localPosition = localPosVectors[0];

            fxObjs.Add(prefab.transform);

            // The world-space difference between btn_jubaopen and the effect is added to the
            // effect's local position to get the move target.
            Vector3 targetPos = mgr.Get("btn_jubaopen").gameObject.GetComponent<RectTransform>().position - prefab.GetComponent<RectTransform>().position;

            Vector3 targetLocalPos = prefab.GetComponent<RectTransform>().localPosition + targetPos;

            // The effect moves for 1 s, waits 0.3 s, is despawned, and then
            // "ShowXueZhanBtnIncreaseAnim" is sent. No TransMgr completion is reported here.
            prefab.transform.DOLocalMove(targetLocalPos, 1.0f).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                AddTimer(Timer.Register(0.3f, () =>
                {
                    if (prefab != null)
                    {
                        prefab.gameObject.SetActive(false);
                        Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                        fxObjs.Remove(prefab.transform);
                    }
                    ApplicationFacade.Instance.SendNotification("ShowXueZhanBtnIncreaseAnim");
                }));
            });
        }
    }

    /// <summary>
    /// 展示重逢鸡动画
    /// </summary>
    /// <param name="data"></param>
    public void ShowChongFengJiAnim(ChickenAnimData data)
    {
        // On reconnect the animation is skipped and only the icon notification is sent;
        // "ShowChongFengJiAnim" is not reported on this path.
        if (data.isReconnect)
        {
            ApplicationFacade.Instance.SendNotification("ShowUserChickenIcon", data);
            return;
        }
        // The sound is delayed 0.5 s to line up with the effect.
        AddTimer(Timer.Register(0.5f, () =>
        {
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.game_chongfengji, SoundType.HumanPai, false, true);
        }));

        // After the centre animation and the icon flight, the callback sends "ChickenAnimDone",
        // reports the completion, then asks for the icon, in that order.
        this.PlayChickenAnim(data, "Avatar/Effects/Fx_UI_Zhuoniao_Chongfengji", "Zhuoji_Txt_Chongfengji", () =>
        {
            ApplicationFacade.Instance.SendNotification("ChickenAnimDone");
            TransMgr.Instance.TransCompleted("ShowChongFengJiAnim");
            ApplicationFacade.Instance.SendNotification("ShowUserChickenIcon", data);
        });
    }

    /// <summary>
    /// 展示责任鸡动画
    /// </summary>
    /// <param name="data"></param>
    public void ShowZeRenJiAnim(ChickenAnimData data)
    {
        // Same reconnect shortcut as ShowChongFengJiAnim: only the icon notification is sent.
        if (data.isReconnect)
        {
            ApplicationFacade.Instance.SendNotification("ShowUserChickenIcon", data);
            return;
        }
        // The sound starts 0.4 s after the call.
        AddTimer(Timer.Register(0.4f, () =>
        {
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.game_zerenji, SoundType.HumanPai, false, true);
        }));

        this.PlayChickenAnim(data, "Avatar/Effects/Fx_UI_Zhuoniao_Zerenji", "Fx_UI_Zhuoniao_Zerenji", () =>
        {
            ApplicationFacade.Instance.SendNotification("ChickenAnimDone");
            TransMgr.Instance.TransCompleted("ShowZeRenJiAnim");
            ApplicationFacade.Instance.SendNotification("ShowUserChickenIcon", data);
        });
    }

    /// <summary>
    /// 展示烧鸡动画
    /// </summary>
    /// <param name="data"></param>
    public void ShowShaoJiAnim(ChickenAnimData data)
    {
        // The burn animation plays only if at least one settlement entry has
        // chickenData.shaoJiType equal to 1. Every other path reports "ShowShaoJiAnim" at once.
        RoundResultProxy roundResultProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<RoundResultProxy>();
        if (roundResultProxy != null && roundResultProxy.GetResultData != null)
        {
            RoundResultData roundResultData = roundResultProxy.GetResultData;
            bool isShowShaoJi = false;
            if (roundResultData.infos != null && roundResultData.infos.Count > 0)
            {
                for (int i = 0; i < roundResultData.infos.Count; i++)
                {
                    if (roundResultData.infos[i].settlementDetailData != null && roundResultData.infos[i].settlementDetailData.chickenData != null && roundResultData.infos[i].settlementDetailData.chickenData.shaoJiType == 1)
                    {
                        isShowShaoJi = true;
                        break;
                    }
                }
            }
            if (isShowShaoJi)
            {

                MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.game_shaoji, SoundType.HumanPai, false, true);
                // No fly step, so the completion fires right after the 2 s centre effect.
                this.PlayChickenAnim(data, "Avatar/Effects/Fx_UI_Zhuoniao_Shaoji", "Fx_UI_Zhuoniao_Shaoji", () =>
                {
                    TransMgr.Instance.TransCompleted("ShowShaoJiAnim");
                }, false);

            }
            else
            {
                TransMgr.Instance.TransCompleted("ShowShaoJiAnim");
                return;
            }
        }
        else
        {
            TransMgr.Instance.TransCompleted("ShowShaoJiAnim");
        }
    }

    /// <summary>
    /// Plays the named Animator state on a centre effect placed at (0,120). After 2 s it despawns
    /// the effect and then either flies the icon or calls completeCallback directly.
    /// </summary>
    private void PlayChickenAnim(ChickenAnimData data, string fxName, string animName, Action completeCallback = null, bool isNeedShowFlyAnim = true)
    {
        GameObject parent = mgr.Get("Center").gameObject;
        if (parent != null)
        {
            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab(fxName, parent.transform);
            Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
            Vector3 localPos = new Vector3(0, 120, 0);
            prefab.transform.localPosition = localPos;
            Animator animator = prefab.transform.GetComponent<Animator>();
            animator.Play(animName);

            fxObjs.Add(prefab.transform);
            AddTimer(Timer.Register(2.0f, () =>
            {
                if (prefab != null)
                {
                    Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                    fxObjs.Remove(prefab.transform);
                }
                if (isNeedShowFlyAnim)
                {
                    // The fly step takes over the callback and runs it only when the stars arrive.
                    this.FlyChickenIconAnim(data, completeCallback);
                }
                else
                {
                    if (completeCallback != null)
                    {
                        completeCallback();
                    }
                }
            }));
        }
    }

    /// <summary>
    /// Stars fly for 0.3 s from the seat offset to the "Zhuoji" child of the seat's head icon.
    /// </summary>
    private void FlyChickenIconAnim(ChickenAnimData data, Action completeCallback = null)
    {
        int localSeatId = data.localSeatId - 1;
        string animationName = "Avatar/Effects/Fx_UI_Guohu_Stars";
        Transform parent = mgr.Get(parentNames[localSeatId]).transform;
        Transform playingHeadIcon = mgr.Get(parentNames[localSeatId]).transform.Find("playing_Headicon");
        Transform headIconTrans = playingHeadIcon.Find("Zhuoji");
        // If the icon child is missing, nothing plays and completeCallback is never called, so its
        // notifications and completion are not sent.
        if (playingHeadIcon != null && headIconTrans != null)
        {
            GameObject prefab = Singleton<FXManager>.instance.GetFXPrefab(animationName, parent);
            Singleton<UIManager>.instance.SetFxOrder(prefab, 801);
            prefab.transform.localPosition = localPosVectors[localSeatId];
            Vector3 tLocalPos = headIconTrans.GetComponent<RectTransform>().localPosition;
            Vector3 tParentLocalPos = playingHeadIcon.GetComponent<RectTransform>().localPosition;

            Vector3 targetPos = new Vector3(tParentLocalPos.x + tLocalPos.x, tParentLocalPos.y + tLocalPos.y, tParentLocalPos.z + tLocalPos.z);

            prefab.transform.DOLocalMove(targetPos, 0.3f).SetEase(Ease.InOutSine).OnComplete(() =>
            {
                prefab.gameObject.SetActive(false);
                Singleton<FXManager>.instance.DespawnFX(prefab.transform);
                if (completeCallback != null)
                {
                    completeCallback();
                }
            });

        }
    }

    /// <summary>
    /// Takes the 1-based seat id directly, with no minus one. It returns true when the proxy or the
    /// seat entry is null, or the avatar is flagged as a boy.
    /// </summary>
    private bool IsSeatBoy(int localSeatId)
    {
        GameTableProxy gameTableProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>();
        if (gameTableProxy == null || gameTableProxy.PlayerLocalSeatDic[localSeatId] == null || gameTableProxy.PlayerLocalSeatDic[localSeatId].IsAvatarBoy == true)
        {
            return true;
        }
        return false;
    }
    protected override void InitPanel()
    {
    }

    protected override void RegisterComponent()
    {
    }

    protected override void RegisterMediator()
    {
        // Registers the mediator under UIFXpanelMediatorName, with this panel as its view.
        AddMediator(new UIFXpanelMediator(UIFXpanelMediatorName, this));
    }
}
