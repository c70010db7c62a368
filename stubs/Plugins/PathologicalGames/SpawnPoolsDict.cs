// Stand-in for PathologicalGames PoolManager's SpawnPoolsDict: the live SpawnPools by poolName.
using System.Collections.Generic;

namespace PathologicalGames
{
    /// <summary>
    /// The SpawnPools that are awake, by poolName (PoolManager.Pools).
    /// </summary>
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> m_pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                if (!m_pools.TryGetValue(key, out pool))
                {
                    throw new KeyNotFoundException("No SpawnPool named \"" + key + "\" is awake.");
                }
                return pool;
            }
        }

        // A pool of the same name (e.g. from the previous scene) is replaced.
        internal void Add(SpawnPool pool)
        {
            m_pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (m_pools.TryGetValue(pool.poolName, out registered) && ReferenceEquals(registered, pool))
            {
                m_pools.Remove(pool.poolName);
            }
        }
    }
}
