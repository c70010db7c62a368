// Stand-in for Unity's SystemInfo: the device can run image effects.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static bool supportsImageEffects { get { return true; } }
    }
}
