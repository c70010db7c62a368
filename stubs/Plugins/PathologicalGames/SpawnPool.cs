// Stand-in for PathologicalGames PoolManager's SpawnPool: a named pool of reusable prefab instances.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// A pool of prefab instances kept under this object. On Awake it registers in
    /// PoolManager.Pools under poolName and makes a prefab pool of each inspector option.
    /// Spawn hands out a despawned instance of the prefab or a new one; Despawn deactivates an
    /// instance and keeps it for the next Spawn.
    /// </summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

        private readonly PrefabsDict m_prefabs = new PrefabsDict();
        private readonly Dictionary<string, PrefabPool> m_prefabPools = new Dictionary<string, PrefabPool>();

        /// <summary>
        /// The prefabs this pool can spawn, by name.
        /// </summary>
        public PrefabsDict prefabs
        {
            get { return m_prefabs; }
        }

        /// <summary>
        /// The prefab pools, by prefab name.
        /// </summary>
        public Dictionary<string, PrefabPool> prefabPools
        {
            get { return m_prefabPools; }
        }

        void Awake()
        {
            PoolManager.Pools.Add(this);
            for (int i = 0; i < _perPrefabPoolOptions.Count; i++)
            {
                CreatePrefabPool(_perPrefabPoolOptions[i]);
            }
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
        }

        /// <summary>
        /// Adds a prefab to the pool and makes its preloadAmount instances, inactive. A prefab
        /// whose name is already pooled is left as it is.
        /// </summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string prefabName = prefabPool.prefab.name;
            if (m_prefabPools.ContainsKey(prefabName))
            {
                return;
            }
            m_prefabPools.Add(prefabName, prefabPool);
            m_prefabs.Add(prefabName, prefabPool.prefab);

            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform instance = NewInstance(prefabPool);
                PoolManagerUtils.SetActive(instance.gameObject, false);
                prefabPool.m_despawned.Add(instance);
            }
        }

        /// <summary>
        /// Activates a despawned instance of the named prefab, or a new one, under this pool at the
        /// prefab's position and rotation. Logs an error and returns null for a prefab not pooled.
        /// </summary>
        public Transform Spawn(string prefabName)
        {
            PrefabPool prefabPool;
            if (!m_prefabPools.TryGetValue(prefabName, out prefabPool))
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named \"" + prefabName + "\" in this pool.");
                return null;
            }

            // Instances destroyed with something they were moved under are dropped.
            prefabPool.m_despawned.RemoveAll(kept => kept == null);
            prefabPool.m_spawned.RemoveAll(spawned => spawned == null);

            Transform instance;
            if (prefabPool.m_despawned.Count > 0)
            {
                instance = prefabPool.m_despawned[0];
                prefabPool.m_despawned.RemoveAt(0);
                instance.SetParent(transform);
                instance.position = prefabPool.prefab.position;
                instance.rotation = prefabPool.prefab.rotation;
            }
            else
            {
                instance = NewInstance(prefabPool);
            }

            prefabPool.m_spawned.Add(instance);
            PoolManagerUtils.SetActive(instance.gameObject, true);
            return instance;
        }

        /// <summary>
        /// Deactivates an instance spawned by this pool and keeps it under the pool for reuse.
        /// </summary>
        public void Despawn(Transform instance)
        {
            foreach (PrefabPool prefabPool in m_prefabPools.Values)
            {
                if (prefabPool.m_spawned.Remove(instance))
                {
                    PoolManagerUtils.SetActive(instance.gameObject, false);
                    instance.SetParent(transform);
                    prefabPool.m_despawned.Add(instance);
                    return;
                }
            }
            Debug.LogWarning("SpawnPool " + poolName + ": " + instance.name + " is not spawned from this pool; not despawned.");
        }

        private Transform NewInstance(PrefabPool prefabPool)
        {
            GameObject instance = Instantiate<GameObject>(prefabPool.prefab.gameObject);
            instance.name = prefabPool.prefab.name;
            instance.transform.SetParent(transform);
            return instance.transform;
        }
    }
}
