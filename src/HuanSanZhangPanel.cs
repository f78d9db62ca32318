/*
 * Stages and plays the HSZ tile exchange on four seat anchors, child transforms named 1 to 4.
 * OwnPutCard shows the local player's chosen tiles at anchor 1, and HSZHand fires the put
 * gestures. AddCardExchange fills the other anchors and moves the own tiles into mjList. HSZ sends
 * ShowHuanSanZhang, turns the whole panel and finishes through DisCardExchangeCmp, which signals
 * DisCardExchange completion and despawns every collected tile and effect. OnReset does the same
 * cleanup and also zeroes the rotation and the own-gesture flag.
 */
#region using
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
#endregion

/// <summary>
/// 换三张
/// </summary>
public class HuanSanZhangPanel : Panel
{
    public const string HuanSanZhangPanelMediatorName = "HuanSanZhangPanelMediator";
    /// <summary>
    /// Tiles of all anchors waiting for the exchange. DisCardExchangeCmp or OnReset despawns them.
    /// </summary>
    private List<GameObject> mjList = new List<GameObject>();
    /// <summary>
    /// The local player's chosen tiles, held until AddCardExchange moves them into mjList.
    /// </summary>
    private List<GameObject> OwnHSZList = new List<GameObject>();
    /// <summary>
    /// Set once seat 1's put gesture has played, so HSZHand does not repeat it. Only OnReset clears
    /// it.
    /// </summary>
    private bool isPlayOwnHand = false;

    private List<GameObject> mFxExchangeList = new List<GameObject>();
    private List<GameObject> mFxExchangeList2 = new List<GameObject>();
    /// <summary>
    /// The single rotating-exchange effect from HSZ, or null.
    /// </summary>
    private GameObject mFxRotateExchangeList;

    protected override void InitPanel()
    {
        
    }
    protected override void InitDataAndSetComponentState()
    {
        return;
    }

    /// <summary>
    /// 清除自己换牌
    /// </summary>
    private void RecycleOwnHSZList()
    {
        foreach(var item in OwnHSZList)
        {
            Singleton<MJResMgr>.instance.DespawnMJ(item.transform);
        }
        OwnHSZList.Clear();
    }

