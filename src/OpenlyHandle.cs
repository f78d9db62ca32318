/*
 * Manages one seat's grid of openly discarded tiles. DisCardsOpenly takes tiles from the MJResMgr
 * pool, lays them out under the MjParent child and moves the sibling arrow over the newest one.
 * The list mjList is in play order, so deletion, hand-gesture placement and gold marking all work
 * from its end. The chicken and focus methods walk the same list to tag or change materials by
 * tile value, and Reset despawns everything. OpenlyPanel routes each seat's calls to its own
 * instance.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class OpenlyHandle : MonoBehaviour
{

    /// <summary>
    /// Tiles in discard order; a tile's index fixes its grid slot, and entries are only appended or
    /// removed from the end.
    /// </summary>
    private List<MJItem> mjList = new List<MJItem>();

    /// <summary>
    /// Tiles per row for rows 0 and 1; row 2 holds up to 10 tiles, and every later row holds 10.
    /// </summary>
    private int maxNum = 6;
    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        foreach (MJItem mjItem in mjList)
        {
            // Despawns every tile; the arrow is left as it is, and OpenlyPanel hides it
            // separately.
            Singleton<MJResMgr>.instance.DespawnMJ(mjItem.transform);
        }
        mjList.Clear();
    }

    /// <summary>
    /// 摊牌，删除牌
    /// </summary>
    public void DeleteMJOpenly(HandMJData handMJData)
    {
        if (mjList.Count > 0)
        {
            //删除最后一张
            var mjItem = mjList[mjList.Count - 1];
            // Removing from the end keeps every remaining tile in its grid slot.
            mjList.RemoveAt(mjList.Count - 1);
            Singleton<MJResMgr>.instance.DespawnMJ(mjItem.transform);
        }
        else
        {
            Debug.LogWarning("DeleteMJOpenly fail, mjList.count = 0");
        }
        //隐藏掉
        ApplicationFacade.Instance.SendNotification(NotificationName.RefreshLastMJ);
        #region 交易处理
        // RefreshLastMJ is sent without a body and the transaction completes even when the list
        // was already empty.
        TransMgr.Instance.TransCompleted("DeleteMJOpenly");
        #endregion
    }

    /// <summary>
    /// 播放手势
    /// </summary>
    public void PlayHand(HandGesData data)
    {
        // Computes the slot the next discard will take, with the same layout as DisCardsOpenly,
        // and sends it as PosLeft with HandAction.
        int a = mjList.Count;
        Vector3 pos = new Vector3();
        // E.g. with 7 tiles the next slot is column 1 of row 1, and with 18 tiles it is column 6
        // of row 2.
        if ((a / maxNum) >= 3)
        {
            int num = (a - maxNum * 2);
            pos = new Vector3(GameConstDef.OpenlyMjSize.x * (num % 10), 0, -(2 + num / 10) * GameConstDef.OpenlyMjSize.z);
        }
        else
        {
            pos = new Vector3(GameConstDef.OpenlyMjSize.x * (a % maxNum), 0, -(a / maxNum) * GameConstDef.OpenlyMjSize.z);
        }
        data.PosLeft = pos;
        ApplicationFacade.Instance.SendNotification(NotificationName.HandAction, data);
    }

    /// <summary>
    /// 摊牌，打出
    /// </summary>
    public void DisCardsOpenly(DisCardsOpenly disCardsOpenly)
    {
        // MjParent holds the tiles, and child index 1 is the arrow that OpenlyPanel instantiated
        // and moved to that index.
        Transform parent = transform.Find("MjParent").transform;
        Transform arrow = transform.GetChild(1);      
        for (int i = 0; i < disCardsOpenly.mjList.Count; i++)
        {
            GameObject mjPrefabs = Singleton<MJResMgr>.instance.GetMJRes(disCardsOpenly.mjList[i]);
            mjPrefabs.transform.SetParent(parent.transform, false);
            mjPrefabs.transform.localScale = new Vector3(GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale, GameConstDef.OpenlyMJScale);
            mjPrefabs.transform.localRotation = Quaternion.Euler(new Vector3(90, 0, 0));

            
            // The slot comes from the count before this tile is added, so the tiles of one batch
            // fill consecutive slots.
            int mjListSize = mjList.Count; // 一行放6个
            if ((mjListSize / maxNum) >= 3) // 最多18个
            {
                // From 18 tiles on, num counts past the first two rows, e.g. count 18 gives num 6,
                // column 6 of row 2, and count 22 gives num 10, column 0 of row 3.
                int num = (mjListSize - maxNum * 2);
                mjPrefabs.transform.localPosition = new Vector3(GameConstDef.OpenlyMjSize.x * (num % 10), 0, -(2 + num/10) * GameConstDef.OpenlyMjSize.z);
            }
            else
            {
                mjPrefabs.transform.localPosition = new Vector3(GameConstDef.OpenlyMjSize.x * (mjListSize % maxNum), 0, -(mjListSize/maxNum) * GameConstDef.OpenlyMjSize.z);
            }
            
            MJItem m = mjPrefabs.GetComponent<MJItem>();
            mjList.Add(m);
            m.SetShadowMode(MJItem.MJItemShadow.Up);
           
        }

        if (mjList.Count > 0)
        {
            ApplicationFacade.Instance.SendNotification(NotificationName.RefreshLastMJ, mjList[mjList.Count - 1].transform);

            // On reconnect the arrow position is left unchanged.
            if (!disCardsOpenly.isReconnect)
            {
                // num1 and num2 end as the row and 1-based column of the newest tile: count 6
                // gives 0 and 6, count 7 gives 7/6=1 and 1, and count 12 gives 2 and 0, which the
                // full-row case turns into 1 and 6.
                int num1 = Mathf.FloorToInt(mjList.Count / (maxNum+1));
                int num2 = mjList.Count % (maxNum + 1);
                if(num1 >= 1)
                {
                    num1 = Mathf.FloorToInt((mjList.Count) / 6);
                    num2 = mjList.Count % 6;
                }
                if(num1 >= 2 && num2 == 0) // 第三行满了
                {
                    num1--;
                    num2 = 6;
                }

                float heightOffSet = 0.24f;
                // Handles at an even sibling index get a slightly higher arrow, 0.25 instead of
                // 0.24.
                if (transform.GetSiblingIndex() % 2 == 0)//横向
                {
                    heightOffSet = 0.25f;
                }
                int mjListSize = mjList.Count;
                if ((mjListSize / maxNum) >= 3)
                {
                    // One less than the tile layout's num points at the newest tile, e.g. count 19
                    // gives num 6, the slot that tile 18 took.
                    int num = (mjListSize - maxNum * 2 - 1);
                    arrow.transform.localPosition = new Vector3(parent.localPosition.x + (num % 10) * GameConstDef.OpenlyMjSize.x, heightOffSet, parent.localPosition.z - (2 + num/10) * GameConstDef.OpenlyMjSize.z);
                }
                else
                {
                    // The arrow is offset from MjParent's local position because both are children
                    // of this object.
                    arrow.transform.localPosition = new Vector3(parent.localPosition.x + (num2 - 1) * GameConstDef.OpenlyMjSize.x, heightOffSet, parent.localPosition.z - num1 * GameConstDef.OpenlyMjSize.z);
                }                
            }
        }
        else
        {
            ApplicationFacade.Instance.SendNotification(NotificationName.RefreshLastMJ);
        }
    }

    /// <summary>
    /// 打出吃鸡牌(区分增加金箔效果)
    /// </summary>
    public void DisCardsChickenOpenly(DisCardsOpenly disCardsOpenly)
    {
        this.DisCardsOpenly(disCardsOpenly);
        if (mjList.Count > 0)
        {
            // DisCardsOpenly appended this batch at the end, so the last N tiles, N being the
            // batch size and at most the list length, get the gold material.
            int removeNum = disCardsOpenly.mjList.Count;
            for (int i = mjList.Count - 1; i >= 0; i--)
            {
                if (removeNum <= 0)
                {
                    break;
                }
                Singleton<MJResMgr>.instance.SetToGoldMat(mjList[i].gameObject);
                removeNum--;
            }
        }
    }

    /// <summary>
    /// 刷新桌面牌的吃鸡标签
    /// </summary>
    public void RefreshChickenTile(ChickenAnimData data)
    {
        if(mjList.Count > 0 && data.chickenTiles != null && data.chickenTiles.Count > 0)
        {
            // Only the first value in chickenTiles is used, and only the earliest matching tile is
            // tagged; for any other chickType the search stops without a tag.
            int mjV = data.chickenTiles[0];
            for (int i = 0; i < mjList.Count; i++)
            {
                if (mjList[i].mjV == mjV)
                {
                    if (data.chickType == GyChickenType.JI_CHONGFENGJI)
                    {
                        mjList[i].ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_001", 0, 1f);
                    }
                    else if (data.chickType == GyChickenType.JI_ZERENJI)
                    {
                        mjList[i].ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_002", 0, 1f);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 刷新桌面所有牌是否为吃鸡牌
    /// </summary>
    public void RefreshAllChickenMjs(List<int> chickenMjs)
    {
        if (chickenMjs == null) return;
        // Every tile whose value appears in chickenMjs and has no chicken tag yet gets the
        // Zhuoji_003 effect, so tags placed by RefreshChickenTile are kept.
        for(int i = 0; i < chickenMjs.Count; i++)
        {
            for (int j = mjList.Count - 1; j >= 0; j--)
            {
                if(mjList[j] != null && mjList[j].mjV == chickenMjs[i] && !mjList[j].IsAleardyHasChicken())
                { 
                    mjList[j].ShowChickTypeTag("Avatar/Effects/Fx_Mj_Zhuoji_003", 0, 1f);
                }
            }
        }
    }

    /// <summary>
    /// 改变听牌显示的麻将的材质
    /// </summary>
    public void ReFreshFocusState(ReFreshMJState data)
    {
        if (data.focus == true) //true  聚焦
        {
            foreach (MJItem mj in mjList)
            {
                if (mj.mjV == data.mjV)
                {
                    // The current material is saved before the switch, so the unfocus branch can
                    // restore it.
                    mj.preMat = Singleton<MJResMgr>.instance.GetCurMat(mj.gameObject);
                    Singleton<MJResMgr>.instance.SetTofocusMat(mj.gameObject); //设置为聚焦材质
                }
            }
        }
        else
        {
            //  遍历MJList中的麻将
            foreach (MJItem mj in mjList)
            {
                // Only tiles with a saved material are restored, and clearing preMat afterwards
                // means each saved material is restored once.
                if (mj.preMat != null)
                {
                    // 1.   遍历是否 有 预备的材质 
                    // 2.         有，那么现在的材质 = 预备的材质    ，没有 那么材质不改变
                    Singleton<MJResMgr>.instance.SetMat(mj.gameObject, mj.preMat);
                    mj.preMat = null;
                }
            }
        }
    }
}
