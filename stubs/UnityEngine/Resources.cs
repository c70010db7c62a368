// Stand-in for Unity's Resources: assets the host registered by path.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Engine.s_Resources.TryGetValue(path, out asset) ? asset : null;
        }

        // A GameObject asset also answers for its components.
        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (asset is T)
            {
                return (T)asset;
            }
            GameObject go = asset as GameObject;
            return go != null ? go.GetComponent<T>() : null;
        }
    }
}
