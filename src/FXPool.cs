/*
 * Keeps one PoolManager SpawnPool named FXPool alive across scene loads and parked far from the
 * origin, and hands out effect instances from it by Resources path. GetFX turns a path into a pool
 * key (the text after the last slash), builds a prefab pool for that key from Resources on first
 * use, then spawns from it. DespawnFX puts an instance back under the pool root.
 * ResetPool(FxType.Game) destroys the prefab pools for the paths in GameFxName and for the effect
 * names in the special-hu config, so later GetFX calls load those prefabs again. CreateLogTxtPool
 * adds one preloaded, capped pool for the log text prefab, once per instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Each FXPool owns the pool made in its constructor, and all spawning, despawning and resetting go
/// through m_pool. The three name arrays hold full resource paths, not pool keys.
/// </summary>
public class FXPool
{
    /// <summary>
    /// 特效池
    /// </summary>
    public SpawnPool m_pool;
    /// <summary>
    /// 日志prefab
    /// </summary>
    bool isLogTxtCreate;
    /// <summary>
    /// 其他特效名称
    /// </summary>
    string[] CommonFXNames =
    {
        FXPrefabName.Fx_Congratulations,
        FXPrefabName.Fx_UI_Press,
        FXPrefabName.Fx_Jubaopen_Open,
        FXPrefabName.Fx_Jubaopen_Idle,
        FXPrefabName.Fx_Jubaopen_Full,
        FXPrefabName.Fx_UI_JubaopenLibao,
        FXPrefabName.Fx_UI_Flygold_A,
        FXPrefabName.Fx_UI_Flygold_B,
        FXPrefabName.Fx_UI_Main_Jubaopen_Idle,
        FXPrefabName.Fx_UI_Main_Jubaopen_Full,
        FXPrefabName.Fx_UI_Haoyoufang_chuangjianfangjian,
        FXPrefabName.Fx_UI_Haoyoufang_jiarufangjian
    };
    /// <summary>
    /// 牌桌上的特效名称
    /// </summary>
    string[] GameFxName =
    {
        FXPrefabName.Fx_UI_Flyto_btn_Libao,
        FXPrefabName.Fx_UI_Drops_In,
        FXPrefabName.Fx_UI_Renwu,
        FXPrefabName.Fx_MjLight,
        FXPrefabName.Fx_Change,
        FXPrefabName.Fx_Smoke,
        FXPrefabName.Fx_Rain,
        FXPrefabName.Fx_Wind,
        FXPrefabName.Fx_Hupai,
        FXPrefabName.Fx_Hupai_Light,
        FXPrefabName.Fx_UI_Chi,
        FXPrefabName.Fx_UI_Peng,
        FXPrefabName.Fx_UI_Gang,
        FXPrefabName.Fx_UI_Hu,
        FXPrefabName.Fx_UI_Fapai,
        FXPrefabName.Fx_UI_Fapai_01,
        FXPrefabName.Fx_UI_Zimo,
        FXPrefabName.Fx_UI_Yipaoduoxiang,
        FXPrefabName.Fx_UI_Gangshangkaihua,
        FXPrefabName.Fx_UI_Endgame,
        FXPrefabName.Fx_UI_Haidilaoyue,
        FXPrefabName.Fx_UI_Finger,
        FXPrefabName.Fx_UI_Huazhu,
        FXPrefabName.Fx_UI_Tuishui,
        FXPrefabName.Fx_UI_Weitingpai,
        FXPrefabName.Fx_Moon,
        FXPrefabName.Fx_UI_Exchange,
        FXPrefabName.Fx_UI_Zhuanpan_01,
        FXPrefabName.Fx_UI_Zhuanpan_02,
        FXPrefabName.Fx_UI_Qiangganghu,
        FXPrefabName.Fx_UI_Motions_Press,
        FXPrefabName.Fx_UI_Ting,
        FXPrefabName.Fx_UI_Guohu,
        FXPrefabName.Fx_UI_Guohu_Stars,
        FXPrefabName.Fx_Guohu_Btn_Glow,
        FXPrefabName.Fx_UI_Button_Ting,
        FXPrefabName.Fx_UI_Button_Guohu,
        FXPrefabName.Fx_UI_Kaiju,
        FXPrefabName.Fx_UI_Kaiju_Erren,
        FXPrefabName.Fx_UI_Liuju,
        FXPrefabName.Fx_UI_Liuju_02,
        FXPrefabName.Motion_Angry,
        FXPrefabName.Motion_Break,
        FXPrefabName.Motion_Bye,
        FXPrefabName.Motion_Chuckle,
        FXPrefabName.Motion_Crazy,
        FXPrefabName.Motion_Cry,
        FXPrefabName.Motion_Despise,
        FXPrefabName.Motion_Laugh,
        FXPrefabName.Motion_Like,
        FXPrefabName.Motion_Love,
        FXPrefabName.Motion_Proud,
        FXPrefabName.Motion_Stun,
        FXPrefabName.Fx_UI_Haidilaoyue_In,
        FXPrefabName.Fx_Hidilaoyue_MJ_Open,
        FXPrefabName.Fx_Hidilaoyue_MJ_Idle,
        FXPrefabName.Fx_UI_hdly_text_shuzi,
        FXPrefabName.Fx_UI_Haidilaoyue_fanxing,
        FXPrefabName.Fx_Magic_Egg,
        FXPrefabName.Fx_Magic_Boom,
        FXPrefabName.Fx_Magic_Cuizi,
        FXPrefabName.Fx_Magic_Rose,
        FXPrefabName.Fx_Magic_Banzhuan,
        FXPrefabName.Fx_Magic_Egg_Fly,
        FXPrefabName.Fx_Magic_Boom_Fly,
        FXPrefabName.Fx_Magic_Cuizi_Fly,
        FXPrefabName.Fx_Magic_Rose_Fly,
        FXPrefabName.Fx_Magic_Banzhuan_Fly,
        FXPrefabName.Fx_Magic_Bixin,
        FXPrefabName.Fx_Magic_Bixin_Fly,
        FXPrefabName.Fx_Magic_Bixin_Hand,
        FXPrefabName.Fx_Magic_Dabian,
        FXPrefabName.Fx_Magic_Dabian_Fly,
        FXPrefabName.Fx_Magic_Coingun,
        FXPrefabName.Fx_Magic_Coingun_Fly,
        FXPrefabName.Fx_Laizi_3D,
        FXPrefabName.Fx_UI_Laiziqueding,
        FXPrefabName.Fx_UI_Laiziqueding_02,
        FXPrefabName.Fx_Mj_Laizi,
        FXPrefabName.Fx_MaLight_Yel,
        FXPrefabName.Fx_MaLight_Yel_01,
        FXPrefabName.Fx_MaLight_Blue,
        FXPrefabName.Fx_UI_Jinzhu_Title,
        FXPrefabName.Fx_UI_Jinzhu_Jiacheng,
        FXPrefabName.Fx_UI_Jinzhu,
        FXPrefabName.Fx_Jinzhu_Open,
        FXPrefabName.Fx_Jinzhu_Idle,
        FXPrefabName.Fx_Jinzhu_Hammer_anim,
        FXPrefabName.Fx_2v2_anim,
        FXPrefabName.Fx_UI_Canget,
        FXPrefabName.Fx_UI_Zhaniao,
        FXPrefabName.Fx_Zhaniao_Fly,
        FXPrefabName.Fx_Zhaniao_Head,
        FXPrefabName.Fx_UI_Flygold_new,
        FXPrefabName.Fx_Exchange_Huansanzhang,
        FXPrefabName.Fx_Exchange,
        FXPrefabName.Fx_Zhuojipai,
        FXPrefabName.Fx_Mj_Zhuoji_001,
        FXPrefabName.Fx_Mj_Zhuoji_002,
        FXPrefabName.Fx_Mj_Zhuoji_003,
        FXPrefabName.Fx_Zhuajijiesuan_Hupai,
        FXPrefabName.Fx_Zhuajijiesuan_Jiaozui,
        FXPrefabName.Fx_UI_Zhuoniao_Chongfengji,
        FXPrefabName.Fx_UI_Zhuoniao_Zerenji,
        FXPrefabName.Fx_UI_Zhuoniao_Shaoji,
        FXPrefabName.Fx_UI_Sanjiegao,
        FXPrefabName.Fx_UI_Jiulianbaodeng,
        FXPrefabName.Fx_UI_Sijiegao,
        FXPrefabName.Fx_UI_Feifenghuang,
        FXPrefabName.Fx_UI_Qingyise,
        FXPrefabName.Fx_UI_Tianhudihu,
        FXPrefabName.Fx_UI_Shibaluohan,
        FXPrefabName.Fx_UI_Lianqidui,
        FXPrefabName.Fx_UI_Miaoshouhuichun,
        FXPrefabName.Fx_UI_Lvyise
    };
    /// <summary>
    /// 大厅上的特效名称
    /// </summary>
    string[] HallFxName =
    {
        FXPrefabName.Fx_Sunshine,
        FXPrefabName.Fx_Christmas,
        FXPrefabName.Fx_Christmas_libao,
        FXPrefabName.Fx_Zaibao_In,
        FXPrefabName.Fx_Zaibao_Gift,
        FXPrefabName.Fx_Zaibao_Touchmouth,
        FXPrefabName.Fx_Zaibao_Upgrade,
        FXPrefabName.Fx_AddCoin,
        FXPrefabName.Fx_AddDiamond,
        FXPrefabName.Fx_Role_Shadow_Main,
        FXPrefabName.Fx_Role_Shadow_Shop,
        FXPrefabName.Fx_UI_Flygold,
    };
    public FXPool()
    {
        Init();
    }
    void Init()
    {
        // Registers a new SpawnPool under the name FXPool with PoolManager; every later call in
        // this class works on this one pool.
        m_pool = PoolManager.Pools.Create("FXPool");
        var ins = m_pool.gameObject;
        // Keeps the pool object, and the idle instances parented under it, alive across scene
        // loads.
        UnityEngine.Object.DontDestroyOnLoad(ins);
        // Parks the pool root at (10000, 10000, 0). DespawnFX zeroes a returned instance's local
        // position under this root, so idle effects sit at this far-off point instead of at the
        // origin.
        ins.transform.position = new Vector3(10000,10000,0);
        InitFXPool();
    }

    void InitFXPool()
    {

    }
    /// <summary>
    /// 特效类型
    /// </summary>
    public enum FxType
    {
        Game = 0,
        Hall = 1,
        Common = 2,
    }
    /// <summary>
    /// 创建log txt
    /// </summary>
    public void CreateLogTxtPool()
    {
        // isLogTxtCreate makes this a one-time setup. The flag is set only after CreatePrefabPool
        // returns, so if the load throws the flag stays false and a later call tries again.
        if (!isLogTxtCreate)
        {
            PrefabPool pool = new PrefabPool((Resources.Load("UIPrefabs/Log_Txt") as GameObject).transform);
            pool.preloadAmount = 20; //预加载数量
            pool.limitAmount = 200;  //限制池的数量
            m_pool.CreatePrefabPool(pool);
            isLogTxtCreate = true;
        }
    }

    /// <summary>
    /// Returns a spawned instance of the prefab at a Resources path, or null if the spawn fails.
    /// DespawnFX returns the instance to the pool.
    /// </summary>
    public GameObject GetFX(string path)
    {
        // The pool key is the last path segment, so Avatar/Effects/Fx_UI_Gang_02 gives
        // Fx_UI_Gang_02. With no slash, LastIndexOf returns -1 and the +1 makes the whole string
        // the key. Paths in different folders that end in the same name share one key, so both
        // spawn whichever prefab was loaded first.
        string name = path.Substring(path.LastIndexOf('/') + 1);

        GameObject fx = null;
        // The first request for a key builds its prefab pool lazily from Resources. If the path
        // loads nothing, the as-cast yields null and reading .transform throws before any pool is
        // registered.
        if (!m_pool.prefabPools.ContainsKey(name))
        {
            PrefabPool pool = new PrefabPool((Resources.Load(path) as GameObject).transform);
            m_pool.CreatePrefabPool(pool);
        }
        // Spawns by key, not by path, so this works for any prefab pool already registered on
        // m_pool under that name.
        Transform ins = m_pool.Spawn(name);
        if (ins != null)
        {
            fx = ins.gameObject;
        }
        else
        {
            Debug.LogError("Spawn error name:" + name);
        }
        return fx;
    }
    public void Clear()
    {

    }
    /// <summary>
    /// Returns an instance to the pool; a null pool or a null transform is ignored.
    /// </summary>
    public void DespawnFX(Transform tran)
    {
        if (m_pool != null && tran != null)
        {
            // Passing false keeps the local values, and the next line then zeroes the position.
            // The idle instance ends up exactly at the pool root's parked position and no longer
            // follows its former parent.
            tran.SetParent(m_pool.gameObject.transform, false);
            tran.localPosition = Vector3.zero;
            m_pool.Despawn(tran);
        }
    }
    /// <summary>
    /// 重置池
    /// </summary>
    public void ResetPool(FxType fxType)
    {
        // Only FxType.Game removes anything; Hall and Common leave the pool unchanged.
        if( fxType == FxType.Game)
        {
            foreach (string path in GameFxName)
            {
                // Uses the same key rule as GetFX, so each path here matches the pool GetFX built
                // for it. For example, Fx_UI_Chi maps to the key Fx_UI_Chi_02.
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (m_pool != null && m_pool.prefabPools.ContainsKey(name))
                {
                    PrefabPool prefabPool = m_pool.prefabPools[name];
                    // After removal the key is gone from prefabPools, so the next GetFX for it
                    // loads the prefab from Resources again and builds a fresh pool.
                    m_pool.DestroyPrefabPool(prefabPool);
                }
            }
            // Config names are used as keys as they stand, without the slash stripping above, so
            // they match only if they hold bare prefab names. Null entries and empty names are
            // skipped. Normal hu types contribute both fxName and littleFxName.
            foreach (KeyValuePair<string, FxDetailConfig> item in GameConstDataMgr.SpecialHuConfigData.normalHuTypes)
            {
                var value = item.Value;
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.fxName) && m_pool != null && m_pool.prefabPools.ContainsKey(value.fxName))
                    {
                        PrefabPool prefabPool = m_pool.prefabPools[value.fxName];
                        m_pool.DestroyPrefabPool(prefabPool);
                    }
                    if (!string.IsNullOrEmpty(value.littleFxName) && m_pool != null && m_pool.prefabPools.ContainsKey(value.littleFxName))
                    {
                        PrefabPool prefabPool = m_pool.prefabPools[value.littleFxName];
                        m_pool.DestroyPrefabPool(prefabPool);
                    }
                }
            }
            // Big-win hu types are cleared by fxName only; littleFxName is not read in this loop.
            foreach (KeyValuePair<string, FxDetailConfig> item in GameConstDataMgr.SpecialHuConfigData.bigWinHuTypes)
            {
                var value = item.Value;
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(value.fxName) && m_pool != null && m_pool.prefabPools.ContainsKey(value.fxName))
                    {
                        PrefabPool prefabPool = m_pool.prefabPools[value.fxName];
                        m_pool.DestroyPrefabPool(prefabPool);
                    }
                }
            }
        }
    }
}
