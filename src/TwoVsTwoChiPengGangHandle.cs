/*
 * Lays out chi, peng and gang meld groups on the friend row at scale 570, with tiles tilted -40
 * degrees on X. Each meld gets a new parent object under this transform. Inside that parent, tiles
 * run leftwards along negative x from zero. The shared lenSum then advances by the meld's width
 * plus offset, so the next meld starts further along. A peng records its crosswise tile in
 * pengCoverDic so a later type-2 gang can stack the fourth tile on it. Type-0 gangs are stored in
 * unGangCoverDic. All tiles go on layer 5, Unity's UI layer.
 */
using UnityEngine;
using DG.Tweening;

public class TwoVsTwoChiPengGangHandle : ChiPengGangHandle {
    private static float mjScale = 570f;
    private float mRotationX = -40;
    /// <summary>
    /// Scaled tile size: x = 0.05*570+0.0008 ≈ 28.50 is the upright width, y = 19.38, and z = 38.19
    /// is the width a tile takes when laid crosswise.
    /// </summary>
    private Vector3 newMJSize = new Vector3(0.05f * mjScale + 0.0008f, 0.034f * mjScale, 0.067f * mjScale);
    /// <summary>
    /// Added to lenSum after every meld. Because lengths run negative, -1 widens the gap between
    /// melds by one unit.
    /// </summary>
    protected virtual float offset {
        get {
            return -1f;
        }
    }
    public override float MJScale {
        get {
            return mjScale;
        }
    }

    public override Vector3 MJSize {
        get {
            return newMJSize;
        }
    }

    /// <summary>
    /// Half the scaled tile depth, about 19.10.
    /// </summary>
    protected override float animYOffset {
        get {
            return newMJSize.z / 2;
        }
    }



    public override void ChiMJ(ChiMJData chiMJData) {
        GameObject parent = new GameObject("TouchChiParent");
        mParentList.Add(parent);
        parent.transform.SetParent(transform, false);
        parent.transform.localScale = Vector3.one;
        parent.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
        float sourceWidUnit = MJSize.x;
        float sourceCroWidUnit = MJSize.z;
        float sumLen = 0f;

        float firstPosiMinus = 0f;
        for (int i = 0; i < chiMJData.mjList.Count; i++) {
            GameObject res;

            float curWidUnit = 0f;
            float posi_Z_Best = 0f;

            res = Singleton<MJResMgr>.instance.GetMJRes(chiMJData.mjList[i], true);
            mMjObjectList.Add(res.GetComponent<MJItem>());

            res.transform.SetParent(parent.transform);
            res.transform.localScale = new Vector3(MJScale, MJScale, MJScale);
            SetMJLayer(res);

            // The flipped tile is turned -90 degrees on Z if it is first, else +90, and occupies
            // the crosswise width. posi_Z_Best shifts it by -(38.19 - 28.50) / 2 ≈ -4.84 on local
            // y.
            if (chiMJData.flipIndex == i) {
                res.transform.localRotation = Quaternion.Euler(new Vector3(mRotationX, 0f, chiMJData.flipIndex == 0 ? -90f : 90f));
                curWidUnit = sourceCroWidUnit;
                posi_Z_Best = -(sourceCroWidUnit - sourceWidUnit) / 2f;
            } else {
                curWidUnit = sourceWidUnit;
                res.transform.localRotation = Quaternion.Euler(new Vector3(mRotationX, 0f, 0f));
                posi_Z_Best = 0f;
            }
            // sumLen == 0 marks the first tile, which is centred at x = 0. Each later tile is
            // centred half its width past the running edge. For example, three upright tiles sit
            // at 0, -28.50 and -57.00, ending with sumLen ≈ -71.25.
            if (sumLen == 0) {
                res.transform.localPosition = new Vector3(0, -0.02f + posi_Z_Best, 0f);
                sumLen -= curWidUnit / 2;
                firstPosiMinus = -curWidUnit / 2;
            } else {
                res.transform.localPosition = new Vector3(sumLen - curWidUnit / 2, -0.02f + posi_Z_Best, 0f);
                sumLen -= curWidUnit;
            }
        }
        // lenSum is the running row position. The first meld sits at startPosi. Later melds are
        // shifted by half their first tile, so that tile's edge, not its centre, meets the
        // previous end. For example, after a three-tile first meld lenSum ≈ -72.25, and the next
        // upright-led meld is placed at about -86.50.
        if (lenSum == 0f) {
            parent.transform.localPosition = startPosi + new Vector3(lenSum, 0f, 0f);
        } else {
            parent.transform.localPosition = startPosi + new Vector3(lenSum + firstPosiMinus, 0f, 0f);
            lenSum += firstPosiMinus;
        }
        lenSum += sumLen + offset;
    }

