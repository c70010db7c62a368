/*
 * Creates a PoolManager prefab pool the first time a prefab is used, keyed by the prefab's name,
 * and then either spawns from it or only preloads it. A pool that already exists for that name is
 * left as it is.
 */
using UnityEngine;
using PathologicalGames;

public static class PoolsManagerHelper {

    //当有一个全新的的预制被实例化时
	public static Transform InstaniateFromPoolsManager(SpawnPool sp, GameObject prefab)
    {
        // The pool options are set before CreatePrefabPool receives the pool. Despawned copies are
        // culled after 60 seconds, down to zero kept, at most 3 per pass.
        if (!sp.prefabPools.ContainsKey(prefab.name))
        {
            PrefabPool pp = new PrefabPool(prefab.transform);

            sp._perPrefabPoolOptions.Add(pp);

            pp.preloadAmount = 0;
            pp.cullDespawned = true;
            pp.cullDelay = 60;
            pp.cullAbove = 0;
            pp.cullMaxPerPass = 3;

            sp.CreatePrefabPool(pp);
        }

        return sp.Spawn(prefab.name);
    }

    //参数二预加载的预制
    public static void PrealoadToPoolsManager(SpawnPool sp,GameObject prefab,int preloadAmount=0)
    {
        // If the name already has a pool, preloadAmount is ignored.
        if (!sp.prefabPools.ContainsKey(prefab.name))
        {
            PrefabPool pp = new PrefabPool(prefab.transform);

            sp._perPrefabPoolOptions.Add(pp);

            pp.preloadAmount = preloadAmount;
            pp.cullDespawned = true;
            pp.cullDelay = 60;
            pp.cullAbove = 0;
            pp.cullMaxPerPass = 3;

            sp.CreatePrefabPool(pp);
        }
    }
}
