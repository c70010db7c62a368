// Stand-in for Unity's Time: a fixed step per frame, set by the host.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return EngineHost.FixedStep; }
        }

        public static float fixedDeltaTime
        {
            get { return EngineHost.FixedStep; }
        }
    }
}
