// Stands in for PathologicalGames PoolManager (PoolManager, SpawnPool, PrefabPool): Spawn makes or reuses a pooled copy, Despawn deactivates it and returns it to its pool.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>Holds every SpawnPool by name.</summary>
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>
    /// The pools by name. A pool that is asked for by name and that no scene object registered is
    /// made on first use, as the scene would hold it.
    /// </summary>
    public class SpawnPoolsDict : IEnumerable<KeyValuePair<string, SpawnPool>>
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (pools.TryGetValue(poolName, out pool) && pool != null)
                {
                    return pool;
                }
                return Create(poolName);
            }
        }

        public bool ContainsKey(string poolName)
        {
            SpawnPool pool;
            return pools.TryGetValue(poolName, out pool) && pool != null;
        }

        public SpawnPool Create(string poolName)
        {
            var go = new GameObject(poolName + "Pool");
            var pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            Add(pool);
            return pool;
        }

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool held;
            if (pools.TryGetValue(pool.poolName, out held) && held == pool)
            {
                pools.Remove(pool.poolName);
            }
        }

        public IEnumerator<KeyValuePair<string, SpawnPool>> GetEnumerator()
        {
            return pools.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A group of pooled instances, one PrefabPool for each prefab. Its own transform is the
    /// default parent of what it spawns and holds what is despawned.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = string.Empty;

        public readonly PrefabsDict prefabs;

        readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        public SpawnPool()
        {
            prefabs = new PrefabsDict(this);
        }

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                poolName = gameObject.name.Replace("Pool", string.Empty).Trim();
            }
            if (!PoolManager.Pools.ContainsKey(poolName))
            {
                PoolManager.Pools.Add(this);
            }
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        /// <summary>Adds a pool for a prefab and makes its preloadAmount of inactive copies.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (GetPrefabPool(prefabPool.prefab) != null)
            {
                return;
            }
            prefabPool.spawnPool = this;
            prefabPools.Add(prefabPool);
            prefabs.Set(prefabPool.prefab.name, prefabPool.prefab);
            prefabPool.Preload();
        }

        /// <summary>Removes a prefab's pool and destroys the copies it holds.</summary>
        public void RemovePrefabPool(PrefabPool prefabPool)
        {
            if (!prefabPools.Remove(prefabPool))
            {
                return;
            }
            prefabs.Remove(prefabPool.prefab.name);
            prefabPool.DestroyInstances();
        }

        /// <summary>
        /// Gives an inactive copy of the prefab back as active, or makes a new one; it is put
        /// under this pool and sent OnSpawned.
        /// </summary>
        public Transform Spawn(Transform prefab)
        {
            var prefabPool = GetPrefabPool(prefab);
            if (prefabPool == null)
            {
                prefabPool = new PrefabPool(prefab);
                CreatePrefabPool(prefabPool);
            }
            var instance = prefabPool.SpawnInstance();
            instance.SetParent(transform, false);
            instance.gameObject.SetActive(true);
            instance.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, null);
        }

        /// <summary>
        /// Sends OnDespawned, deactivates the copy and keeps it for the next Spawn; the copy is
        /// moved under parent when one is given. A transform this pool did not spawn is destroyed.
        /// </summary>
        public void Despawn(Transform instance, Transform parent)
        {
            if (instance == null)
            {
                return;
            }
            foreach (var prefabPool in prefabPools)
            {
                if (prefabPool.Holds(instance))
                {
                    if (!prefabPool.IsDespawned(instance))
                    {
                        instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
                        instance.gameObject.SetActive(false);
                        prefabPool.DespawnInstance(instance);
                    }
                    if (parent != null)
                    {
                        instance.SetParent(parent, false);
                    }
                    return;
                }
            }
            Debug.LogWarning(string.Format("SpawnPool {0}: {1} was not spawned by this pool; destroyed.", poolName, instance.name));
            Destroy(instance.gameObject);
        }

        PrefabPool GetPrefabPool(Transform prefab)
        {
            foreach (var prefabPool in prefabPools)
            {
                if (prefabPool.prefab == prefab)
                {
                    return prefabPool;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The prefabs of a pool by name. A name the pool does not hold gives a blank prefab of that
    /// name, which the scene's pool would have held; ContainsKey tells only what is held.
    /// </summary>
    public class PrefabsDict
    {
        readonly SpawnPool owner;
        readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        internal PrefabsDict(SpawnPool owner)
        {
            this.owner = owner;
        }

        public Transform this[string prefabName]
        {
            get
            {
                Transform prefab;
                if (prefabs.TryGetValue(prefabName, out prefab) && prefab != null)
                {
                    return prefab;
                }
                var template = new GameObject(prefabName);
                template.SetActive(false);
                template.transform.SetParent(owner.transform, false);
                prefab = template.transform;
                owner.CreatePrefabPool(new PrefabPool(prefab));
                return prefab;
            }
        }

        public bool ContainsKey(string prefabName)
        {
            return prefabs.ContainsKey(prefabName);
        }

        internal void Set(string prefabName, Transform prefab)
        {
            prefabs[prefabName] = prefab;
        }

        internal void Remove(string prefabName)
        {
            prefabs.Remove(prefabName);
        }
    }

    /// <summary>The copies of one prefab, active (spawned) and inactive (despawned).</summary>
    public class PrefabPool
    {
        public Transform prefab;

        public int preloadAmount = 1;

        internal SpawnPool spawnPool;

        readonly List<Transform> spawned = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        internal void Preload()
        {
            while (spawned.Count + despawned.Count < preloadAmount)
            {
                var instance = MakeInstance();
                instance.gameObject.SetActive(false);
                despawned.Add(instance);
            }
        }

        internal Transform SpawnInstance()
        {
            Transform instance = null;
            while (despawned.Count > 0 && instance == null)
            {
                instance = despawned[0];
                despawned.RemoveAt(0);
            }
            if (instance == null)
            {
                instance = MakeInstance();
            }
            spawned.Add(instance);
            return instance;
        }

        internal bool Holds(Transform instance)
        {
            return spawned.Contains(instance) || despawned.Contains(instance);
        }

        internal bool IsDespawned(Transform instance)
        {
            return despawned.Contains(instance);
        }

        internal void DespawnInstance(Transform instance)
        {
            spawned.Remove(instance);
            despawned.Add(instance);
        }

        internal void DestroyInstances()
        {
            foreach (var instance in spawned)
            {
                if (instance != null) UnityEngine.Object.Destroy(instance.gameObject);
            }
            foreach (var instance in despawned)
            {
                if (instance != null) UnityEngine.Object.Destroy(instance.gameObject);
            }
            spawned.Clear();
            despawned.Clear();
        }

        Transform MakeInstance()
        {
            var instance = UnityEngine.Object.Instantiate(prefab);
            instance.name = prefab.name + (spawned.Count + despawned.Count + 1).ToString("000");
            instance.gameObject.SetActive(false);
            if (spawnPool != null)
            {
                instance.SetParent(spawnPool.transform, false);
            }
            return instance;
        }
    }
}
