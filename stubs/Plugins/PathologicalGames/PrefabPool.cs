// Stand-in for PathologicalGames PoolManager's PrefabPool: the per-prefab options and instances of a SpawnPool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// One prefab of a SpawnPool with its inspector options, and the instances made from it.
    /// Only preloadAmount is acted on; the cull options are kept as set (despawned instances are
    /// never culled).
    /// </summary>
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount;
        public bool cullDespawned;
        public int cullAbove;
        public int cullDelay;
        public int cullMaxPerPass;

        // Instances out in the game, and instances kept inactive under the pool for reuse.
        internal readonly List<Transform> m_spawned = new List<Transform>();
        internal readonly List<Transform> m_despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }
}