    public override void PengMJ(PengMJData pengMJData) {
        GameObject parent = new GameObject("TouchPengParent");

        mParentList.Add(parent);
        parent.transform.SetParent(transform, false);
        parent.transform.localScale = Vector3.one;
        parent.transform.localEulerAngles = new Vector3(90f, 0f, 0f);

        float sourceWidUnit = MJSize.x;
        float sourceCroWidUnit = MJSize.z;
        float sumLen = 0f;
        float firstPosiMinus = 0f;
        for (int i = 0; i < pengMJData.mjList.Count; i++) {
            GameObject res;

            float curWidUnit = 0f;
            float posi_Z_Best = 0f;
            int num = pengMJData.mjList[i];
            res = Singleton<MJResMgr>.instance.GetMJRes(num, true);
            mMjObjectList.Add(res.GetComponent<MJItem>());

            res.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);

            res.transform.SetParent(parent.transform);
            res.transform.localScale = new Vector3(MJScale, MJScale, MJScale);
            SetMJLayer(res);

            if (pengMJData.flipIndex == i) {
                res.transform.localRotation = Quaternion.Euler(new Vector3(mRotationX, 0, -90f));
                curWidUnit = sourceCroWidUnit;
                posi_Z_Best = -(sourceCroWidUnit - sourceWidUnit) / 2f;
                // Keyed by tile value, so a later peng of the same value overwrites the entry.
                // curLenSum is lenSum before this meld is added.
                pengCoverDic[num] = new BuGangData {
                    curLenSum = lenSum,
                    trans = res.transform,
                    flipIndex = pengMJData.flipIndex
                };
            } else {
                curWidUnit = sourceWidUnit;
                res.transform.localRotation = Quaternion.Euler(new Vector3(mRotationX, 0f, 0f));
                posi_Z_Best = 0f;
            }

            if (sumLen == 0) {
                res.transform.localPosition = new Vector3(0, -0.02f + posi_Z_Best, 0f);
                sumLen -= curWidUnit / 2;
                firstPosiMinus = -curWidUnit / 2;
            } else {
                res.transform.localPosition = new Vector3(sumLen - curWidUnit / 2, -0.02f + posi_Z_Best, 0f);
                sumLen -= curWidUnit;
            }
        }

        // This local shadows the startPosi field, which is why the field is read through this.
        Vector3 startPosi = Vector3.zero;
        if (lenSum == 0f) {
            startPosi = this.startPosi + new Vector3(lenSum, 0f, 0f);
        } else {
            startPosi = this.startPosi + new Vector3(lenSum + firstPosiMinus, 0f, 0f);
            lenSum += firstPosiMinus;
        }

