/*
 * Drives one player's two hand models through mahjong gesture animations and reports each
 * gesture's end to TransMgr. InitHands must run first: it takes two hand instances from
 * HandResManager, mirrors the left one and collects offset transforms named after AnimType
 * members. Most Play methods cut any running animation, place the right hand at a given position
 * plus that offset and play a clip, often attaching a tile or registering timers. mCurGesData
 * holds the gesture awaiting its report, which ReturnNotify sends once, from a timer, from
 * OnPlayEnd or on interruption. Clear cancels the timers and returns both hands.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;

/**
 * 玩家手势、动作
 * 这个类包在Avatar下,所以localPosition是基于玩家模型的
 */
public class PlayerHands
{
	//====成员变量
	int mHandType;
    /// <summary>
    /// Seat 1 gets extra layer switching: its right hand goes to layer 9 while a tile is inserted
    /// and back to layer 8 afterwards.
    /// </summary>
    int mSeatId = -1;
	/// <summary>
	/// Target for the sliding part of the insert animation, computed in PlayChaPai and used by
	/// ChaPai01 once chapai01A ends.
	/// </summary>
	Vector3 mChaPaiPosLeft;
	//现在的手势数据
	HandGesData mCurGesData;
	/// <summary>
	/// Extra seconds added to the 0.16 s slide in ChaPai01, taken from the insert gesture's
	/// DelayTime.
	/// </summary>
	float chaPaiDelay = 0;

    GameObject rightGo;
    GameObject leftGo;

    /// <summary>
    /// Used as a set: a KaiJi key marks a start-of-game gesture whose HandAction report is still
    /// owed; the stored value is never read.
    /// </summary>
    Dictionary<string, int> mTransMsg = new Dictionary<string, int>();

    public HandHandle LeftHand { get; private set; }
	public HandHandle RightHand { get; private set; }

	/// <summary>
	/// Offset transforms found under the avatar root, keyed by AnimType member name; each Play
	/// method adds one's local position and angles to its target pose.
	/// </summary>
	Dictionary<String, Transform> mHandAnimOffset = new Dictionary<string, Transform>();
    public GameObject Root { get; private set; }

    /// <summary>
    /// Every timer registered by the Play methods, so that Clear can cancel them all.
    /// </summary>
    List<Timer> timers = new List<Timer>();
    public void Clear()
    {
        // Timers are cancelled before the hands are returned, so no 0.2 to 2 s callback fires on a
        // hand that is already back in the pool.
        foreach (var ti in timers)
        {
            ti?.Cancel(false);
        }

        LeftHand.OnReset();
        RightHand.OnReset();
        HandResManager.instance.DespawnHand(rightGo.transform);
        HandResManager.instance.DespawnHand(leftGo.transform);
    }

