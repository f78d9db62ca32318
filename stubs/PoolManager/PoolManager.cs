// Stand-in for PathologicalGames PoolManager: named spawn pools that really pool prefab instances (preload, reuse, limits).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
        public SpawnPool Create(string poolName)
        {
            var pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
            pool.poolName = poolName;
            this[poolName] = pool;
            return pool;
        }

        public bool Destroy(string poolName)
        {
            if (!TryGetValue(poolName, out var pool)) return false;
            Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
        public readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        internal readonly List<Action<GameObject>> addCmps = new List<Action<GameObject>>();
        bool keep;

        public bool dontDestroyOnLoad { get => keep; set { keep = value; if (value) DontDestroyOnLoad(gameObject); } }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string name = prefabPool.prefab.name;
            if (prefabPools.ContainsKey(name)) { Debug.LogWarning($"SpawnPool {poolName}: prefab pool {name} already exists"); return; }
            prefabPool.spawnPool = this;
            prefabPools[name] = prefabPool;
            prefabs[name] = prefabPool.prefab;
            // Every preload instance is made here at once, inactive, so preloadTime and
            // preloadFrames have no effect, whereas PoolManager with preloadTime set spreads the
            // preloading over several frames.
            int n = prefabPool.limitInstances ? Math.Min(prefabPool.preloadAmount, prefabPool.limitAmount) : prefabPool.preloadAmount;
            for (int i = 0; i < n; i++) prefabPool._despawned.Add(prefabPool.NewInstance(false));
        }

        // Gives every instance of this pool a T, now and when later instances are made.
        public void AddCmp<T>() where T : Component
        {
            Action<GameObject> add = go => { if (go.GetComponent<T>() == null) go.AddComponent<T>(); };
            addCmps.Add(add);
            foreach (var p in prefabPools.Values)
            {
                p.spawned.ForEach(t => add(t.gameObject));
                p._despawned.ForEach(t => add(t.gameObject));
            }
        }

        public Transform Spawn(string prefabName)
        {
            if (prefabPools.TryGetValue(prefabName, out var p)) return p.SpawnInstance();
            Debug.LogError($"SpawnPool {poolName}: no prefab pool named {prefabName}");
            return null;
        }

        public void Despawn(Transform instance)
        {
            foreach (var p in prefabPools.Values)
                if (p.spawned.Remove(instance)) { p._despawned.Add(instance); instance.gameObject.SetActive(false); return; }
            Debug.LogError($"SpawnPool {poolName}: {instance.name} was not spawned here");
        }

        public void DestroyPrefabPool(PrefabPool prefabPool)
        {
            string name = prefabPool.prefab.name;
            prefabPools.Remove(name);
            prefabs.Remove(name);
            foreach (var t in prefabPool.spawned) if (t != null) Destroy(t.gameObject);
            foreach (var t in prefabPool._despawned) if (t != null) Destroy(t.gameObject);
            prefabPool.spawned.Clear();
            prefabPool._despawned.Clear();
        }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out var p) && p == this) PoolManager.Pools.Remove(poolName);
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount, preloadFrames, limitAmount;
        /// <summary>
        /// cullDespawned is never read here, so despawned instances are kept however many pile up,
        /// whereas PoolManager with it set destroys despawned instances above its cullAbove count
        /// over time.
        /// </summary>
        public bool preloadTime, limitInstances, limitFIFO, cullDespawned;
        public readonly List<Transform> spawned = new List<Transform>();
        public readonly List<Transform> _despawned = new List<Transform>();
        internal SpawnPool spawnPool;
        int made;

        public PrefabPool(Transform prefab) { this.prefab = prefab; }

        internal Transform NewInstance(bool active)
        {
            var t = Object.Instantiate(prefab, spawnPool.transform);
            t.name = prefab.name + (++made).ToString("000");
            t.gameObject.SetActive(active);
            foreach (var add in spawnPool.addCmps) add(t.gameObject);
            return t;
        }

        internal Transform SpawnInstance()
        {
            Transform t;
            if (_despawned.Count > 0) { t = _despawned[0]; _despawned.RemoveAt(0); }
            else if (limitInstances && spawned.Count >= limitAmount)
            {
                if (!limitFIFO || spawned.Count == 0) return null;
                t = spawned[0]; spawned.RemoveAt(0);
                t.gameObject.SetActive(false);
            }
            else t = NewInstance(false);
            spawned.Add(t);
            t.gameObject.SetActive(true);
            return t;
        }
    }
}