        parent.transform.localPosition = startPosi;
        lenSum += sumLen + offset;
    }

    public override void GangMJ(GangMJData gangMJData) {
        float sourceWidUnit = MJSize.x;
        float sourceCroWidUnit = MJSize.z;
        // Type 2 adds the fourth tile onto an existing peng. The tile is parented to that peng's
        // group and copies the flipped tile's rotation. It is offset by one upright width on local
        // y and -18.5 on z. lenSum is not changed because no row width is added. With no recorded
        // peng, only an error is logged.
        if (gangMJData.type == 2) {
            int num = gangMJData.mjList[0];
            BuGangData tmp;
            if (pengCoverDic.TryGetValue(num, out tmp)) {
                GameObject res;
                res = Singleton<MJResMgr>.instance.GetMJRes(num, true);
                mMjObjectList.Add(res.GetComponent<MJItem>());

                res.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
                tmp.buObj = res;
                res.transform.SetParent(tmp.trans.parent);
                res.transform.localScale = new Vector3(MJScale, MJScale, MJScale);
                res.transform.localEulerAngles = tmp.trans.localEulerAngles;
                Vector3 localPosi = Vector3.zero;
                localPosi = tmp.trans.localPosition + new Vector3(0f, sourceWidUnit, -18.5f);

                res.transform.localPosition = localPosi;
                SetMJLayer(res);
            } else {
                Debug.LogError("pengCoverDic not found, mjV = " + num);
            }
        } else {
            // Type 0 is stored by its first tile's value before drawing.
            if (gangMJData.type == 0) {
                int num = gangMJData.mjList[0];
                unGangCoverDic[num] = gangMJData;
            }
            GameObject parent = new GameObject("TouchGangParent");

            mParentList.Add(parent);
            parent.transform.SetParent(transform, false);
            parent.transform.localScale = Vector3.one;
            parent.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
            float sumLen = 0;
            float firstPosiMinus = 0f;
            for (int i = 0; i < gangMJData.mjList.Count; i++) {
                float curWidUnit = 0;
                float posi_Z_Best = 0f;
                GameObject res;
                int num = gangMJData.mjList[i];

                res = Singleton<MJResMgr>.instance.GetMJRes(num, true);
                mMjObjectList.Add(res.GetComponent<MJItem>());
                res.transform.SetParent(parent.transform);
                res.transform.localScale = new Vector3(MJScale, MJScale, MJScale);
                SetMJLayer(res);

                // A type-1 flipped tile lies crosswise like a peng. A type-0 flipped tile stays
                // upright and is turned 180 degrees on Y unless isNeedShowAnGang is set. Any other
                // type keeps its default rotation.
                if (gangMJData.flipIndex == i) {
                    res.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
                    if (gangMJData.type == 1) {
                        res.transform.localRotation = Quaternion.Euler(new Vector3(mRotationX, 0, -90f));
                        curWidUnit = sourceCroWidUnit;
                        posi_Z_Best = -(sourceCroWidUnit - sourceWidUnit) / 2;
                    } else if (gangMJData.type == 0) {
                        int degree = gangMJData.isNeedShowAnGang ? 0 : 180;
                        res.transform.localRotation = Quaternion.Euler(new Vector3(mRotationX, degree, 0f));
                        curWidUnit = sourceWidUnit;
                        posi_Z_Best = 0f;
                    }
                } else {
                    curWidUnit = sourceWidUnit;
                    if (gangMJData.type == 1) {

                        res.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Up);
                        res.transform.localRotation = Quaternion.Euler(new Vector3(mRotationX, 0f, 0f));
                    } else if (gangMJData.type == 0) {

                        res.GetComponent<MJItem>().SetShadowMode(MJItem.MJItemShadow.Down);
                        // Non-flipped type-0 tiles are tilted to 130 degrees on X and use the Down
                        // shadow mode.
                        res.transform.localRotation = Quaternion.Euler(new Vector3(130f, 0f, 0f));
                    }
                    posi_Z_Best = 0f;
                }
                // Same right-to-left packing as in ChiMJ and PengMJ.
                if (sumLen == 0) {
                    res.transform.localPosition = new Vector3(0, -0.02f + posi_Z_Best, 0f);
                    sumLen -= curWidUnit / 2;
                    firstPosiMinus = -curWidUnit / 2;
                } else {
                    res.transform.localPosition = new Vector3(sumLen - curWidUnit / 2, -0.02f + posi_Z_Best, 0f);
                    sumLen -= curWidUnit;
                }
            }

            Vector3 startPosi = Vector3.zero;
            // Same anchoring against lenSum as the other meld methods.
            if (lenSum == 0f) {
                startPosi = this.startPosi + new Vector3(lenSum, 0f, 0f);
            } else {
                startPosi = this.startPosi + new Vector3(lenSum + firstPosiMinus, 0f, 0f);
                lenSum += firstPosiMinus;
            }

            parent.transform.localPosition = startPosi;

            lenSum += sumLen + offset;
        }
    }

    public void SetMJLayer(GameObject mj) {
        // Only the tile and its direct children are set to layer 5; deeper descendants keep their
        // layer.
        mj.layer = 5;
        for (int i = 0; i < mj.transform.childCount; i++) {
            mj.transform.GetChild(i).gameObject.layer = 5;
        }
    }

    public void ResetFriendHandlerTiles() {
        // Delegates to the inherited Reset.
        Reset();
    }
}
