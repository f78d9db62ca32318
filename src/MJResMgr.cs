/*
 * Serves pooled mahjong tiles, wall tiles and shadows, and the shared materials that recolour
 * them. The MJPool lives in a static field, is created lazily by the mjPool property or
 * CreateMJRes, and is dropped by Dispose. OnGS must run before the material getters or tile
 * factories return real materials, because every material field starts null and is only loaded
 * there. GetMJRes and GetWallMJRes spawn a tile, attach an MJItem and set its material from the
 * viewing seat. The SetTo* helpers later swap the first child's shared material, and DespawnMJ
 * strips per-use state before giving the tile back to the pool.
 */
using UnityEngine;
using DG.Tweening;

public class MJResMgr : Singleton<MJResMgr>
{
    private static MJResMgr m_instance = null;
    /// <summary>
    /// Static, so every MJResMgr instance shares one pool; the constructor and Dispose both reset
    /// it.
    /// </summary>
    private static MJPool s_mjPool = null;

    private Material normalMat = null;
    private Material normalOwnMat = null;
    private Material normalLeftMat = null;
    private Material normalRightMat = null;
    private Material grayMat = null;
    private Material focusMat = null;
    private Material alphaMat = null;
    private Material moreAlphaMat = null;
    private Material specialInfoMat = null;
    private Material hdlyMat = null;
    private Material leftWallMat = null;
    private Material rightWallMat = null;
    private Material ownWallMat = null;
    private Material frontWallMat = null;
    private Material defaultTableMat = null;
    private Material goldMat = null;
    public Material GetDefaultTableMat()
    {
        return defaultTableMat;
    }

    public Material GetMJMat()
    {
        return normalMat;
    }

    public Material GetGrayMat()
    {
        return grayMat;
    }

    public Material GetFocusMat()
    {
        return focusMat;
    }

    public Material GetAlphaMat()
    {
        return alphaMat;
    }

    public Material GetMoreAlphaMat()
    {
        return moreAlphaMat;
    }

    public Material GetSpecialInfoMat()
    {
        return specialInfoMat;
    }

    public Material GetMJOwnMat()
    {
        return normalOwnMat;
    }

    public Material GetCurMat(GameObject mj)
    {
        // Tile prefabs are expected to carry their MeshRenderer on the first child; every material
        // helper below relies on the same layout.
        return mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial;
    }

    public Material GetHdlyMat()
    {
        return hdlyMat;
    }

    public Material GetGoldMat()
    {
        return goldMat;
    }

    public override void Dispose()
    {
        // Destroys the whole PoolManager pool, then clears the field so the next mjPool access or
        // CreateMJRes builds a fresh one.
        if (s_mjPool != null)
        {
            s_mjPool.Dispose();
            s_mjPool = null;
        }
    }

    public MJResMgr()
    {
        // A new manager starts without a pool reference; one is built on first use.
        s_mjPool = null;
    }

    public void CreateMJRes()
    {
        if (s_mjPool == null)
        {
            s_mjPool = new MJPool();
        }
    }

    private GameObject GetMJPrefab(int value, bool bOwn = false, int viewSeat = -1)
    {
        string clientID;
        // Values below 10 get a leading zero so the name matches the two-digit prefab names: value
        // 5 gives "mjpai05", value 23 gives "mjpai23".
        if (value < 10)
        {
            clientID = "mjpai0" + value;
        }
        else
        {
            clientID = "mjpai" + value;
        }

        GameObject obj = null;

        obj = mjPool.GetMJ(clientID);
        if (obj != null)
        {
            // Finds the child named exactly like the prefab, which must exist or the .gameObject
            // access throws.
            MeshRenderer render = obj.transform.Find(clientID).gameObject.GetComponent<MeshRenderer>();
            if (render != null)
            {
                // Own tiles always get the own material. Other tiles pick by viewSeat: 2 uses the
                // right-hand material, 4 the left-hand one, and any other seat, including the
                // default -1, uses the normal material.
                if (bOwn == false)
                {
                    if (viewSeat == 2)
                    {
                        render.sharedMaterial = normalRightMat;
                    }
                    else if (viewSeat == 4)
                    {
                        render.sharedMaterial = normalLeftMat;
                    }
                    else
                    {
                        render.sharedMaterial = GetMJMat();
                    }
                }
                else
                {
                    render.sharedMaterial = GetMJOwnMat();
                }
            }
        }

        return obj;
    }

