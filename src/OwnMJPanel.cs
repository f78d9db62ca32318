/*
 * Routes hand-tile operations for four seats to per-seat hand handlers. In two-versus-two games it
 * also repeats the operations aimed at seat 3 on a separate friend-tiles handler. InitPanel builds
 * the seat list from child objects, indexed by local seat minus one. OnReset resets every handler
 * and restores the self seat's "Special" transform from static defaults captured on first
 * initialisation. Incoming events carry a local seat number from 1 to 4 that picks the handler,
 * and many methods then report a named step as completed through TransMgr, some at once and some
 * after a timer delay.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 麻将手牌 
/// </summary>
public class OwnMJPanel : Panel
{
    /// <summary>
    /// Name under which the OwnMJMediator is registered in RegisterMediator.
    /// </summary>
    public const string OwnMJPanelMediatorName = "OwnMJPanelMediator";

    /// <summary>
    /// Four handlers: index 0 is the self hand (seat 1, SelfOwnHandHandler), and indices 1 to 3 are
    /// seats 2 to 4 (OtherOwnHandHandler); every lookup uses local seat minus one, so a seat of 0
    /// or above 4 goes out of range.
    /// </summary>
    public List<OwnHandHandlerBase> mjOwnHandsList;

    /// <summary>
    /// Created lazily by InitTwoVsTwoHandler and null until then, so each mirrored call checks it
    /// before use.
    /// </summary>
    private TwoVsTwoHandHandler m2v2OwnHands = null;

    /// <summary>
    /// Static, so the first panel to run InitNode captures the self seat's "Special" rotation,
    /// position and scale, and every later InitNode, including the one from OnReset, writes those
    /// same values back.
    /// </summary>
    static Vector3? OwnRotDefault;
    static Vector3? OwnSpecialPos;
    static Vector3? OwnSpecialScal;

    /// <summary>
    /// List index of the seat whose operations are mirrored to the friend handler: index 2, which
    /// is local seat 3. GrayTwoHandlerQueColorCard also uses it to index the que-colour list.
    /// </summary>
    private int m2v2TargetIndex = 2;

    public TwoVsTwoHandHandler GetTwoVsTwoHandler
    {
        get
        {
            return m2v2OwnHands;
        }
    }

    /// <summary>
    /// Takes a local seat from 1 to 4; for example, seat 2 reads the count from list index 1.
    /// </summary>
    public int GetMjListCount(int localSeatID)
    {
        return mjOwnHandsList[localSeatID - 1].mjItemList.Count;
    }

    protected override void InitPanel()
    {
        // The self handler must be added first so that index 0 is seat 1, because AdjustOwnMJPos,
        // InitNode and the self-only methods all read index 0.
        mjOwnHandsList = new List<OwnHandHandlerBase>();

        SelfOwnHandHandler selfOwnCard = transform.Find("OwnMahjongChild_1").gameObject.AddComponent<SelfOwnHandHandler>();
        selfOwnCard.SeatId = 1;
        mjOwnHandsList.Add(selfOwnCard);

        // i runs from 1 to 3, finding children OwnMahjongChild_2 to OwnMahjongChild_4 and
        // assigning seat ids 2 to 4.
        for (int i = 1; i < 4; i++)
        {
            OtherOwnHandHandler otherOwnCard = transform.Find("OwnMahjongChild_" + (1 + i)).gameObject.AddComponent<OtherOwnHandHandler>();
            otherOwnCard.SeatId = 1 + i;
            mjOwnHandsList.Add(otherOwnCard);
        }

        // Adjusting before InitNode means that, on the first run, the raised position becomes the
        // stored default that InitNode and later resets restore.
        AdjustOwnMJPos();
        InitNode();
    }

    public void InitTwoVsTwoHandler()
    {
        // The component is added only once; repeated calls keep the existing handler.
        if(m2v2OwnHands == null)
        {
            // GameObject.Find searches the whole scene, not just this panel's children.
            m2v2OwnHands = GameObject.Find("Friend_tiles").gameObject.AddComponent<TwoVsTwoHandHandler>();
            // The seat id is m2v2TargetIndex + 1 = 3, matching the seat whose events are mirrored.
            m2v2OwnHands.GetComponent<TwoVsTwoHandHandler>().SeatId = m2v2TargetIndex + 1;
        }
    }

    public void ResetFriendHandlerTiles()
    {
        if(GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.ResetFriendHandlerTiles();
        }
    }

    /// <summary>
    /// Raises the self hand's "Special" node by 0.02 units on Y when the device reports a curved
    /// screen or a bottom bar.
    /// </summary>
    private void AdjustOwnMJPos()
    {
        //适配凹面屏
        Transform tSpecial = mjOwnHandsList[0].transform.Find("Special");
        Vector3 v3Ori = tSpecial.localPosition;
        if (MonoSingleton<DeviceInfoManager>.Instance.IsCurvedScreen() || MonoSingleton<DeviceInfoManager>.Instance.IsBottomBar())
        {
            tSpecial.localPosition = new Vector3(v3Ori.x, v3Ori.y + 0.02f, v3Ori.z);
        }
    }

    /// <summary>
    /// Captures the self hand's "Special" rotation, position and scale once into the static fields,
    /// then writes them back. After GameOverResetMJs sets that node to the identity transform, this
    /// restores its layout.
    /// </summary>
    void InitNode()
    {
        Transform tSpecial = mjOwnHandsList[0].transform.Find("Special");
        if (!OwnRotDefault.HasValue)
        {
            OwnRotDefault = tSpecial.localEulerAngles;
        }
        if (!OwnSpecialPos.HasValue)
        {
            OwnSpecialPos = tSpecial.localPosition;
        }
        if (!OwnSpecialScal.HasValue)
        {
            OwnSpecialScal = tSpecial.localScale;
        }
        tSpecial.localEulerAngles = new Vector3(OwnRotDefault.Value.x, OwnRotDefault.Value.y, OwnRotDefault.Value.z);
        tSpecial.localScale = new Vector3(OwnSpecialScal.Value.x, OwnSpecialScal.Value.y, OwnSpecialScal.Value.z);
        tSpecial.localPosition = new Vector3(OwnSpecialPos.Value.x, OwnSpecialPos.Value.y, OwnSpecialPos.Value.z);
    }

    protected override void InitDataAndSetComponentState()
    {

    }

    protected override void RegisterComponent()
    {

    }
    /// <summary>
    /// 居中自己的手牌
    /// </summary>
    public void CenterOwnMjPosi(float leftAnchor, float rightAnchor, bool haveRecom)
    {
        mjOwnHandsList[0].GetComponent<SelfOwnHandHandler>().CenterMjParent(leftAnchor, rightAnchor, haveRecom);
    }

    /// <summary>
    /// 最佳摸牌播放动画
    /// </summary>
    public void PlayAfterFaiPaiAnim(bool isFast)
    {
        // The self hand always plays the animation, while the friend handler plays it only once
        // InitTwoVsTwoHandler has created it.
        mjOwnHandsList[0].GetComponent<SelfOwnHandHandler>().PlayAfterFaiPaiAnim(isFast);

        if(GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.PlayAfterFaiPaiAnim(isFast);
        }
    }

    public void QiMJ(MJQiData mjQiData)
    {
        Transform parent = transform.Find("OwnMahjongChild_" + mjQiData.seat + "/Special/MjParent").transform;
        mjOwnHandsList[mjQiData.seat - 1].QiMJ(mjQiData);

        // Mirrors only when the event's seat is 3 (index 2) and the friend handler exists; the
        // same test guards each mirrored call below.
        if(mjQiData.seat - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.QiMJ(mjQiData);
        }
    }

    public void CountOneMjLenRatio()
    {
        // Logs and returns when the self slot is null instead of calling through it.
        if (mjOwnHandsList[0] == null)
        {
            UnityEngine.Debug.LogError("mjOwnHandsList[0] is null");
            return;
        }

        (mjOwnHandsList[0] as SelfOwnHandHandler).CountOneMjLenRatio();
    }

    /// <summary>
    /// 根据位置重新生成麻将
    /// </summary>
    public void ReconnectSpawnMJ(MJInHandData mJInHandData)
    {
        Transform parent = transform.Find("OwnMahjongChild_" + mJInHandData.localSeat + "/Special/MjParent").transform;
        // Rebuilds the seat's hand from the given data; data for seat 3 is also rebuilt on the
        // friend handler.
        mjOwnHandsList[mJInHandData.localSeat - 1].Spawn(mJInHandData);

        if(mJInHandData.localSeat - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.Spawn(mJInHandData);
        }
    }

    /// <summary>
    /// 结算后 其他人的生成的牌
    /// </summary>
    public void RoundResultSpawnMJ(MJInHandData mJInHandData)
    {
        Transform parent = transform.Find("OwnMahjongChild_" + mJInHandData.localSeat + "/Special/MjParent").transform;

        //生成除自己以外的麻将

        (mjOwnHandsList[mJInHandData.localSeat - 1] as OtherOwnHandHandler).RoundResultChangeTiles(mJInHandData);
    }

    /// <summary>
    /// 整理牌
    /// </summary>
    public void SortMJ(int seat)
    {
        // Re-lays out the seat's hand, and for seat 3 the friend handler's hand as well, before
        // completion is reported with no delay.
        mjOwnHandsList[seat - 1].AdpMJPos(true, false);
        if(seat - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.AdpMJPos(true, false);
        }

        TransMgr.Instance.TransCompleted("SortMj");
    }

    /// <summary>
    /// 删除牌
    /// </summary>
    /// <param name="disCardsOwnData"></param>
    public void DeleteMJ(DisCardsOwnData disCardsOwnData)
    {
        OwnHandHandlerBase ownCard = mjOwnHandsList[disCardsOwnData.localSeatId - 1];

        // A single index takes DeleteMJ; any other count, including zero, takes DeleteMJs with the
        // isHSZ flag. For example, a list of three indices goes to DeleteMJs.
        if (disCardsOwnData.mjIndexList.Count == 1)
        {
            ownCard.DeleteMJ(disCardsOwnData.mjIndexList[0], disCardsOwnData.isContainFist);
        }
        else
        {
            ownCard.DeleteMJs(disCardsOwnData.mjIndexList, disCardsOwnData.isHSZ, disCardsOwnData.isContainFist);
        }

        // The friend handler repeats the same single-or-many branch for seat 3.
        if(disCardsOwnData.localSeatId - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            if (disCardsOwnData.mjIndexList.Count == 1)
            {
                GetTwoVsTwoHandler.DeleteMJ(disCardsOwnData.mjIndexList[0], disCardsOwnData.isContainFist);
            }
            else
            {
                GetTwoVsTwoHandler.DeleteMJs(disCardsOwnData.mjIndexList, disCardsOwnData.isHSZ, disCardsOwnData.isContainFist);
            }
        }

        TransMgr.Instance.TransCompleted("DeleteOwnOneCard");
    }

    /// <summary>
    /// 删除花牌
    /// </summary>
    public void DeleteHuaMJs(DisCardsOwnData disCardsOwnData)
    {
        // Flower deletion is not mirrored to the friend handler.
        mjOwnHandsList[disCardsOwnData.localSeatId - 1].DeleteHuaMJs(disCardsOwnData.mjIndexList);

        TransMgr.Instance.TransCompleted("DeleteOwnHuaCard");
    }

    /// <summary>
    /// 多个玩家删除牌
    /// </summary>
    /// <param name="disCardsOwnData"></param>
    public void MutilDeleteHuaMJs(MutilDisCardsOwnData disCardsOwnData)
    {
        // Both the per-seat deletions and the completion report run only after a 0.1 s timer
        // registered with this panel. Each entry picks its own seat's handler.
        AddTimer(Timer.Register(0.1f,()=>
        {
            for (int i = 0; i < disCardsOwnData.discardList.Count; i++)
            {
                mjOwnHandsList[disCardsOwnData.discardList[i].localSeatId - 1].DeleteHuaMJs(disCardsOwnData.discardList[i].mjIndexList);
            }

            TransMgr.Instance.TransCompleted("MutilDeleteOwnHuaCard");
        },null,false,false,null,false));
    }

    /// <summary>
    /// 排列牌
    /// </summary>
    /// <param name="disCardsOwnData"></param>
    public void ArrangeMJ(DisCardsOwnData disCardsOwnData)
    {
        // Unlike SortMJ, this reports no completion.
        mjOwnHandsList[disCardsOwnData.localSeatId - 1].ArrangeMJ(disCardsOwnData.isRecommendSort);

        if(disCardsOwnData.localSeatId - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.ArrangeMJ(disCardsOwnData.isRecommendSort);
        }
    }

    /// <summary>
    /// 排列牌
    /// </summary>
    /// <param name="disCardsOwnData"></param>
    public void TwoVsTwoArrangeMJ(DisCardsOwnData disCardsOwnData)
    {
        // Only the friend handler is touched, and completion is reported whether or not it ran.
        if (disCardsOwnData.localSeatId - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.AdpMJPos(true, disCardsOwnData.isRecommendSort);
        }

        TransMgr.Instance.TransCompleted("TwoVsTwoArrangeMJ");
    }

    /// <summary>
    /// 将手牌中指定的麻将放置到手牌第一位
    /// </summary>
    /// <param name="disCardsOwnData"></param>
    public void ArrangeInsertMJ(DisCardsOwnData disCardsOwnData)
    {
        // Forwards to the seat's handler and, for seat 3, to the friend handler with the same
        // recommend-sort flag.
        mjOwnHandsList[disCardsOwnData.localSeatId - 1].ArrangeInsertMJ(disCardsOwnData.isRecommendSort);

        if(disCardsOwnData.localSeatId - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.ArrangeInsertMJ(disCardsOwnData.isRecommendSort);
        }
    }

    /// <summary>
    /// 摸一张牌
    /// </summary>
    public void DrawMJ(HandMJData handMJData)
    {
        mjOwnHandsList[handMJData.localSeat - 1].DrawMJ(handMJData);

        if(handMJData.localSeat - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.DrawMJ(handMJData);
        }
    }

    /// <summary>
    /// 补花
    /// </summary>
    public void BuFlowersMJ(List<BuFlowerMjData> data)
    {
        // Each entry picks its seat's handler, and none are mirrored. Completion fires 0.35 s
        // later whatever the number of entries, including none.
        for (int i = 0; i < data.Count; i++)
        {
            mjOwnHandsList[data[i].localSeatId - 1].BuFlowersMJ(data[i]);
        }

        AddTimer(Timer.Register(0.35f, () =>
        {
            TransMgr.Instance.TransCompleted("DrawFlowersMJs");
        }));
    }

    public void SetAllMjClickStatus(bool flag)
    {
        // This always targets the self hand, whatever seat is involved.
        mjOwnHandsList[0].GetComponent<SelfOwnHandHandler>().SetAllMjClickStatus(flag);

        TransMgr.Instance.TransCompleted("SetAllMjClickStatus");
    }

    /// <summary>
    /// 显示胡牌状态
    /// </summary>
    /// <param name="handMJData"></param>
    public void SetWinStatus(HandMJData handMJData)
    {
        mjOwnHandsList[handMJData.localSeat - 1].SetWinStatus();

        if(handMJData.localSeat - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.SetWinStatus();
        }
    }

    /// <summary>
    /// 设置多个玩家胡牌
    /// </summary>
    public void SetMultiPlayerWinStatus(HandMJData handMJData)
    {
        // An empty list skips both the win updates and the completion report.
        if (handMJData.localSeatList.Count > 0)
        {
            foreach (var item in handMJData.localSeatList)
            {
                mjOwnHandsList[item - 1].SetWinStatus();

                if(item - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
                {
                    GetTwoVsTwoHandler.SetWinStatus();
                }
            }

            TransMgr.Instance.TransCompleted("SetMultiPlayerWinStatus");
        }
    }

    /// <summary>
    /// 显示听牌状态
    /// </summary>
    public void SetTingStatus(TingMjData data)
    {
        mjOwnHandsList[data.localSeatId - 1].SetTingStatus();
    }

    /// <summary>
    /// 摸牌后设置麻将是否可以点击
    /// </summary>
    public void SetCanClickMJ(bool isCan)
    {
        // Sets the field directly on the self handler rather than through a method, then reports
        // completion.
        mjOwnHandsList[0].isCanClickMJ = isCan;

        TransMgr.Instance.TransCompleted("SetCanClickMJ");
    }

    /// <summary>
    /// 重置门牌的Mat,在听牌状态可以+在报听并且海底，不能杠可以胡的状态
    /// </summary>
    public void ResetMJMat()
    {
        // Reapplies the own-hand material from MJResMgr to the self hand only; CancelTingState
        // reuses this.
        mjOwnHandsList[0].ChangeMjItemMat(Singleton<MJResMgr>.instance.GetMJOwnMat(), -1, null);
    }

    /// <summary>
    /// 取消听牌
    /// </summary>
    public void CancelTingState()
    {
        ResetMJMat();

        TransMgr.Instance.TransCompleted("Cancle_ting");
    }

    /// <summary>
    /// 摸多个麻将
    /// </summary>
    public void DrawMJs(List<HSZData> hszDataList)
    {
        // Entries for seat 3 also go to the friend handler. The 0.8 s completion delay is fixed
        // regardless of list length.
        for (int i = 0; i < hszDataList.Count; i++)
        {
            mjOwnHandsList[hszDataList[i].localSeatId - 1].DrawMJs(hszDataList[i]);

            if(hszDataList[i].localSeatId - 1 == m2v2TargetIndex && GetTwoVsTwoHandler != null)
            {
                GetTwoVsTwoHandler.DrawMJs(hszDataList[i]);
            }
        }

        AddTimer(Timer.Register(0.8f, () =>
        {
            TransMgr.Instance.TransCompleted("DrawMJs");
        }));
    }

    /// <summary>
    /// 换三张
    /// </summary>
    public void StartHSZ(HSZData hSZData)
    {
        (mjOwnHandsList[0] as SelfOwnHandHandler).StartHSZ(hSZData);
    }

    /// <summary>
    /// 胡牌时隐藏麻将
    /// </summary>
    /// <param name="handMJData"></param>
    public void HuHideOwnCard(HandMJData handMJData)
    {
        // Each listed seat hides its hand; nothing is mirrored or reported.
        foreach (var item in handMJData.localSeatList)
        {
            mjOwnHandsList[item - 1].HuHideOwnCard(handMJData);
        }
    }

    /// <summary>
    /// 选中听牌灰色牌
    /// </summary>
    public void ChooseTingGrayMJ()
    {
        mjOwnHandsList[0].GetComponent<SelfOwnHandHandler>().ChooseTingMjGrayOwnCard();
    }

    /// <summary>
    /// 报听变灰色的牌
    /// </summary>
    public void TingGrayAllMJ(TingMjData data)
    {
        // Greys the given seat's tiles, then reports the "TingMj" step complete at once.
        mjOwnHandsList[data.localSeatId - 1].TingGrayAllMJ();

        TransMgr.Instance.TransCompleted("TingMj");
    }

    /// <summary>
    /// 生成明牌麻将
    /// </summary>
    public void TingMingPaiMJ(MJInHandData data)
    {
        // The reconnect flag from the data is passed through to the seat's handler.
        mjOwnHandsList[data.localSeat - 1].TingMingPaiMJ(data.isReconnect);

        TransMgr.Instance.TransCompleted("TingMingPaiMj");
    }

    /// <summary>
    /// 换牌
    /// </summary>
    public void ChangeMJTiles(MJInHandData data)
    {
        mjOwnHandsList[data.localSeat - 1].ChangeMJTiles(data);
    }
    /// <summary>
    /// Self-only counterpart of ChangeMJTiles: it ignores data.localSeat and always targets index
    /// 0.
    /// </summary>
    public void ChangeSelfMJTiles(MJInHandData data)
    {
        (mjOwnHandsList[0] as SelfOwnHandHandler).ChangeSelfMJs(data);
    }
    /// <summary>
    /// 牌立起来打点
    /// </summary>
    public void StandUpTiles()
    {
        // Covers all four seats in list order before reporting completion.
        for (int i = 0; i < mjOwnHandsList.Count; i++)
        {
            mjOwnHandsList[i].StandUpOwnCard();
        }

        TransMgr.Instance.TransCompleted("StandUpTiles");
    }

    public void NotifyDingQue(DingQue dingQue)
    {
        OwnHandHandlerBase ownCard = mjOwnHandsList[0];
    }

    /// <summary>
    /// 确定换三张
    /// </summary>
    public void SureHSZ()
    {
        (mjOwnHandsList[0] as SelfOwnHandHandler).SureHSZ();
    }

    /// <summary>
    /// 游戏结束 重新设置每家手牌的位置
    /// </summary>
    public void GameOverResetMJs()
    {
        // HuOwnCamera runs for every seat. Then the self seat's "Special" node is set to the
        // identity transform here, while seats 2 to 4 use their own GameOverResetMJ.
        for (int i = 0; i < mjOwnHandsList.Count; i++)
        {
            OwnHandHandlerBase ownCard = mjOwnHandsList[i];
            ownCard.HuOwnCamera();
            if (i == 0)
            {
                Transform tSpecial = ownCard.transform.Find("Special");
                tSpecial.localEulerAngles = Vector3.zero;
                tSpecial.localPosition = Vector3.zero;
                tSpecial.localScale = Vector3.one;
            }
            else
            {
                ownCard.GameOverResetMJ();
            }
        }

        // PutDownCard is reported 1.65 s later.
        AddTimer(Timer.Register(1.65f, () =>
        {
            TransMgr.Instance.TransCompleted("PutDownCard");
        }));
    }

    public void PushCard(bool isReconnect)
    {
        for (int i = 0; i < mjOwnHandsList.Count; i++)
        {
            // Seat ids come from list position: index i is seat i + 1, so seats 1 to 4 in order.
            mjOwnHandsList[i].PushCard(new PushCardData() { localSeatId = i + 1, isReconnect = isReconnect});
        }

        TransMgr.Instance.TransCompleted("PushCard");
    }

    /// <summary>
    /// “灰自己的牌 
    /// </summary>
    /// <param name="color"></param>
    public void GrayOwnCard(int color)
    {
        mjOwnHandsList[0].GrayOwnCard(color);
    }

    public void RefreshLaiziHandMJ(LaiziSeatData data)
    {
        // A null argument skips the refresh but still reports completion.
        if (data != null)
        {
            mjOwnHandsList[0].RefreshLaiziHandMJ(data.laiziValues);
        }

        TransMgr.Instance.TransCompleted("RefreshLaiziHandMJ");
    }

    public void ResortMJ()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new OwnMJMediator(OwnMJPanelMediatorName, this));
    }

    /// <summary>
    /// Resets all four handlers and, if it was created, the friend handler, then restores the self
    /// "Special" node from the stored static defaults.
    /// </summary>
    public override void OnReset()
    {
        base.OnReset();
        for (int i = 0; i < mjOwnHandsList.Count; i++)
        {
            mjOwnHandsList[i].Reset();
        }

        if(GetTwoVsTwoHandler != null)
        {
            GetTwoVsTwoHandler.Reset();
        }
        InitNode();
    }

    public void SetOneSeatHandlerToMing(int localSeatid)
    {
        // Converts a local seat from 1 to 4 to index seat - 1 and sets that hand's open-hand flag.
        mjOwnHandsList[localSeatid - 1].SetMingPaiFlag(true);
    }

    /// <summary>
    /// 2个队友，灰掉没有缺的花色的麻将
    /// </summary>
    /// <param name="queColor"></param>
    public void GrayTwoHandlerQueColorCard(List<int> queColor)
    {
        // Needs a list with at least m2v2TargetIndex + 1 = 3 entries. Entry 2 is the colour for
        // seat 3, and a negative value or a missing friend handler means nothing is greyed. For
        // example, [0, 1, 2] greys colour 2 on the friend handler.
        if (queColor != null && queColor.Count > 0)
        {
            if (m2v2TargetIndex < queColor.Count)
            {
                int noQueColor = queColor[m2v2TargetIndex];
                if (noQueColor >= 0)
                {
                    if (GetTwoVsTwoHandler != null)
                    {
                        GetTwoVsTwoHandler.GrayOwnCard(noQueColor);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取自己手上麻将
    /// </summary>
    public void GetSelfOwnHandMJList()
    {
        // The self hand's tile list is not returned; it is sent as the payload of the
        // SendSelfOwnMJInfoList notification.
        List<int> selfMJList = mjOwnHandsList[0].GetOwnHandMJList();
        ApplicationFacade.Instance.SendNotification("SendSelfOwnMJInfoList", selfMJList);
    }

    /// <summary>
    /// 隐藏拖拉麻将帮助手势框
    /// </summary>
    public void HideSelfDragFingerOption()
    {
        mjOwnHandsList[0].HideDragFingerOption();
    }

    public void ClearSelectedCard()
    {
        (mjOwnHandsList[0] as SelfOwnHandHandler).ClearSelectedCard();

        // Reported immediately after the self hand's selection is cleared.
        TransMgr.Instance.TransCompleted("ClearSelectedCard");
    }

    /// <summary>
    /// 刷新所有手牌
    /// </summary>
    /// <param name="chickenMjs"></param>
    public void RefreshAllChickenMjs(List<int> chickenMjs)
    {
        // The same chicken tile list is passed to all four seats; the friend handler is not
        // included.
        for (int i = 0; i < mjOwnHandsList.Count; i++)
        {
            mjOwnHandsList[i].RefreshAllChickenMjs(chickenMjs);
        }
    }
}
