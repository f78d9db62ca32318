/*
 * Owns one OpenlyHandle per seat and dispatches discards, deletions, hand gestures, and chicken
 * and focus refreshes to the handle for a 1-based local seat id, at index seat minus one.
 * InitPanel builds the handles and gives each one its own arrow at child index 1, and every arrow
 * lookup here and in OpenlyHandle depends on that position. Several methods close a TransMgr
 * transaction by name once their work is done.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

public class OpenlyPanel : Panel
{

    public const string OpenlyPanelMediatorName = "OpenlyPanelMediator";

    /// <summary>
    /// Index i serves local seat i + 1.
    /// </summary>
    private List<OpenlyHandle> mjOpenlyHandleList;

    /// <summary>
    /// Overwritten on each InitPanel pass, so it ends up holding the last seat's arrow; per-seat
    /// arrows are found through child index 1 instead.
    /// </summary>
    public GameObject arrow;

    /// <summary>
    /// The seat whose arrow DisCardsOpenly last showed.
    /// </summary>
    public int curViewSeatId = 0;

    protected override void InitPanel()
    {
        mjOpenlyHandleList = new List<OpenlyHandle>();

        //遍历摊开
        for (int i = 0; i < transform.childCount; i++)
        {
            // Every direct child must be named OpenlyMahjongChild_1 up to the child count;
            // otherwise Find returns null and the gameObject access throws.
            OpenlyHandle openlyHandle = transform.Find("OpenlyMahjongChild_" + (i + 1)).gameObject.AddComponent<OpenlyHandle>();
            UnityEngine.GameObject arrowPrefabs = UnityEngine.Resources.Load("Avatar/Effects/Fx_Arrow") as UnityEngine.GameObject;
            arrow = GameObject.Instantiate(arrowPrefabs, Vector3.zero, Quaternion.identity, transform.Find("OpenlyMahjongChild_" + (i + 1)));
            // Index 1 places the arrow right after the first child, where OpenlyHandle finds it
            // with GetChild(1).
            arrow.transform.SetSiblingIndex(1);
            arrow.SetActive(false);
            mjOpenlyHandleList.Add(openlyHandle);
        }
    }

    protected override void InitDataAndSetComponentState()
    {

    }


    /// <summary>
    /// 做手势
    /// </summary>
    public void PlayHand(HandGesData data)
    {
        mjOpenlyHandleList[data.localSeat - 1].PlayHand(data);
    }

    /// <summary>
    /// 摊牌，打出
    /// </summary>
    public void DisCardsOpenly(DisCardsOpenly disCardsOpenly)
    {
        // A null or empty tile list leaves the arrows as they were, but the handle is still called
        // and the transaction still completes.
        if (disCardsOpenly.mjList != null && disCardsOpenly.mjList.Count > 0)
        {
            //摊牌箭头显示
            for (int i = 0; i < mjOpenlyHandleList.Count; i++)
            {
                GameObject arrow = mjOpenlyHandleList[i].transform.GetChild(1).gameObject;
                // Only the discarding seat's arrow is shown, and every other seat's arrow is
                // hidden.
                if (disCardsOpenly.localSeatId - 1 == i)
                {
                    arrow.SetActive(true);
                    curViewSeatId = disCardsOpenly.localSeatId;
                }
                else
                {
                    arrow.SetActive(false);
                }
            }
        }
        // The handle moves the arrow over its newest tile; this method only decides whether the
        // arrow is visible.
        mjOpenlyHandleList[disCardsOpenly.localSeatId - 1].DisCardsOpenly(disCardsOpenly);
        #region 交易处理
        TransMgr.Instance.TransCompleted("DisCardsOpenly");
        #endregion
    }

    /// <summary>
    /// 隐藏摊牌箭头
    /// </summary>
    public void HideAllArrow()
    {
        for (int i = 0; i < mjOpenlyHandleList.Count; i++)
        {
            GameObject arrow = mjOpenlyHandleList[i].transform.GetChild(1).gameObject;
            arrow.SetActive(false);
        }

    }

    /// <summary>
    /// 摊牌，删除牌
    /// </summary>	
    public void DeleteMJOpenly(HandMJData handMJData)
    {
        mjOpenlyHandleList[handMJData.localSeat - 1].DeleteMJOpenly(handMJData);
    }

    /// <summary>
    /// 打出吃鸡牌
    /// </summary>
    public void DisCardsChickenOpenly(DisCardsOpenly disCardsOpenly)
    {
        // Arrow visibility is not changed here, although the handle's discard path still moves the
        // arrow.
        mjOpenlyHandleList[disCardsOpenly.localSeatId - 1].DisCardsChickenOpenly(disCardsOpenly);
        #region 交易处理
        TransMgr.Instance.TransCompleted("PutChickenFactorTiles");
        #endregion
    }

    /// <summary>
    /// 刷新桌面牌的吃鸡标签
    /// </summary>
    public void RefreshOpenlyChickenTile(ChickenAnimData data)
    {
        // The transaction completes even when data is null.
        if (data != null)
        {
            mjOpenlyHandleList[data.localSeatId - 1].RefreshChickenTile(data);
        }
        #region 交易处理
        TransMgr.Instance.TransCompleted("RefreshOpenlyChickenTile");
        #endregion
    }

    /// <summary>
    /// Same effect as HideAllArrow; this one is used after deletions, on HuPos and in OnReset.
    /// </summary>
    public void HideMjArrow()
    {
        for (int i = 0; i < mjOpenlyHandleList.Count; i++)
        {
            GameObject arrow = mjOpenlyHandleList[i].transform.GetChild(1).gameObject;
            arrow.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新听牌，牌显示
    /// </summary>
    public void ReFreshFocusState(ReFreshMJState data)
    {
        // Focus applies to every seat, because a tile value can appear in any discard row.
        for (int i = 0; i < mjOpenlyHandleList.Count; i++)
        {
            mjOpenlyHandleList[i].ReFreshFocusState(data);
        }
    }

    /// <summary>
    /// 刷新所有 吃鸡牌
    /// </summary>
    public void RefreshAllChickenMjs(List<int> chickenMjs)
    {
        // Every seat's row is scanned against the same list before the transaction completes.
        for (int i = 0; i < mjOpenlyHandleList.Count; i++)
        {
            mjOpenlyHandleList[i].RefreshAllChickenMjs(chickenMjs);
        }
        #region 交易处理
        TransMgr.Instance.TransCompleted("RefreshAllChickenMjs");
        #endregion
    }

    public void SetOpenMJ()
    {
        
    }

    protected override void RegisterComponent()
    {

    }

    protected override void RegisterMediator()
    {
        AddMediator(new OpenlyMediator(OpenlyPanel.OpenlyPanelMediatorName, this));
    }

    public override void OnReset()
    {
        // Each handle despawns its tiles first, and then all arrows are hidden.
        base.OnReset();
        for (int i = 0; i < mjOpenlyHandleList.Count; i++)
        {
            mjOpenlyHandleList[i].Reset();
        }
        HideMjArrow(); //隐藏自己摊牌出牌前的箭头
    }
}