    /// <summary>
    /// 自己选择的换三张牌放置到mj区域，等其他门准备完成之后才开始播放动画
    /// </summary>
    public void OwnPutCard(HSZData data)
    {
        // Choosing again replaces the earlier tiles instead of adding to them.
        RecycleOwnHSZList();
        Transform ownTrans = transform.Find("1");

        for (int i = 0; i < data.mjList.Count; i++)
        {
            GameObject go = Singleton<MJResMgr>.instance.GetMJRes(data.mjList[i]);
            go.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Down);
            go.transform.SetParent(ownTrans,false);
            go.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
            go.transform.localRotation = Quaternion.Euler(new Vector3(-GameConstDef.OpenlyMjSize.x * i, 0, 0));
            // With w = OpenlyMjSize.x, three tiles at i = 0, 1, 2 get x offsets of -w, 0 and +w,
            // which centres the row on the anchor.
            go.transform.localPosition = new Vector3(GameConstDef.OpenlyMjSize.x * (i - 1), 0, 0);
            OwnHSZList.Add(go);

            //播放交换牌特效
            var fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Exchange_Huansanzhang", ownTrans);
            Singleton<UIManager>.instance.SetFxOrder(fx, 804);
            fx.transform.localPosition = Vector3.zero;
            mFxExchangeList.Add(fx);
        }
    }
    /// <summary>
    /// 换三张表现手势
    /// </summary>
    /// <param name="hszData"></param>
    public void HSZHand(HSZHandData hszData)
    {
        // i is a seat index, so seat = i + 1. A self message plays only seat 1 and marks it as
        // played. Any other message plays seats 2-4, plus seat 1 if its gesture has not played
        // yet, but without setting the flag.
        for (int i = 0; i < 4; i++)
        {
            //如果是自己，则只播放一次手势
            if(i == 0 && isPlayOwnHand)
            {
                continue;
            }
            //是自己
            if (hszData.isSelf)
            {
                if(i > 0)
                {
                    continue;
                }
                isPlayOwnHand = true;
            }
            HandGesData hgd = new HandGesData();
            hgd.localSeat = i + 1;
            hgd.ActionType = HandActionType.HSZPut;
            ApplicationFacade.Instance.SendNotification("HandAction", hgd);
        }
        // Completion and the optional follow-up notification go through a zero-second timer
        // instead of running inline. Each one is skipped when its name is null.
        AddTimer(Timer.Register(0, delegate ()
        {
            if (hszData.notifyCompleted != null)
            {
                TransMgr.Instance.TransCompleted(hszData.notifyCompleted);
            }
            if (hszData.notify != null)
            {
                ApplicationFacade.Instance.SendNotification(hszData.notify, hszData.notifyArg);
            }
        }));
    }

    /// <summary>
    /// 最后一张牌上桌，生成四家牌的地方
    /// </summary>
    /// <param name="hszDataNotify"></param>
    public void AddCardExchange(HSZDataNotify hszDataNotify)
    {
        //等待服务端协议真正发送下来再执行显示
        AddTimer(Timer.Register(0.1f, delegate ()
        {
            // Seat 1 reuses the tiles OwnPutCard placed, if there are any. Otherwise seat 1, and
            // always seats 2-4, get tiles built from hszDataNotify.mjList, so each of them shows
            // the same values.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0 && OwnHSZList.Count > 0)
                {
                    foreach (var item in OwnHSZList)
                    {
                        mjList.Add(item);
                    }
                    OwnHSZList.Clear();
                }
                else
                {
                    var tran = gameObject.transform.Find((i + 1).ToString()).gameObject;

                    for (int j = 0; j < hszDataNotify.mjList.Count; j++)
                    {
                        var mjOpen = Singleton<MJResMgr>.instance.GetMJRes(hszDataNotify.mjList[j]);
                        mjOpen.transform.SetParent(tran.transform);
                        mjOpen.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Down);
                        mjOpen.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
                        // Same layout as OwnPutCard, with the x offset at (j - 1) tile widths.
                        mjOpen.transform.localRotation = Quaternion.Euler(new Vector3(-GameConstDef.OpenlyMjSize.x * j, 0, 0));
                        mjOpen.transform.localPosition = new Vector3(GameConstDef.OpenlyMjSize.x * (j - 1), 0, 0);
                        mjList.Add(mjOpen);

                        var fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Exchange_Huansanzhang", tran.transform);
                        Singleton<UIManager>.instance.SetFxOrder(fx, 804);
                        fx.transform.localPosition = Vector3.zero;
                        mFxExchangeList.Add(fx);
                    }
                }
            }
        }));
    }

    /// <summary>
    /// 换牌
    /// </summary>
    public void HSZ(HSZDataNotify hszDataNotify)
    {
        // Type 3 only sends ShowHuanSanZhang and finishes after 1.7 s, with no rotation, sound or
        // extra effects.
        if (hszDataNotify.type == 3)
        {
            ExchangeTypeData exchangeTypeDataNone = new ExchangeTypeData();
            exchangeTypeDataNone.type = 3;
            ApplicationFacade.Instance.SendNotification("ShowHuanSanZhang", exchangeTypeDataNone);
            AddTimer(Timer.Register(1.7f, delegate ()
            {
                DisCardExchangeCmp();
            }));
            return;
        }
        ExchangeTypeData exchangeTypeData = new ExchangeTypeData();
        exchangeTypeData.type = hszDataNotify.type;
        ApplicationFacade.Instance.SendNotification("ShowHuanSanZhang", exchangeTypeData);

        // Other types wait 1.8 s and then rotate the panel over one second to an absolute Y angle:
        // +90 for type 1, -90 for any other type. DisCardExchangeCmp runs when the tween
        // completes.
        AddTimer(Timer.Register(1.8f, delegate ()
        {
            //旋转换三张
            gameObject.transform.DOLocalRotate(new Vector3(0, hszDataNotify.type == 1 ? 90 : -90, 0), 1, RotateMode.Fast).OnComplete((delegate ()
            {
                DisCardExchangeCmp();
            }));
            
            //播放换牌音效
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundName.Hansanzhang, SoundType.Fx);

            // Stored so that DisCardExchangeCmp and OnReset can despawn it.
            mFxRotateExchangeList = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Exchange", transform);
            Singleton<UIManager>.instance.SetFxOrder(mFxRotateExchangeList, 804);
            mFxRotateExchangeList.transform.localPosition = Vector3.zero;

            // One more effect per anchor, tracked separately in mFxExchangeList2.
            for (int i = 0; i < 4; i++)
            {
                var tran = gameObject.transform.Find((i + 1).ToString()).gameObject;
                //播放换牌特效
                var fx = Singleton<FXManager>.instance.GetFXPrefab("Avatar/Effects/Fx_Exchange_Huansanzhang", tran.transform);
                Singleton<UIManager>.instance.SetFxOrder(fx, 804);
                fx.transform.localPosition = Vector3.zero;

                mFxExchangeList2.Add(fx);
            }
        }));
    }

    //收到出牌完成的协议后的操作
    public void DisCardExchangeCmp()
    {
        ApplicationFacade.Instance.SendNotification("HideHuanSanZhang");
        // Cleanup waits 0.5 s after HideHuanSanZhang. The panel keeps its rotation until OnReset.
        AddTimer(Timer.Register(0.5f, delegate ()
        {
            TransMgr.Instance.TransCompleted("DisCardExchange");

            if (mFxRotateExchangeList != null)
            {
                Singleton<FXManager>.instance.DespawnFX(mFxRotateExchangeList.transform);
                mFxRotateExchangeList = null;
            }

            for (int i = 0; i < mFxExchangeList.Count; i++)
            {
                Singleton<FXManager>.instance.DespawnFX(mFxExchangeList[i].transform);
            }
            mFxExchangeList.Clear();

            for (int i = 0; i < mFxExchangeList2.Count; i++)
            {
                Singleton<FXManager>.instance.DespawnFX(mFxExchangeList2[i].transform);
            }
            mFxExchangeList2.Clear();

            for (int i = 0; i < mjList.Count; i++)
            {
                // The shadow mode is set back to None before each tile is passed to DespawnMJ.
                mjList[i].GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.None);
                Singleton<MJResMgr>.instance.DespawnMJ(mjList[i].transform);
            }
            mjList.Clear();
        }));
    }

    protected override void RegisterComponent()
    {
        return;
    }

    protected override void RegisterMediator()
    { 
        AddMediator(new HuanSanZhangMediator(HuanSanZhangPanelMediatorName, this));
    }
    public override void OnReset()
    {
        base.OnReset();

        if (mFxRotateExchangeList != null)
        {
            Singleton<FXManager>.instance.DespawnFX(mFxRotateExchangeList.transform);
            mFxRotateExchangeList = null;
        }

        for (int i = 0; i < mFxExchangeList.Count; i++)
        {
            Singleton<FXManager>.instance.DespawnFX(mFxExchangeList[i].transform);
        }
        mFxExchangeList.Clear();

        for (int i = 0; i < mFxExchangeList2.Count; i++)
        {
            Singleton<FXManager>.instance.DespawnFX(mFxExchangeList2[i].transform);
        }
        mFxExchangeList2.Clear();

        foreach (var item in mjList)
        {
            item.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.None);
            Singleton<MJResMgr>.instance.DespawnMJ(item.transform);
        }
        mjList.Clear();
        // Undoes the ±90 turn that HSZ applied.
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);

        isPlayOwnHand = false;
        // Any own tiles still waiting in OwnHSZList are despawned too.
        RecycleOwnHSZList();
    }
}