    string DefaultBoyHand = "Hand_10001";
    string DefaultGirlHand = "Hand_10002";
    /// <summary>
    /// Must be called before any other member, since every Play method and Clear use LeftHand,
    /// RightHand and the offsets gathered here.
    /// </summary>
    public void InitHands(GameObject parent, string handPreName, int handSexType, int seatId)
    {
        Root = parent;
        mSeatId = seatId;
        Array animTypes = Enum.GetNames(typeof(AnimType));
        foreach (string animName in animTypes)
        {
            // Transform.Find with a plain name looks only at direct children, so offset objects
            // must sit directly under the root and carry the exact AnimType member name.
            Transform target = parent.transform.Find(animName);
            if (target != null)
            {
                this.mHandAnimOffset[target.name] = target;
            }
        }

        if (string.IsNullOrEmpty(handPreName))
        {
            // A null or empty name falls back by sex: 0 picks the boy default, any other value the
            // girl default.
            handPreName = handSexType == 0 ? DefaultBoyHand : DefaultGirlHand;
        }
        rightGo = HandResManager.instance.GetHandPrefab(handPreName);
        rightGo.name = "rightHand";
        foreach (var child in rightGo.GetComponentsInChildren<Transform>())
        {
            // Layer 8 is the normal hand layer; SetHandLayer and OnPlayEnd return seat 1's right
            // hand to it after it was switched to 9.
            child.gameObject.layer = 8;
        }

        // Both hands are instances of the same prefab; the left one differs only by the mirrored
        // scale applied below.
        leftGo = HandResManager.instance.GetHandPrefab(handPreName);
        leftGo.name = "leftHand";
        foreach (var child in leftGo.GetComponentsInChildren<Transform>())
        {
            child.gameObject.layer = 8;
        }

        // worldPositionStays false keeps the prefab's local pose relative to the avatar; the left
        // hand is reparented with the default true and is placed locally only later, by
        // PlayEndTuiPai.
        rightGo.transform.SetParent(parent.transform, false);
        RightHand = rightGo.GetComponent<HandHandle>();
        if (RightHand == null)
        {
            RightHand = rightGo.AddComponent<HandHandle>();
        }
        RightHand.mPlayerHands = this;

        leftGo.transform.SetParent(parent.transform);
        // Negative x scale mirrors the right-hand model into a left hand; PlayEndTuiPai reapplies
        // it.
        leftGo.transform.localScale = new Vector3(-1, 1, 1);
        LeftHand = leftGo.GetComponent<HandHandle>();
        if (LeftHand == null)
        {
            LeftHand = leftGo.AddComponent<HandHandle>();
        }
        LeftHand.mPlayerHands = this;

        // Both start hidden; each Play method shows only the hands it uses.
        rightGo.SetActive(false);
        leftGo.SetActive(false);
    }
    /**
     * 动作播放完成回调
     * stateName:动作名
     * hand:（左手/右手）
     **/
    public void OnPlayEnd(string stateName, HandHandle hand, Action onComplete = null)
    {
        // Receives the name of a finished clip. Insert is a chain: chapai01A ends, ChaPai01 slides
        // the hand, OnChaPaiMoveEnd plays chapai01C, and that clip's end falls to the default
        // branch, which hides the hand and sends the pending report. Clips with no case of their
        // own, such as hecha or bugang, also go to default.
        switch (stateName)
        {
            case "kaiji01":
            case "kaiji02":
                hand.Hide();

                // Whichever comes first, this end or the kaijiClick event in OnPlayAnim, removes
                // the key and sends the single HandAction report for the start-of-game gesture.
                if (mTransMsg.ContainsKey(AnimType.KaiJi.ToString()))
                {
                    mTransMsg.Remove(AnimType.KaiJi.ToString());
                    TransMgr.Instance.TransCompleted("HandAction");
                }

                break;
            case "chapai01A":
            case "chapai02A":
                ChaPai01(hand);
                break;
            case "chapai01B":
            case "chapai02B":
                // Seat 1's right hand was moved to layer 9 by PlayChaPai; this puts it back.
                if (this.mSeatId == 1)
                    SetLayer(RightHand.gameObject, 8);
                break;

            case "hupai01":
            case "hupai02":
                hand.Hide();
                break;

            case "gangpai":
                hand.Hide();
                break;

            case "mopai":
                // Puts seat 1's right hand back on layer 8 after PlayMoPai set layer 9.
                SetHandLayer();
                hand.Hide();
                break;
            case "chupai01":
            case "chupai02":
            case "tuipai01":
            case "tuipai02":
            case "buhua":
                hand.Hide();
                break;
            default:
                hand.Hide();
                ReturnNotify();
                break;
        }

        // Runs after the switch for every clip, including those handled by the default branch.
        if (onComplete != null)
            onComplete();
    }

    public void OnPlayAnim(string key)
    {
        // An event inside the clip that can send the KaiJi report before the clip ends; see
        // OnPlayEnd.
        if (key == "kaijiClick")
        {
            if (mTransMsg.ContainsKey(AnimType.KaiJi.ToString()))
            {
                mTransMsg.Remove(AnimType.KaiJi.ToString());
                TransMgr.Instance.TransCompleted("HandAction");
            }
        }
    }

