/*
 * Singleton front for avatar prefabs. It holds one static AvatarResPool, which is built lazily on
 * the first request or by CreateRes, and released by Dispose.
 */
using System;
using LGui;
using PathologicalGames;
using UnityEngine;

public class AvatarResManager : Singleton<AvatarResManager>{

    private static AvatarResManager m_instance;

    private static AvatarResPool m_avatorPool;

    private AvatarResPool AvatorPool
    {
        get
        {
            if (m_avatorPool == null)
            {
                m_avatorPool = new AvatarResPool();
            }

            return m_avatorPool;
        }
    }

    /// <summary>
    /// Constructing a manager drops the static pool reference, so the next access builds a new
    /// pool.
    /// </summary>
    public AvatarResManager()
    {
        m_avatorPool = null;
    }

    public void CreateRes()
    {
        if (m_avatorPool == null)
            m_avatorPool = new AvatarResPool();
    }

    public void GetAvatorPrefab(string avatorName, Action<string, object, object> callback, object arg = null)
    {
        // An empty name is answered at once with a null object and never reaches the pool.
        if (string.IsNullOrEmpty(avatorName))
        {
            if (callback != null)
            {
                callback(avatorName, null, arg);
            }
            return;
        }
        AvatorPool.GetAvator(avatorName, callback, arg);
    }

    //动作播放完成后回收
    public void Despawn(Transform tran)
    {
        // The object is reactivated before it is returned to the pool. If no pool exists, it is
        // only reactivated.
        tran.gameObject.SetActive(true);
        if (m_avatorPool != null)
            m_avatorPool.DespawnAvator(tran);
    }

    public override void Dispose()
    {
        if (m_avatorPool != null)
        {
            m_avatorPool.Clear();
            m_avatorPool = null;
        }
    }

    //场景切换时释放未使用的资源
    public void ClearResources()
    {
        // Destroys idle instances of prefabs that have none in use. The pool itself remains.
        if (m_avatorPool != null)
        {
            m_avatorPool.ReleasePrePools();
        }

    }
}
