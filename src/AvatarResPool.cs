/*
 * Pools avatar prefabs loaded from the Avatar/ resource folder in one PoolManager spawn pool that
 * survives scene loads. A request for a registered prefab spawns an instance at once. Otherwise
 * its callback joins a queue for that name, and the prefab is loaded and registered by
 * CreatePrefabPool. Every queued callback then receives its own spawned instance. If registration
 * or spawning fails, HandleSpawnAvatorFailed loads the asset again and passes that loaded object
 * instead of a pooled instance. Clear frees the whole pool, and ReleasePrePools frees only its
 * idle instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LGui;
using PathologicalGames;

public class AvatarResPool
{
    private string m_poolName = "AvatarRes"; 
    private string m_path = "Avatar/";// res/Avatar 文件夹
    private SpawnPool m_pool;
    List<string> loadedList = new List<string>();
    long startTime;
    /// <summary>
    /// Pending callbacks for each prefab name, waiting for that prefab to be registered.
    /// </summary>
    Dictionary<string, Queue<Action<string, object, object>>> m_WaitUnloadObjs =
        new Dictionary<string, Queue<Action<string, object, object>>>();
    Dictionary<string, UnityEngine.Object> m_AlreadyLoadObjs =
        new Dictionary<string, UnityEngine.Object>();
    public AvatarResPool()
    {
        m_pool = PoolManager.Pools.Create(m_poolName);
        m_pool.dontDestroyOnLoad = true;
        // Parks the pool root far from the origin, where idle instances sit.
        m_pool.transform.localPosition = new Vector3(10000.0f, 10000.0f, 0.0f);
        startTime = DateTime.Now.Ticks;
    }

    /// <summary>
    /// Synchronous lookup that never loads. It logs and returns null unless the prefab is already
    /// registered.
    /// </summary>
    public GameObject GetAvator(string name)
    {
        GameObject avator = null;
        if (m_pool.prefabs.ContainsKey(name))
        {
            Transform avatorTran = m_pool.Spawn(name);
            if (avatorTran != null)
            {
                avator = avatorTran.gameObject;
            }
        }
        else
        {
            Debug.LogError("AvataraResPool GetAvatar m_pool's avator = null");
        }
        return avator;
    }

    public void GetAvator(string name, Action<string, object, object> callback, object arg)
    {
        if (m_pool.prefabs.ContainsKey(name))
        {
            SpawnAvator(name, callback, arg);
        }
        else
        {
            if (string.IsNullOrEmpty(name))
            {
                if (callback != null)
                {
                    callback(name, null, arg);
                }
                return;
            }

            // Each queued callback keeps the arg of its own request. This matters because the
            // drain passes the arg of whichever load completes.
            Action<string, object, object> queued = callback == null ? null : (n, o, a) => callback(n, o, arg);
            if (m_WaitUnloadObjs.ContainsKey(name))
            {
                lock (m_WaitUnloadObjs[name])
                {
                    m_WaitUnloadObjs[name].Enqueue(queued);
                }
            }
            else
            {
                Queue<Action<string, object, object>> callbackList = new Queue<Action<string, object, object>>();
                callbackList.Enqueue(queued);
                m_WaitUnloadObjs[name] = callbackList;
            }

            // Every unregistered request starts its own load. The first to finish registers the
            // prefab and drains the whole queue; later ones find the prefab present and no queue
            // left.
            LGui.LGuiGlobal.Tool.LoadImmediate(name, m_path + name, (loadName, loadObj) => {
                if (!m_pool.prefabs.ContainsKey(name))
                {
                    CreatePrefabPool(loadName, loadObj);
                }

                if (m_pool.prefabs.ContainsKey(name))
                {
                   OnLoadCompleteHandleQueue(loadName, loadObj, arg);
                }
                else
                {
                    // Registration failed, so only this request's callback is answered, through
                    // the fallback load.
                    HandleSpawnAvatorFailed(name, callback, arg); 
                }
                
            });
        }
    }

    private void OnLoadCompleteHandleQueue(string keyName, object loadObj, object arg)
    {
        if (m_WaitUnloadObjs.ContainsKey(keyName))
        {
            lock (m_WaitUnloadObjs[keyName])
            {
                // Null entries, queued for requests that had no callback, are dropped without
                // spawning.
                while (m_WaitUnloadObjs[keyName].Count > 0)
                {
                    Action<string, object, object> callback = m_WaitUnloadObjs[keyName].Dequeue();
                    if (callback != null)
                    {
                        SpawnAvator(keyName, callback, arg);
                    }
                }

                if (m_WaitUnloadObjs[keyName].Count == 0)
                {
                    m_WaitUnloadObjs.Remove(keyName);
                }
                else
                {
                    Debug.LogErrorFormat("删除m_WaitUnloadObjs的key:{0}错误", keyName);
                }
            }
        }
    }

    public void DespawnAvator(Transform tran)
    {
        if (m_pool != null && tran != null)
        {
            // Reparents under the pool root with local values kept, then zeroes the position
            // before despawning.
            tran.SetParent(m_pool.gameObject.transform,false);
            tran.localPosition = Vector3.zero;
            m_pool.Despawn(tran);
        }
    }

    //场景切换时清除所有动作
    public void Clear()
    {
        if (m_pool != null && PoolManager.Pools.ContainsKey(m_poolName))
        {
            // Destroyed only if still registered under this name, so repeated calls skip it.
            PoolManager.Pools.Destroy(m_poolName);
        }

        loadedList.Clear();
        ClearResources();

    }

    public void ClearResources()
    {
        foreach (KeyValuePair<string, UnityEngine.Object> tempList in m_AlreadyLoadObjs)
        {
            // res gc
            UnityEngine.Object resObj = tempList.Value;
            if (resObj != null)
            {
                Type tp = resObj.GetType();
 
                // This is an exact type comparison. Only these three asset types are unloaded;
                // subclasses and all other types are logged and skipped.
                if (tp == typeof(Texture) || tp == typeof(Texture2D) || tp == typeof(Mesh))
                {
                    Resources.UnloadAsset(resObj);
                }
                else
                {
                    Debug.LogFormat("ClearResources {0} is not Texture/Texture2D/Mesh ", resObj.name);
                }
            }
        }

        m_AlreadyLoadObjs.Clear();
    }


    private void SpawnAvator(string name, Action<string, object, object> callback, object arg)
    {
        Transform avatorTran = m_pool.Spawn(name);
        if (avatorTran != null)
        {
            if (callback != null)
            {
                callback(name, avatorTran.gameObject, arg);
            }

        }
        else
        {
            Debug.LogError("avatorpool spawn failed");
            // Spawn returned null, so the caller gets the loaded asset instead.
            HandleSpawnAvatorFailed(name, callback, arg);
        }

    }

    private void HandleSpawnAvatorFailed(string avatorName, Action<string, object, object> callback, object arg)
    {
        Debug.LogError("avatorpool spawn failed handler");
        Debug.LogError(arg);
        // The callback receives the loaded asset itself, not a spawned instance.
        LGui.LGuiGlobal.Tool.LoadImmediate(avatorName, m_path + avatorName, (name, obj) =>
        {
            if (callback != null)
            {
                callback(name, obj, arg);
            }

            Debug.LogError(arg);
        });
    }

    void InitAvatorPool()
    {
        if (GameConstDataMgr.avatarConfig == null)
            return;

        foreach (KeyValuePair<string, AvatarConfig> param in GameConstDataMgr.avatarConfig)
        {
            AvatarConfig avator = param.Value as AvatarConfig;
            if (avator != null)
            {
                string avatorName = avator.type;
                // loadedList keeps each avatar type from being loaded twice; Clear empties it.
                if (!loadedList.Contains(avatorName))
                {
                    loadedList.Add(avatorName);
                    LoadAsync(avatorName,m_path);
                }
            }
        }
    }

    private void LoadAsync(string name, string path)
    {
        if (string.IsNullOrEmpty(name))
            return;

        // Loaded assets go straight to CreatePrefabPool, which registers them.
        LGui.LGuiGlobal.Tool.LoadImmediate(name, path + name, CreatePrefabPool);
    }

    void CreatePrefabPool(string name, object obj)
    {
        // Null or non-GameObject assets are logged and left unregistered, which sends GetAvator
        // down the HandleSpawnAvatorFailed path.
        if (obj == null)
        {
            Debug.LogError("AvatarResPool OnLoadOver , obj is null, name is " + name);
            return;
        }
        GameObject avator = obj as GameObject;
        if (avator == null)
        {
            Debug.LogError("AvatarResPool OnLoadOver , prefeb is null ");
            return;
        }
        PrefabPool poolItem = new PrefabPool(avator.transform);
        m_pool.CreatePrefabPool(poolItem);
        poolItem.cullDespawned = false; 
        poolItem.limitAmount = 10;
    }

    /// <summary>
    /// 释放prePool没有被使用的件
    /// </summary>
    public void ReleasePrePools()
    {
        if (m_pool != null)
        {
            foreach (KeyValuePair<string, PrefabPool> param in m_pool.prefabPools)
            {
                if (param.Value != null)
                {
                    PrefabPool pool = param.Value;
                   releaseOnePrePool(pool);
                }
            }
        }
    }

    /// <summary>
    /// 释放一个prePool中没有被使用的件
    /// </summary>
    /// <param name="pool"></param>
    void releaseOnePrePool(PrefabPool pool)
    {
        // Only prefabs with nothing spawned and something despawned are emptied. Each idle
        // instance is removed from the list before it is destroyed.
        if (null != pool && pool.spawned.Count == 0 && pool._despawned.Count > 0)
        {
            while (pool._despawned.Count > 0)
            {
                Transform tf = pool._despawned[0];
                pool._despawned.RemoveAt(0);
                GameObject.Destroy(tf.gameObject);
            }
        }
    }
}