    /**
     * 开局
     * pos:开局时候牌位置
     * 
     **/
    public void PlayKaiJi(Vector3 pos)
    {
        ForceCutAnim();
        SetHandLayer();

        // Marks the HandAction report as owed; the guard keeps a repeated call from throwing on a
        // duplicate key.
        if (!mTransMsg.ContainsKey(AnimType.KaiJi.ToString()))
        {
            mTransMsg.Add(AnimType.KaiJi.ToString(), 0);
        }

        Transform tarTran;
        // Precondition: InitHands found an offset child with this name; the log does not stop the
        // lines below from reading tarTran.
        if (!mHandAnimOffset.TryGetValue(AnimType.KaiJi.ToString(), out tarTran))
        {
            Debug.LogError("PlayKaiJi no found offset!");
        }
        // Target pose is position plus offset: pos (0.1, 0, 0.2) with offset (0, 0.05, -0.1) gives
        // (0.1, 0.05, 0.1); the angles are the offset's own.
        RightHand.transform.localPosition = pos + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles; ;
        RightHand.transform.localScale = Vector3.one;
        RightHand.gameObject.SetActive(true);
        if (mHandType == 0)
        {
            RightHand.Play("kaiji01");
        }
        else
        {
            RightHand.Play("kaiji02");
        }
    }

    /**
     * 出牌
     * @@ params ChuPaiHandGes handGesData
     **/
    public void PlayChuPai(HandGesData handGesData)
    {
        // Cutting first reports any gesture still pending, before mCurGesData is replaced below
        // and its report would be lost.
        ForceCutAnim();

        SetHandLayer();
        mCurGesData = handGesData;
        Vector3 pos = handGesData.PosLeft;
        int mjInfo = handGesData.MjData;
        RightHand.Show();
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.ChuPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayChuPai no found offset!");
        }
        RightHand.transform.localPosition = pos + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        RightHand.transform.localScale = Vector3.one;

