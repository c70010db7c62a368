/*
 * Assembly-internal wrappers around GameObject.SetActive and activeInHierarchy, for use by the
 * pool code.
 */
namespace PathologicalGames
{
	public static class PoolManagerUtils
    {
		internal static void SetActive(UnityEngine.GameObject obj, bool state)
        {
			obj.SetActive(state);
        }

        internal static bool activeInHierarchy(UnityEngine.GameObject obj)
        {
            return obj.activeInHierarchy;
        }
	}
	
}
