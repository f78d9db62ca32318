/*
 * Adjusts a hand of tiles, using the list and flags from OwnHandHandlerBase.
 * RoundResultChangeTiles replaces each tile with a pooled tile of the new value at the same
 * transform. HideOwnCard lays every tile flat, either at once or with a half-second tween. Both
 * methods close a TransMgr transaction by name, and HideOwnCard does so even when it skips a
 * repeated hide. New or drawn tiles get the standing shadow.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class OtherOwnHandHandler : OwnHandHandlerBase
{
    #region 其他服务器方法

    /// <summary>
    /// 胡牌隐藏自己的牌
    /// </summary> 
    public override void HuHideOwnCard(HandMJData handMJData = null)
    {
        // Base handling runs first, then this class's HideOwnCard, which completes the
        // HuHideOwnCard transaction.
        base.HuHideOwnCard(handMJData);
        HideOwnCard(handMJData);
    }

    /// <summary>
    /// 刷新自己的手牌
    /// </summary>
    public void RoundResultChangeTiles(MJInHandData mJInHandData)
    {
        List<int> mjs = mJInHandData.mjData;

        //先删除牌
        if (mjItemList.Count < mjs.Count)
        {
            Debug.LogWarningFormat("牌局结束，手牌删除错误：手牌不够, mjItemList.Count:{0}, mjs.Count:{1}", mjItemList.Count.ToString(), mjs.Count.ToString());
        }
        else if (mjItemList.Count > mjs.Count)
        {
            Debug.LogWarningFormat("牌局结束，手牌删除错误：手牌多了, mjItemList.Count:{0}, mjs.Count:{1}", mjItemList.Count.ToString(), mjs.Count.ToString());
        }

        // Tiles are paired by position: values beyond the hand's length are skipped, and extra
        // hand tiles keep their old values after the warnings above.
        for (int i = 0; i < mjs.Count; i++)
        {
            if (i < mjItemList.Count)
            {
                var mjItem = mjItemList[i];
                var prefabs = Singleton<MJResMgr>.instance.GetMJRes(mjs[i]);                
                prefabs.transform.SetParent(transform.Find("Special/MjParent").transform);
                prefabs.transform.localScale = mjItem.transform.localScale;
                prefabs.transform.localEulerAngles = mjItem.transform.localEulerAngles;
                prefabs.transform.localPosition = mjItem.transform.localPosition;
                // The old tile is despawned only after its scale, rotation and position have been
                // copied to the new one.
                Singleton<MJResMgr>.instance.DespawnMJ(mjItem.transform);                
                MJItem m = prefabs.GetComponent<MJItem>();
                mjItemList[i] = m;
               
                //癞子特效
                if(SvrFieldUtility.IsLaiziOrBaoPai(m.mjV))
                {
                    m.ShowLaiziTag(0, 1f);
                }
            }
        }
     
        Singleton<TransMgr>.instance.TransCompleted("RoundResultChangeOtherTiles");
    }

    /// <summary>
    /// 隐藏自己的牌（其他服务器版本）
    /// </summary>
    protected override void HideOwnCard(HandMJData handMJData = null)
    {
        // A second hide changes nothing but still completes the transaction.
        if (isHideOwnMj)
        {
            TransMgr.Instance.TransCompleted("HuHideOwnCard");
            return;
        }
        isHideOwnMj = true;
        mOwnMjY = HideOwnWjY;
        for (int i = mjItemList.Count - 1; i >= 0; i--)
        {
            GameObject go = mjItemList[i].gameObject;
            MJItem mjItem = go.GetComponent<MJItem>();
            // Clearing first removes a standing shadow, since setting Down alone does not remove
            // other kinds.
            mjItem.SetShadowMode(MJItem.MJItemShadow.None);
            //设置为平躺的平躺的影子
            mjItem.SetShadowMode(MJItem.MJItemShadow.Down);
            //麻将翻转，动画
            if (handMJData != null && !handMJData.isAnim)
            {
                //认输直接操作
                go.transform.localEulerAngles = new Vector3(-90, 0, 0);
                // The immediate path runs only for a non-null handMJData with isAnim false; a null
                // argument takes the 0.5 s tween.
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, HideOwnWjY, go.transform.localPosition.z);
            }
            else
            {
                // Rotation and the Y move are separate tweens that run together, and the
                // transaction below completes right away rather than when they finish.
                go.transform.DOLocalRotate(new Vector3(-90, 0, 0), 0.5f);
                go.transform.DOLocalMoveY(HideOwnWjY, 0.5f);
            }
        }
        TransMgr.Instance.TransCompleted("HuHideOwnCard");
    }

    /// <summary>
    /// 对新的牌或者摸上来的牌设置材质球
    /// </summary>
    protected override void DrawMJSetMaterial(MJItem item)
    {
        //设置为站立的麻将影子
        item.SetShadowMode(MJItem.MJItemShadow.Stand);
    }
    #endregion
}