        // The tile is attached to the hand at local zero with shadows off, so the hand animation
        // carries it.
        GameObject go = MJResMgr.instance.GetMJRes(mjInfo);
        go.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.None);
        RightHand.SetMJ(go.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale,
            GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
        go.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));

        if (mHandType == 0)
        {
            RightHand.Play("chupai01", handGesData.onComplete);
        }
        else
        {
            RightHand.Play("chupai02", handGesData.onComplete);
        }
        bool isBoy = handGesData.isBoy;
        // MjData doubles as the voice SoundName, so tile values and sound ids must line up.
        SoundManager.Instance.PlaySound((SoundName)handGesData.MjData, SoundType.HumanPai, true, isBoy);
        SoundManager.Instance.PlaySound(SoundName.Chupai, SoundType.Fx, false, true);

        // Fallback at 0.4 s that hides the tile and reports even if the clip's end never arrives.
        // It does nothing if a newer gesture has replaced mCurGesData; if the report was already
        // sent, ReturnNotify finds null and only the tile is hidden.
        timers.Add(Timer.Register(0.4f, () =>
        {
            if (mCurGesData != null && mCurGesData != handGesData)
                return;
            RightHand.HideMj();
            //这里也要做个保险，有可能出牌动画没播放完就做打出牌的动作了,没做播放动画而已
            ReturnNotify();
        }));
    }

    /**带鸟出牌**/
    public void PlayZhaniao(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        mCurGesData = handGesData;
        Vector3 pos = handGesData.PosLeft;
        RightHand.Show();
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.ChuPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayChuPai no found offset!");
        }

        RightHand.transform.localPosition = pos + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        RightHand.transform.localScale = Vector3.one;

        // The loop exits after its first pass, so only birdTiles[0] is attached, at x offset 0; an
        // empty list attaches no tile.
        for(int i=0; i<handGesData.birdTiles.Count; i++)
        {
            GameObject go = MJResMgr.instance.GetMJRes(handGesData.birdTiles[i]);
            go.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.None);
            RightHand.SetMJ(go.transform);
            go.transform.localPosition = Vector3.zero + new Vector3(i * GameConstDef.OpenlyMjSize.x, 0, 0);
            go.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
            go.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            break;
        }

        // Always the 01 clip here, whatever mHandType is.
        RightHand.Play("chupai01", handGesData.onComplete);

        SoundManager.Instance.PlaySound(SoundName.Chupai, SoundType.Fx, false, true);
        // Unlike PlayChuPai's timer there is no check for a newer gesture, so at 0.4 s it hides
        // the right hand's tile and reports whatever gesture is then current.
        timers.Add(Timer.Register(0.4f, () =>
        {
            RightHand.HideMj();//这里也要做个保险，有可能出牌动画没播放完就做打出牌的动作了,没做播放动画而已
            ReturnNotify();
        }));
    }

    /**
     * 喝茶
     * pos:播放位置
     **/
    public void PlayHeCha(HandGesData handGesData)
    {
        // Emotes do not cut a running action: they do nothing while RightHand.IsEndCalled is
        // false, and they are placed at PosRight with the emote's own offset.
        if (!RightHand.IsEndCalled)
            return;

        SetHandLayer();
        mCurGesData = handGesData;
        Vector3 pos = handGesData.PosRight;
        int mjInfo = handGesData.MjData;
        RightHand.Show();
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.HeCha.ToString(), out tarTran))
        {
            Debug.LogError("PlayChuPai no found offset!");
        }
        RightHand.transform.localPosition = pos + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        RightHand.transform.localScale = Vector3.one;

        // A new cup is instantiated from Resources on each call and handed to SetMJ in place of a
        // tile.
        GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Avatar/Models/Cup"));
        RightHand.SetMJ(go.transform, true);
        // hecha has no case in OnPlayEnd, so its end hides the hand and sends this gesture's
        // report through the default branch.
        RightHand.Play("hecha", handGesData.onComplete);
    }

    /**
     * 愤怒
     * pos:播放位置
     **/
    public void PlayFenNu(HandGesData handGesData)
    {
        if (!RightHand.IsEndCalled)
            return;

        SetHandLayer();
        mCurGesData = handGesData;
        Vector3 pos = handGesData.PosRight;
        int mjInfo = handGesData.MjData;
        RightHand.Show();
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.FenNu.ToString(), out tarTran))
        {
            Debug.LogError("PlayChuPai no found offset!");
        }
        RightHand.transform.localPosition = pos + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        RightHand.transform.localScale = Vector3.one;

        // Ends through OnPlayEnd's default branch, like the other emotes.
        RightHand.Play("fennu", handGesData.onComplete);
    }

    /**
     * 点赞
     * pos:播放位置
     **/
    public void PlayDianZan(HandGesData handGesData)
    {
        if (!RightHand.IsEndCalled) return;

        SetHandLayer();
        mCurGesData = handGesData;
        Vector3 pos = handGesData.PosRight;
        int mjInfo = handGesData.MjData;
        RightHand.Show();
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.DianZan.ToString(), out tarTran))
        {
            Debug.LogError("PlayChuPai no found offset!");
        }
        RightHand.transform.localPosition = pos + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        RightHand.transform.localScale = Vector3.one;

        RightHand.Play("zanmei", handGesData.onComplete);
    }

    /**
     * 催牌
     * pos:播放位置
     **/
    public void PlayCuiPai(HandGesData handGesData)
    {
        if (!RightHand.IsEndCalled) return;

        SetHandLayer();
        mCurGesData = handGesData;
        Vector3 pos = handGesData.PosRight;
        int mjInfo = handGesData.MjData;
        RightHand.Show();
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.CuiPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayChuPai no found offset!");
        }
        RightHand.transform.localPosition = pos + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        RightHand.transform.localScale = Vector3.one;

        RightHand.Play("cuipai", handGesData.onComplete);
    }

    /**
     * 强行终止动作
     **/
    void ForceCutAnim()
    {
        // Stops and hides both hands, then reports the interrupted gesture, so whatever waits on
        // its TransMgr notify is not left waiting once mCurGesData is overwritten.
        RightHand.Stop();
        RightHand.Hide();
        LeftHand.Stop();
        LeftHand.Hide();
        ReturnNotify();
    }

    /**
     * 有通知返回通知，没有返回手事件完成
     * 
     **/
    void ReturnNotify()
    {
        // Sends the pending report at most once per gesture: mCurGesData is cleared before
        // TransCompleted runs, so later timers and clip ends find null and send nothing. A null
        // CompleteNotify falls back to HandAction.
        if (mCurGesData != null)
        {
            string notify = mCurGesData.CompleteNotify;
            mCurGesData = null;

            //代表上一个动作执行完成
            if (notify != null)
            {
                TransMgr.Instance.TransCompleted(notify);
            }
            else
            {
                TransMgr.Instance.TransCompleted("HandAction");
            }
        }
    }

    /**
     * 推牌
     * @@ params TuiPaiHandGes handGesData
     **/
    public void PlayTuiPai(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        RightHand.Show();

        mCurGesData = handGesData;
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.TuiPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayTuiPai no found offset!");
        }
        RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        RightHand.transform.localScale = Vector3.one;

        GameObject go = MJResMgr.instance.GetMJRes(handGesData.MjData);
        // Kept for the 0.4 s timer, which turns the shadow on partway through the clip.
        MJItem mMJItem = go.GetComponent<MJItem>();
        mMJItem.SetShadowMode(MJItem.MJItemShadow.None);
        RightHand.SetMJ(go.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale,
            GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
        go.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));

        if (mHandType == 0)
        {
            RightHand.Play("tuipai01", handGesData.onComplete);
        }
        else
        {
            RightHand.Play("tuipai02", handGesData.onComplete);
        }

        bool isBoy = handGesData.isBoy;
        SoundManager.Instance.PlaySound((SoundName)handGesData.MjData, SoundType.HumanPai, true, isBoy);
        SoundManager.Instance.PlaySound(SoundName.Chupai, SoundType.Fx, false, true);

        // 推出时，因为动画报错问题，动画使用了环绕而不是销毁。推出动画前的时间麻将还是不能被看见的状态，后面才可见
        // 在这里通过计时器将阴影设置为可见。 如编写可轻松修改动画后，可该回UP销毁动画
        timers.Add(Timer.Register(0.4f, () =>
        {
            mMJItem.SetShadowMode(MJItem.MJItemShadow.Up); //先开阴影
        }));

        // At 0.95 s, unless a newer gesture took over, hides the tile and sends the report.
        timers.Add(Timer.Register(0.95f, () =>
        {
            if (mCurGesData != null && mCurGesData != handGesData)
                return;
            RightHand.HideMj();//这里也要做个保险，有可能出牌动画没播放完就做打出牌的动作了
            ReturnNotify();
        }));
    }

    /**
     * 插牌
     * @@ params ChaPaiHandGes handGesData
     **/
    public void PlayChaPai(HandGesData handGesData)
	{
		//检测如果动作在执行则强行终止
		ForceCutAnim();

		// There is no SetHandLayer call here, because seat 1 is switched to layer 9 below instead.
		RightHand.Show();
		// DelayTime lengthens the later slide in ChaPai01; for example, 0.1 gives 0.16 + 0.1 =
		// 0.26 s.
		chaPaiDelay = handGesData.DelayTime;
		mCurGesData = handGesData;
		Transform tarTran;
		if (!mHandAnimOffset.TryGetValue(AnimType.ChaPai.ToString(), out tarTran))
		{
			Debug.LogError("PlayChaPai no found offset!");
		}
		// The left target for the slide is stored now; the hand itself starts at PosRight.
		mChaPaiPosLeft = handGesData.PosLeft + tarTran.localPosition;
		
		//这里因为插牌是两个位置,右手直接放右边,左手的时候才偏移
		RightHand.transform.localPosition = handGesData.PosRight + tarTran.localPosition;
		RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
		RightHand.transform.localScale = Vector3.one;

		GameObject go = MJResMgr.instance.GetMJRes(handGesData.MjData, false, new Vector3(0, 0, 0),mSeatId);
        go.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.None);
        RightHand.SetMJ(go.transform);
		go.transform.localPosition = Vector3.zero;
		// The tile here takes MJScale rather than the OpenlyMJScale used by the discard gestures.
		go.transform.localScale = Vector3.one * GameConstDef.MJScale;
		go.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));

		if (mSeatId == 1)
			SetLayer(RightHand.gameObject, 9);

        if (mHandType == 0)
		{
			// No callback is passed: completion comes from the chapai01C end in OnPlayEnd, and
			// handGesData.onComplete is not passed on.
			RightHand.Play("chapai01A", null);
		}
		else
		{
			RightHand.Play("chapai02A", null);
		}
	}

    private void ChaPai01(HandHandle hand)
    {
        // Tweens only the x coordinate toward mChaPaiPosLeft: with x going from 0.3 to -0.2 and a
        // delay of 0.1, y and z stay put over 0.26 s, then OnChaPaiMoveEnd plays the closing clip.
        DOTween.To(() => hand.transform.localPosition, x => hand.transform.localPosition = x, mChaPaiPosLeft, 0.16f + chaPaiDelay)
            .SetOptions(AxisConstraint.X)
            .OnComplete(() => { OnChaPaiMoveEnd(hand); });
    }

    private void OnChaPaiMoveEnd(HandHandle hand)
    {
        if (mHandType == 0)
        {
            hand.Play("chapai01C", null);
        }
        else
        {
            hand.Play("chapai02C", null);
        }
    }

    /**
     * 取消所有动画的回调
     **/
    public void UnRegisterAllAnim()
    {
        LeftHand.UnRegisterAllAnimCallBack();
		RightHand.UnRegisterAllAnimCallBack();
    }

    /**
     * 播放底牌、横牌
     * @@ params PlayEndTuiPai handGesData
     **/
    public void PlayEndTuiPai(Vector3 posRight, Vector3 posLeft)
    {
        ForceCutAnim();
        SetHandLayer();

        // Reported straight away rather than at a clip end; mCurGesData stays null after
        // ForceCutAnim, so the hupai ends only hide the hands.
        TransMgr.Instance.TransCompleted("HandAction");

        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.EndTuiPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayEndTuiPai no found offset!");
        }

        RightHand.transform.localPosition = posRight + tarTran.localPosition;
        RightHand.transform.localScale = Vector3.one;
        // Angles are reset to zero here; the offset contributes position only.
        RightHand.transform.localEulerAngles = Vector3.zero;

        LeftHand.transform.localPosition = posLeft + tarTran.localPosition;
        // The left scale is reapplied so the left hand stays a mirror of the right.
        LeftHand.transform.localScale = new Vector3(-1, 1, 1);
        LeftHand.transform.localEulerAngles = Vector3.zero;

        RightHand.Show();
        LeftHand.Show();

        if (mHandType == 0)
        {
            RightHand.Play("hupai01");
            LeftHand.Play("hupai01");
        }
        else
        {
            RightHand.Play("hupai02");
            LeftHand.Play("hupai02");
        }
    }

    /**
     * 播放杠牌
     * @@ params GangPaiHandGes handGesData
     **/
    public void PlayGangPai(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        RightHand.Show();

        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.GangPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayEndTuiPai no found offset!");
        }

        RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition;
        RightHand.transform.localScale = Vector3.one;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;

        // Reported as soon as the clip starts, and no gesture is recorded, so the clip's end only
        // hides the hand.
        RightHand.Play("gangpai");
        TransMgr.Instance.TransCompleted("HandAction");

    }

    /**
     * 播放补杠
     * @@ params PlayBuGang handGesData
     **/
    public void PlayBuGang(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        RightHand.Show();

        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.BuGang.ToString(), out tarTran))
        {
            Debug.LogError("PlayBuGang no found offset!");
        }

        RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition;
        RightHand.transform.localScale = Vector3.one;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;

        // The report is sent here, so no gesture stays pending for the bugang end to report.
        RightHand.Play("bugang");
        TransMgr.Instance.TransCompleted("HandAction");
    }

    /**
     * 播放摸牌
     * @@ params PlayMoPai handGesData
     **/
    public void PlayMoPai(HandGesData handGesData)
    {
        ForceCutAnim();
        RightHand.Show();

        mCurGesData = handGesData;
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.MoPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayMoPai no found offset!");
        }

        // Devices reported as curved or as having a bottom bar get the hand raised by 0.02 on y.
        if (MonoSingleton<DeviceInfoManager>.Instance.IsCurvedScreen() || MonoSingleton<DeviceInfoManager>.Instance.IsBottomBar())
        {
            RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition + new Vector3(0, 0.02f, 0);
        }
        else
        {
            RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition;
        }

        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;
        // The hand itself is scaled by MJScale, so the tile below keeps scale one and inherits
        // that size.
        RightHand.transform.localScale = Vector3.one * GameConstDef.MJScale;

        GameObject go = MJResMgr.instance.GetMJRes(handGesData.MjData, true);
        go.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.None);
        RightHand.SetMJ(go.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        // Layer 9 is applied for every seat; the mopai end in OnPlayEnd then calls SetHandLayer.
        SetLayer(RightHand.gameObject, 9);


        RightHand.Play("mopai");

        // mopai's end does not report, so this 2 s timer or a later cut sends the report. It
        // returns when another gesture is current, and also when mCurGesData is null, since null
        // no longer equals handGesData.
        timers.Add(Timer.Register(2f, () =>
        {
            if (mCurGesData != handGesData)
                return;
            ReturnNotify();
        }));
    }

    /**
     * 播放胡牌
     * @@ params PlayHuPai handGesData
     **/
    public void PlayHuPai(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        RightHand.Show();
        mCurGesData = handGesData;
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.HuPai.ToString(), out tarTran))
        {
            Debug.LogError("PlayMoPai no found offset!");
        }
        RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition;
        RightHand.transform.localScale = Vector3.one;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;

        GameObject go = MJResMgr.instance.GetMJRes(handGesData.MjData);
        RightHand.SetMJ(go.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one * GameConstDef.MJScale;
        go.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        if (handGesData.IsSetAlpha)
        {
            MJResMgr.instance.SetToAlphaMat(go);
        }

        // Uses the discard clips, whose end only hides the hand, so the timer below sends the
        // report.
        if (mHandType == 0)
        {
            RightHand.Play("chupai01");
        }
        else
        {
            RightHand.Play("chupai02");
        }

        //为了响应好一点,播放位置出牌动画一半的时候通知手事件完成
        timers.Add(Timer.Register(0.25f, () =>
        {
            // There is no identity check: at 0.25 s it reports whichever gesture is then current.
            ReturnNotify();
        }));
    }

    /**
     * 播放补花
     **/
    public void PlayBuFlowers(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        RightHand.Show();

        mCurGesData = handGesData;
        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.BuFlowers.ToString(), out tarTran))
        {
            Debug.LogError("PlayBuFlowers no found offset!");
        }
        RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition;
        RightHand.transform.localScale = Vector3.one;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;

        RightHand.Play("buhua");
        //播放补花牌型音效
        bool isBoy = handGesData.isBoy;
        SoundManager.Instance.PlaySound(SoundName.buhua, SoundType.HumanPai, true, isBoy);

        // buhua's end only hides the hand, so this 0.2 s timer is what sends the report.
        timers.Add(Timer.Register(0.2f, () =>
        {
            ReturnNotify();
        }));
    }

    /**
     * 播放换三张动作
     * @@ params PlayHSZPut handGesData
     **/
    public void PlayHSZPut(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        RightHand.Show();

        Transform tarTran;
        if (!mHandAnimOffset.TryGetValue(AnimType.HSZPut.ToString(), out tarTran))
        {
            Debug.LogError("PlayHSZPut no found offset!");
        }
        // Positioned from the offset alone; handGesData supplies nothing and no gesture is
        // recorded.
        RightHand.transform.localPosition = tarTran.localPosition;
        RightHand.transform.localScale = Vector3.one;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;

        if (mHandType == 0)
        {
            RightHand.Play("huansanzhang01");
        }
        else
        {
            RightHand.Play("huansanzhang02");
        }
        SoundManager.Instance.PlaySound(SoundName.Chupai, SoundType.Fx, false, true);
    }

    /**
     * 播放买马
     * @@ params PlayMaiMa handGesData
     **/
    public void PlayMaiMa(HandGesData handGesData)
    {
        ForceCutAnim();
        SetHandLayer();
        RightHand.Show();

        mCurGesData = handGesData;
        Transform tarTran;
        // Reuses the BuFlowers offset and the buhua clip, with the same 0.2 s report.
        if (!mHandAnimOffset.TryGetValue(AnimType.BuFlowers.ToString(), out tarTran))
        {
            Debug.LogError("PlayMaiMa no found offset!");
        }
        RightHand.transform.localPosition = handGesData.PosLeft + tarTran.localPosition;
        RightHand.transform.localScale = Vector3.one;
        RightHand.transform.localEulerAngles = Vector3.zero + tarTran.localEulerAngles;

        RightHand.Play("buhua");

        timers.Add(Timer.Register(0.2f, () =>
        {
            ReturnNotify();
        }));
    }

    public void SetHandLayer()
    {
        // Only touches seat 1; the layer test on the root skips the walk over children when the
        // root already reads layer 8.
        if (mSeatId == 1 && RightHand.gameObject.layer != 8)
        {
            SetLayer(RightHand.gameObject, 8);
        }
    }

    public void SetLayer(GameObject go, int layer)
    {
        // GetComponentsInChildren returns go itself and its active descendants; inactive children
        // keep their layer.
        Transform[] tran = go.GetComponentsInChildren<Transform>();
        foreach (var child in tran)
        {
            child.gameObject.layer = layer;
        }
    }
}
