// Stand-in for PathologicalGames PoolManager's PrefabsDict: a SpawnPool's prefabs by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// The prefabs a SpawnPool can spawn, by prefab name.
    /// </summary>
    public class PrefabsDict
    {
        private readonly Dictionary<string, Transform> m_prefabs = new Dictionary<string, Transform>();

        public bool ContainsKey(string prefabName)
        {
            return m_prefabs.ContainsKey(prefabName);
        }

        internal void Add(string prefabName, Transform prefab)
        {
            m_prefabs.Add(prefabName, prefab);
        }
    }
}
