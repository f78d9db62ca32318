/*
 * Keeps a persistent PoolManager spawn pool of hand model instances. Construction creates the pool
 * and preloads one prefab pool per entry of the avatar hand config. Later calls spawn hands by
 * prefab name and return them under the pool object. Dispose destroys the pool, after which
 * DespawnHand does nothing.
 */
using UnityEngine;
using PathologicalGames;

/**
 * 手资源池
 **/
public class HandPool
{
	private SpawnPool m_pool;
	const string boyHandPath = "Avatar/Models/Hand_B";
	const string girlHandPath = "Avatar/Models/Hand_G";

	public HandPool()
	{
		Init();
	}

	private void Init()
	{
		//池
		m_pool = PoolManager.Pools.Create("HandPool");
		GameObject goPool = m_pool.gameObject;
		GameObject.DontDestroyOnLoad(goPool);

		//无用位置，处于画外(极其重要)
		goPool.transform.position = new Vector3(10000, 10000, 0);

		//手
		InitHandPool();
	}

	/**
	 * 初始化手
	 **/
	private void InitHandPool()
	{
        foreach (var kv in GameConstDataMgr.avatarHandConfig)
        {
            var data = kv.Value;
            var prefab = Resources.Load(StringUtils.GetPathString(new string[] { data.path, data.prefabName })) as GameObject;

            PrefabPool prefabPool = new PrefabPool(prefab.transform);
            prefabPool.cullDespawned = false;
            // Eight instances of each prefab are preloaded over 10 frames; the limit settings
            // below have no effect while limitInstances is off.
            prefabPool.preloadAmount = 8;
            prefabPool.preloadTime = false;
            prefabPool.preloadFrames = 10;
            prefabPool.limitAmount = 8;
            prefabPool.limitFIFO = true;
            prefabPool.limitInstances = false;
            this.m_pool.CreatePrefabPool(prefabPool);
        }
        this.m_pool.AddCmp<HandHandle>();
	}

	/// <summary>
	/// 得到一个手对象
	/// </summary>
	/// <returns>不存在返回null</returns>
	public GameObject GetHand(string name)
	{
		GameObject ga = null;

		// When spawning by this name yields nothing, an error is logged and null is returned.
		Transform t = m_pool.Spawn(name);
		if (t != null)
		{
			ga = t.gameObject;
		}
		else
		{
			Debug.LogError("Spawn error name:" + name);
		}

		return ga;
	}

	/**
	 * 回收角色手
	 * @@ @@ tran
	 **/
	public void DespawnHand(Transform tran)
	{
		if (m_pool == null || tran == null)
		{
			return;
		}

		tran.SetParent(m_pool.gameObject.transform, false);
		tran.localPosition = Vector3.zero;
		m_pool.Despawn(tran);
	}

	/// <summary>
	/// 释放掉某个手
	/// </summary>
	public void Dispose()
	{
		PoolManager.Pools.Destroy(m_pool.poolName);
		this.m_pool = null;
	}
}