    /// <summary>
    /// 获得一个麻将资源
    /// Mahjong Resoure
    /// </summary>
    public GameObject GetMJRes(int value, bool needBoxCollider = false, Vector3 boxSize = default(Vector3), int viewSeat = -1)
    {
        // needBoxCollider is also passed as bOwn, so a request for a collider also selects the
        // own-hand material and viewSeat is ignored.
        GameObject mj = GetMJPrefab(value, needBoxCollider, viewSeat);
        if (mj != null)
        {
            GameObject obj = mj;
            MJItem item = obj.GetComponent<MJItem>();
            if (item == null)
            {
                item = obj.AddComponent<MJItem>();
            }
            // Pooled objects are reused, so MJItem is re-initialised with the new value on every
            // spawn.
            item.Init(value);

            if (needBoxCollider == true)
            {
                BoxCollider box = obj.GetComponent<BoxCollider>();
                if (box == null)
                {
                    box = obj.AddComponent<BoxCollider>();
                }
                // The collider is sized to boxSize on every spawn. DespawnMJ destroys it, so a
                // tile reused without a collider does not keep one.
                box.size = boxSize;

                item.boxCollider = box;

                // Both the root and its first child go on layer 9 with a collider, and back to
                // layer 0 without one, so a reused tile never keeps a stale layer.
                obj.layer = 9;
                obj.transform.GetChild(0).gameObject.layer = obj.layer;
            }
            else
            {
                obj.layer = 0;
                obj.transform.GetChild(0).gameObject.layer = obj.layer;
            }

            MeshRenderer render = obj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();

            // Shadows are turned off on each spawn; shadows come from the separate shadow pool
            // instead.
            render.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            render.receiveShadows = false;

            return obj;
        }

        return null;
    }

    /// <summary>
    /// 获取墙上的麻将 牌
    /// mahjong in Wall
    /// </summary>
    public GameObject GetWallMJRes(int viewSeat = 0)
    {
        // The result is used without a null check, so the wall pool must be able to spawn.
        GameObject mj = mjPool.GetWallMJ();

        GameObject obj = mj;

        if (obj.GetComponent<MJItem>() == null)
        {
            MJItem item = obj.AddComponent<MJItem>();
        }

        MeshRenderer render = obj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();

        render.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        render.receiveShadows = false;
        // Seats 0 and 2 both use the front wall material, 1 the right one, 3 the left one, and any
        // other value the own wall material.
        if (viewSeat == 0)
        {
            render.sharedMaterial = frontWallMat;
        }
        else if (viewSeat == 1)
        {
            render.sharedMaterial = rightWallMat;
        }
        else if (viewSeat == 2)
        {
            render.sharedMaterial = frontWallMat;
        }
        else if (viewSeat == 3)
        {
            render.sharedMaterial = leftWallMat;
        }
        else
        {
            render.sharedMaterial = ownWallMat;
        }


        return obj;
    }

    public GameObject GetShadow(string shadowName)
    {
        GameObject shadow = mjPool.GetShadow(shadowName);
        if (shadow != null)
        {
            return shadow;
        }

        return null;
    }

