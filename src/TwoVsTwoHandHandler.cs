/*
 * Holds the player's own tiles in the two-versus-two layout at a fixed 750x scale, sorting them,
 * deleting them in sorted order, and drawing them on the UI layer. Reset kills any deal-flip
 * tweens still running from PlayAfterFaiPaiAnim before the base class clears the hand. Compare
 * orders tiles by suit rank, then by face value. A tile in the seat's chosen void suit sorts last,
 * and a wildcard tile sorts first.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class TwoVsTwoHandHandler : OwnHandHandlerBase
{
    public override bool IsSelf { get { return true; } }

    static float mjScale = 750f;
    /// <summary>
    /// With the scale at 750 this works out to about (37.5008, 25.5, 50.25).
    /// </summary>
    Vector3 newMJSize = new Vector3(0.05f * mjScale + 0.0008f, 0.034f * mjScale, 0.067f * mjScale);
    public override float MJScale
    {
        get
        {
            return mjScale;
        }
    }
    public override Vector3 MJSize
    {
        get
        {
            return newMJSize;
        }
    }
    /// <summary>
    /// Tracks the deal-flip sequences that are still running so that Reset can kill them; each
    /// sequence removes itself from the list when it completes.
    /// </summary>
    List<Sequence> mFaPaiSequenceList = new List<Sequence>();
    public override void Reset()
    {
        foreach (var tweenSequnce in mFaPaiSequenceList)
        {
            tweenSequnce.Kill();
        }
        mFaPaiSequenceList.Clear();
        base.Reset();
    }
    protected override float GetStartPosX()
    {
        return 0;
    }

    protected override float MJOffset
    {
        get { return GameConstDef.MPOffset * 600; }
    }

    protected override void DrawMJSetMJPosi(bool hasHand, bool isAnim, Vector3 targetRotation, MJItem mjOwn)
    {
        base.DrawMJSetMJPosi(hasHand, isAnim, targetRotation, mjOwn);
    }

    protected override void DrawMJSetMaterial(MJItem item)
    {
        if (item.boxCollider != null)
        {
            // Moves the collider's center down by half of mBoxY. Only tiles that have a collider
            // get the shadow and gray changes.
            item.boxCollider.center = new Vector3(0, -mBoxY / 2f, 0);
            item.SetShadowMode(MJItem.MJItemShadow.None);
            // While the hand is in the ting state, each newly drawn tile is grayed out and flagged
            // as gray.
            if (isTing)
            {
                MJResMgr.instance.SetToGrayMat(item.gameObject);
                item.isGray = true;
            }
        }
    }

    public override void DeleteMJ(int mjValue, bool isContainFist = false)
    {
        DeleteMJInOrdered(mjValue, isContainFist);

    }
    public override void DeleteMJs(List<int> mjValueList, bool isHSZ = false, bool isContainFist = false)
    {
        // An oversized delete request is only logged; the ordered delete still runs.
        if (mjValueList.Count > mjItemList.Count)
            Debug.LogError("DeleteMJs Error!!  Del Count > MJList Count:" + mjValueList.Count + "," + mjItemList.Count);
        DeleteMJListInOrdered(mjValueList);
    }
    public override void ArrangeInsertMJ(bool isContainDrawMJ = false)
    {

        base.ArrangeInsertMJ(isContainDrawMJ);
        return;
    }

    public override void PlayHandAction(HandGesData handGesData)
    {
    }
    public override void SetMJLayer(GameObject mj)
    {
        // Layer 5 is Unity's built-in UI layer. Only the direct children are moved to it, not
        // deeper descendants.
        mj.layer = 5;

        for (int i = 0; i < mj.transform.childCount; i++)
        {
            mj.transform.GetChild(i).gameObject.layer = 5;
        }
        UIManager.instance.SetFxOrder(mj, 801);
    }
    public void PlayAfterFaiPaiAnim(bool isFast)
    {
        // Starts one sequence per tile, from the last tile to the first. Each tile tips to -90 on
        // X over 0.15s and then returns upright over 0.1s. ArrangeMJ(false) runs once for every
        // tile, as that tile's first half finishes.
        for (int i = mjItemList.Count - 1; i >= 0; --i)
        {
            float rotTime = 0.15f;
            float downTime = 0.1f;
            GameObject mj = mjItemList[i].gameObject;
            Sequence sequence = DOTween.Sequence();
            sequence.Append(mj.transform.DOLocalRotate(new Vector3(-90, 0, 0), rotTime).OnComplete(() =>
            {
                ArrangeMJ(false);
            })).Append(mj.transform.DOLocalRotate(new Vector3(0, 0, 0), downTime)).OnComplete(() =>
            {
                mFaPaiSequenceList.Remove(sequence);
            });
            mFaPaiSequenceList.Add(sequence);
            sequence.Play();

        }
    }

    public override int Compare(MJItem mjItem1, MJItem mjItem2)
    {
        int a = mjItem1.mjV;
        int b = mjItem2.mjV;
        // Maps a suit index to its sort rank, so suits 1 and 2 swap places. For example, 15 (suit
        // 1, value 5) gets rank 2 and 23 (suit 2) gets rank 1, so 23 sorts before 15.
        int[] arr = { 0, 2, 1, 3, 4 };
        int type1 = Mathf.FloorToInt((a / 10));
        int type2 = Mathf.FloorToInt((b / 10));
        int val1 = Mathf.FloorToInt((a % 10));
        int val2 = Mathf.FloorToInt((b % 10));

        int t1 = arr[type1];
        int t2 = arr[type2];
        HuanSanZhangProxy HuanSanZhangProxy = ApplicationFacade.Instance.RetrieveProxyAndRegister<HuanSanZhangProxy>();
        int color = -1;
        // Seats count from 1, so seat N reads queColor[N-1]. A negative entry means no void suit;
        // otherwise that suit gets +100 and sorts after every other suit.
        if (HuanSanZhangProxy != null && HuanSanZhangProxy.GetData.queColor != null &&
            HuanSanZhangProxy.GetData.queColor.Count > 0 && SeatId - 1 < HuanSanZhangProxy.GetData.queColor.Count)
        {
            color = HuanSanZhangProxy.GetData.queColor[SeatId - 1];
            if (color >= 0)
            {
                if (color == type1)
                {
                    t1 += 100;
                }
                if (color == type2)
                {
                    t2 += 100;
                }
            }
        }
        // A wildcard value gets -100 and sorts ahead of all suits. Both tiles of a pair are checked
        // against each wildcard entry, so equal wildcards get the same adjustment.
        List<int> laiZiList = ApplicationFacade.Instance.RetrieveProxyAndRegister<GameTableProxy>().GetGameTableData.Laizi;
        for (int i = 0; i < laiZiList.Count; i++)
        {
            if (a == laiZiList[i])
            {
                t1 -= 100;
            }
            if (b == laiZiList[i])
            {
                t2 -= 100;
                continue;
            }
        }

        // Ranks only tie within the same suit and the same adjustments; the face value (value mod
        // 10) then decides.
        if (t1 == t2)
        {
            return (val1 - val2);
        }
        return (t1 - t2);
    }

    public void ResetFriendHandlerTiles()
    {
        Reset();
    }
}
