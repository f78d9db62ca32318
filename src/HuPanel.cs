/*
 * Owns four HuHandle components, one per seat, and routes hu, flower, maima, focus and chicken-tag
 * requests to them. A request for 1-based local seat id n goes to index n - 1. Most steps end by
 * calling TransMgr.TransCompleted with their own name, either at once or after a short timer, so
 * the next step waits for the animation. RegisterMediator attaches HuMediator, which calls these
 * methods.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 胡牌页面
/// </summary>
public class HuPanel : Panel
{
    public const string HuPanelMediatorName = "HuPanelMediator";
    /// <summary>
    /// Indices 0-3 hold seats 1-4. The list is filled once in InitPanel.
    /// </summary>
    private List<HuHandle> mjHuHandleList;

    protected override void InitPanel()
    {
        mjHuHandleList = new List<HuHandle>();
        // Each handle is added at runtime to the WinParent child of OwnMahjongChild_1 to _4. Only
        // the fourth gets the shangjia layout.
        for (int ia = 0; ia < 4; ia++)
        {
            HuHandle huList = transform.Find("OwnMahjongChild_" + (1 + ia) + "/WinParent").gameObject.AddComponent<HuHandle>();
            if (ia == 3)
            {
                huList.isShangJia = true;
            }
            else
            {
                huList.isShangJia = false;
            }
            mjHuHandleList.Add(huList);
        }
    }

    /// <summary>
    /// 直接显示胡牌
    /// </summary>
    /// <param name="handMJData"></param>
    public void HuPos(HandMJData handMJData)
    {
        // Each listed seat gets its own tile, and each handle receives the full seat list for its
        // greying check.
        for (int i = 0; i < handMJData.localSeatList.Count; i++)
        {
            mjHuHandleList[handMJData.localSeatList[i] - 1].HuPos(handMJData);
        }

        // Signalled immediately, without waiting for any RefreshHuMJ animation.
        TransMgr.Instance.TransCompleted("HuPos");
    }

    /// <summary>
    /// 播放胡牌表现
    /// </summary>
    /// <param name="data"></param>
    public void PlayHuHand(HandGesData data)
    {
        mjHuHandleList[data.localSeat - 1].PlayHuHand(data);
    }

    /// <summary>
    /// 多人胡牌要同时播放多个座位的手势，这里特殊处理
    /// </summary>
    public void PlayHuMultiHand(HandGesData data)
    {
        for (int i = 0; i < data.localSeatList.Count; i++)
        {
            // The same HandGesData instance is reused. localSeat, and PosLeft inside PlayHuHand,
            // are overwritten for each seat before its HandAction is sent.
            HuHandle huHandle = mjHuHandleList[data.localSeatList[i] - 1];
            data.localSeat = data.localSeatList[i];
            huHandle.PlayHuHand(data);
        }

        //有多家胡牌时播放动画，当成没有播放动画的节点即可
        AddTimer(Timer.Register(0.25f, delegate ()
        {
            TransMgr.Instance.TransCompleted("PlayHandMultiHuPos");
        }));
    }

    /// <summary>
    /// 播放补花动画
    /// </summary>
    /// <param name="buFlowerData"></param>
    public void MakeBuFlowerMJ (List<BuFlowerMjData> buFlowerData)
    {
        for (int i = 0; i < buFlowerData.Count; i++)
        {
            mjHuHandleList[buFlowerData[i].localSeatId - 1].MakeBuFlowerMJ(buFlowerData[i]);
        }

        //游戏中补牌动画播放完毕才往下走
        AddTimer(Timer.Register(0.6f, delegate ()
        {
            TransMgr.Instance.TransCompleted("MakeBuFlowerMJ");
        }));
    }

    /// <summary>
    /// 播放补花表现
    /// </summary>
    /// <param name="data"></param>
    public void PlayBuFlowerHand(List<HandGesData> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            mjHuHandleList[data[i].localSeat - 1].PlayBuFlowersHand(data[i]);
        }

        AddTimer(Timer.Register(0.2f, delegate ()
        {
            TransMgr.Instance.TransCompleted("PlayBuFlowerHand");
        }));
    }

    /// <summary>
    /// 生成麦麻牌
    /// </summary>
    /// <param name="data"></param>
    public void MakeMaiMaMJs(List<MaiMaData> data)
    {
        for(int i = 0;i < data.Count; i++)
        {
            mjHuHandleList[data[i].localSeatId - 1].MakeMaiMaMJs(data[i]);
        }

        AddTimer(Timer.Register(0.6f, delegate ()
        {
            TransMgr.Instance.TransCompleted("MakeMaiMaMJs");
        }));
    }

    /// <summary>
    /// 播放麦麻手势
    /// </summary>
    /// <param name="data"></param>
    public void PlayMaiMaHand(List<HandGesData> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            mjHuHandleList[data[i].localSeat -1].PlayMaiMaHand(data[i]);
        }

        AddTimer(Timer.Register(0.2f, delegate ()
        {
            TransMgr.Instance.TransCompleted("PlayMaiMaHand");
        }));
    }

    /// <summary>
    /// Keys are local seat ids. A null tile list skips that seat, and completion is signalled at
    /// once.
    /// </summary>
    public void FanHorseMJs(Dictionary<int,List<int>> data)
    {
        foreach (var item in data)
        {
            int localId = item.Key;
            var mjs = item.Value;
            if (mjs != null)
            {
                mjHuHandleList[localId - 1].FanHorseMJs(mjs);
            }
        }

        TransMgr.Instance.TransCompleted("FanHorseMJs");
    }

    protected override void InitDataAndSetComponentState()
    {
        return;
    }

    protected override void RegisterComponent()
    {
        return;
    }

    protected override void RegisterMediator()
    {
        AddMediator(new HuMediator(HuPanelMediatorName, this));
    }

    public void RefreshAllChickenMjs(List<int> chickenMjs)
    {
        // The same value list goes to every seat, and no completion is signalled here.
        for (int i = 0; i < mjHuHandleList.Count; i++)
        {
            mjHuHandleList[i].RefreshAllChickenMjs(chickenMjs);
        }
    }

    //刷新胡牌对应的牌是否处于markCardList
    public void ReFreshFocusState(ReFreshMJState data)
    {
        // Each handle signals ReFreshFocusState completion itself, so this loop sends it once per
        // seat.
        for (int i = 0; i < mjHuHandleList.Count; i++)
        {
            mjHuHandleList[i].ReFreshFocusState(data);
        }
    }

    public override void OnReset()
    {
        // The base reset runs first, then each handle despawns its tiles and rewinds its layout.
        base.OnReset();
        for (int i = 0; i < mjHuHandleList.Count; i++)
        {
            mjHuHandleList[i].OnReset();
        }
    }
}