    /// <summary>
    /// This and the other SetTo* helpers replace the shared material on the first child, so the
    /// change applies to the given tile only. A null tile is returned unchanged.
    /// </summary>
    public GameObject SetToGrayMat(GameObject mj)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = Singleton<MJResMgr>.instance.GetGrayMat();
        }
        return mj;
    }

    public GameObject SetToAlphaMat(GameObject mj)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = Singleton<MJResMgr>.instance.GetAlphaMat();
        }
        return mj;
    }

    public GameObject SetToMoreAlphaMat(GameObject mj)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = Singleton<MJResMgr>.instance.GetMoreAlphaMat();
        }
        return mj;
    }

    public GameObject SetToSpecialInfoMat(GameObject mj)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = Singleton<MJResMgr>.instance.GetSpecialInfoMat();
        }
        return mj;
    }

    public GameObject SetToHdlyGoldMat(GameObject mj)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = Singleton<MJResMgr>.instance.GetHdlyMat();
        }
        return mj;
    }

    public GameObject SetTofocusMat(GameObject mj)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = Singleton<MJResMgr>.instance.GetFocusMat();
        }
        return mj;
    }

    public GameObject SetMat(GameObject mj, Material mat)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = mat;
        }
        return mj;
    }

    public GameObject SetToGoldMat(GameObject mj)
    {
        if (mj != null)
        {
            mj.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().sharedMaterial = Singleton<MJResMgr>.instance.GetGoldMat();
        }
        return mj;
    }

    /// <summary>
    /// Lazily creates the shared pool, so the getters work even when CreateMJRes was never called.
    /// </summary>
    private MJPool mjPool
    {
        get
        {
            if (s_mjPool == null)
            {
                s_mjPool = new MJPool();
            }
            return s_mjPool;
        }
    }


    public void DespawnMJ(Transform tran)
    {
        // Stops tweens targeting this transform so they cannot keep moving it after it returns to
        // the pool. The tile is also reactivated so it goes back in an active state.
        DOTween.Kill(tran);
        tran.gameObject.SetActive(true);

        if (s_mjPool != null)
        {
            BoxCollider boxCollider = tran.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                // Collider removed immediately so the next GetMJRes starts without one and adds a
                // new one only when asked.
                GameObject.DestroyImmediate(boxCollider);
            }

            // Assumes an MJItem is present, which GetMJRes and GetWallMJRes guarantee for tiles
            // they hand out.
            tran.GetComponent<MJItem>().Clear();

            s_mjPool.DespawnMJ(tran);
        }
    }

    public void DespawnShadow(Transform tran)
    {
        // Shadows go through the same pool despawn, without the tween, collider or MJItem clean-up
        // that tiles get.
        if (s_mjPool != null)
        {
            s_mjPool.DespawnMJ(tran);
        }
    }

    public void OnGS()
    {
        #region unload
        // Unloads whatever materials a previous call loaded before loading the current set, so
        // calling OnGS again replaces them.
        if (null != defaultTableMat)
        {
            Resources.UnloadAsset(defaultTableMat);
            defaultTableMat = null;
        }
        if (null != normalMat)
        {
            Resources.UnloadAsset(normalMat);
            normalMat = null;
        }

        if (null != grayMat)
        {
            Resources.UnloadAsset(grayMat);
            grayMat = null;
        }

        if (null != focusMat)
        {
            Resources.UnloadAsset(focusMat);
            focusMat = null;
        }

        if (alphaMat != null)
        {
            Resources.UnloadAsset(alphaMat);
        }
        if (moreAlphaMat != null)
        {
            Resources.UnloadAsset(moreAlphaMat);
        }

        if (leftWallMat != null)
        {
            Resources.UnloadAsset(leftWallMat);
        }

        if (normalOwnMat != null)
        {
            Resources.UnloadAsset(normalOwnMat);
        }

        if (normalRightMat != null)
        {
            Resources.UnloadAsset(normalRightMat);
        }

        if (normalLeftMat != null)
        {
            Resources.UnloadAsset(normalLeftMat);
        }

        if (rightWallMat != null)
        {
            Resources.UnloadAsset(rightWallMat);
        }

        if (frontWallMat != null)
        {
            Resources.UnloadAsset(frontWallMat);
        }

        if (ownWallMat != null)
        {
            Resources.UnloadAsset(ownWallMat);
        }

        if (hdlyMat != null)
        {
            Resources.UnloadAsset(hdlyMat);
        }

        if (goldMat != null)
        {
            Resources.UnloadAsset(goldMat);
        }

        #endregion
        // Each name first goes through GetPlatformMaterialPath, so the platform config can
        // redirect it to another asset. ownWallMat and normalOwnMat load the same name.
        normalMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal")) as Material;
        grayMat = Resources.Load(GetPlatformMaterialPath("MjPai_Dark")) as Material;
        focusMat = Resources.Load(GetPlatformMaterialPath("MjPai_Focus")) as Material;
        alphaMat = Resources.Load(GetPlatformMaterialPath("MjPai_Alpha")) as Material;
        moreAlphaMat = Resources.Load(GetPlatformMaterialPath("MjPai_Alpha_02")) as Material;
        normalOwnMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal_Own")) as Material;
        normalLeftMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal_Left_Shoupai")) as Material;
        normalRightMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal_Right_Shoupai")) as Material;
        specialInfoMat = Resources.Load(GetPlatformMaterialPath("MjPai_Special_Info")) as Material;
        leftWallMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal_Left")) as Material;
        rightWallMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal_Right")) as Material;
        frontWallMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal_Front")) as Material;
        ownWallMat = Resources.Load(GetPlatformMaterialPath("MjPai_Normal_Own")) as Material;
        hdlyMat = Resources.Load(GetPlatformMaterialPath("MJPai_hdly_gold")) as Material;
        goldMat = Resources.Load(GetPlatformMaterialPath("MjPai_Gold")) as Material;
        defaultTableMat = Resources.Load(GetPlatformMaterialPath("Table")) as Material;
    }

    public GameObject GetHand(int handType)
    {
        GameObject gameObject = null;
        // Types below 1000 use "Hand_10001" and all others "Hand_10002": 5 gives Hand_10001, 1200
        // gives Hand_10002.
        if (handType < 1000)//旧
        {
            gameObject = Singleton<HandResManager>.instance.GetHandPrefab("Hand_10001");
        }
        else//新
        {
            gameObject = Singleton<HandResManager>.instance.GetHandPrefab("Hand_10002");
        }

        return gameObject;
    }

    /// <summary>
    /// 获取新资源
    /// </summary>
    private string GetPlatformMaterialPath(string targetPath)
    {
       
        // A configured key is replaced by its CommonMaterial path. Otherwise the name itself is
        // used as the Resources path, so "Table" with no entry loads "Table".
        if (GameConstDataMgr.platformMjMaterialConfig.ContainsKey(targetPath))
        {
            targetPath = GameConstDataMgr.platformMjMaterialConfig[targetPath].CommonMaterial;
        }

        return targetPath;
    }

}
