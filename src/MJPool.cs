/*
 * Keeps every mahjong tile, tile shadow and wall tile instance in one PoolManager spawn pool named
 * "MJPai", handing them out by prefab name and taking them back. The constructor runs Init, which
 * creates the pool, keeps it alive across scene loads and parks it far off-screen. It then
 * registers the wall prefab, 42 tile prefabs and three shadow prefabs. GetMJ, GetWallMJ and
 * GetShadow all spawn by prefab name. DespawnMJ moves an instance back under the pool object
 * before despawning it, and Dispose destroys the whole pool.
 */
using UnityEngine;
using PathologicalGames;
public class MJPool 
{
	SpawnPool m_pool;
	public MJPool()
	{
		Init();
	}
	void Init()
	{
		m_pool = PoolManager.Pools.Create("MJPai");
		
		GameObject poolObj = m_pool.gameObject;
		
		UnityEngine.Object.DontDestroyOnLoad(poolObj);
		// Despawned instances are parented here at local zero (see DespawnMJ), so this distant
		// position keeps idle tiles out of view.
		poolObj.transform.position = new Vector3(10000,10000,0);
		
		InitWallMJPool();
		InitNormalMJPool();

		InitMJShadowPool();
	}
	void InitWallMJPool()
	{
		GameObject prefab = Resources.Load("TalnotiaMJPai/Prefab/mjpaiW") as GameObject;
		const int pool_size = 144;
		
		PrefabPool prefabPool = new PrefabPool(prefab.transform);
		// Despawned walls are kept rather than culled, and all 144 are created in one go because
		// preloadTime is off. With limitInstances false, PoolManager does not enforce limitAmount
		// or limitFIFO.
		prefabPool.cullDespawned = false;
		prefabPool.preloadAmount = pool_size;
		prefabPool.preloadTime = false;
		prefabPool.preloadFrames = 10;
		prefabPool.limitAmount = pool_size+1;
		prefabPool.limitFIFO = true;
		prefabPool.limitInstances = false;

		
		m_pool.CreatePrefabPool(prefabPool);

		m_pool.AddCmp<MJItem>();
	}
	void InitNormalMJPool()
	{
		// Prefab count per first digit i. Paths are mjpai{i}{j}, so i=3, j=7 loads mjpai37, and
		// the loops register 9+9+9+7+8 = 42 prefabs.
		int[] nums = new int[]{9,9,9,7,8};
		for(int i = 0;i < 5;++i)
		{
			for(int j =1;j <= nums[i];++j)
			{
				string path = string.Format("TalnotiaMJPai/Prefab/mjpai{0}{1}",i,j);
				GameObject prefab = Resources.Load(path) as GameObject;
				
				// A missing asset is logged and skipped, so the pool simply has no entry under
				// that name.
				if(prefab == null || prefab.Equals(null))
				{
					Debug.LogError("path error, path = " + path);
					continue;
				}
				
				
				PrefabPool prefabPool = new PrefabPool(prefab.transform);
				// Only mjpai02 gets an explicit 50-instance preload; every other tile prefab keeps
				// the PrefabPool defaults.
				if(i == 0 && j == 2)
				{
					prefabPool.cullDespawned = false;
					prefabPool.preloadAmount = 50;
					prefabPool.preloadTime = false;
					prefabPool.preloadFrames = 10;
					prefabPool.limitAmount = 50;
					prefabPool.limitFIFO = true;
					prefabPool.limitInstances = false;
				}
				
				m_pool.CreatePrefabPool(prefabPool);
				
				m_pool.AddCmp<MJItem>();
			}
		}
	}
	public void InitMJShadowPool()
	{
		string[] paths = new string[]{
			"TalnotiaMJPai/Prefab/mjpai_shadow_01",
			"TalnotiaMJPai/Prefab/mjpai_shadow_02",
			"TalnotiaMJPai/Prefab/mjpai_shadow_03"
		};
		for(int i = 0;i < paths.Length;++i)
		{
			GameObject prefab = Resources.Load(paths[i]) as GameObject;
			if(prefab == null || prefab.Equals(null))
			{
				Debug.LogError("MJShadow path error, path = " + paths[i]);
				continue;
			}
			
			
			PrefabPool prefabPool = new PrefabPool(prefab.transform);
			prefabPool.cullDespawned = false;
			prefabPool.preloadTime = false;
			prefabPool.preloadFrames = 10;
			prefabPool.limitFIFO = true;
			prefabPool.limitInstances = false;
			// The three shadow prefabs preload 144, 53 and 20 instances in path order.
			if(i == 0)
			{
				prefabPool.preloadAmount = 144;
				prefabPool.limitAmount = 144;
			}
			else if(i == 1)
			{
				prefabPool.preloadAmount = 53;
				prefabPool.limitAmount = 53;
			}
			else if(i == 2)
			{
				prefabPool.preloadAmount = 20;
				prefabPool.limitAmount = 20;
			}
			m_pool.CreatePrefabPool(prefabPool);
			
			m_pool.AddCmp<MJItem>();
		}
	}
	
	public GameObject GetWallMJ()
	{
		return GetMJ("mjpaiW");
	}
	public GameObject GetMJ(string name)
	{
		GameObject obj = null;
		// Spawn looks the prefab up by name, so the name must match one of the asset names
		// registered in Init.
		Transform tran = m_pool.Spawn(name);
		
		if(tran != null)
		{
			obj = tran.gameObject;
		}
		
		
		return obj;
	}
	public GameObject GetShadow(string name)
	{
		GameObject obj = null;
		Transform tran = m_pool.Spawn(name);
		
		if(tran != null)
		{
			obj = tran.gameObject;
		}
		
		
		return obj;
	}
	public void Clear()
	{
	}
	public void DespawnMJ(Transform tran)
	{
		if(m_pool != null && tran != null)
		{
			// worldPositionStays false plus a zero local position snaps the instance onto the
			// distant pool object before it is despawned.
			tran.SetParent(m_pool.gameObject.transform, false);
			tran.localPosition = Vector3.zero;
			m_pool.Despawn(tran);
		}
	}
	public void Dispose()
	{
		if(m_pool != null)
		{
			PoolManager.Pools.Destroy(m_pool.poolName);
		}
	}
}
