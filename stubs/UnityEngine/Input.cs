// Stand-in for Unity's Input: presses the host makes count for one frame; touches as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return EngineHost.TouchCount; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return s_Down.Contains(KeyCode.Mouse0 + button);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Down.Contains(key);
        }

        /// <summary>
        /// This is the only source of key and mouse presses; no device is read, unlike Unity.
        /// </summary>
        internal static void Press(KeyCode key)
        {
            s_Pending.Add(key);
        }

        internal static void BeginFrame()
        {
            s_Down.UnionWith(s_Pending);
            s_Pending.Clear();
        }

        internal static void EndFrame()
        {
            s_Down.Clear();
        }

        internal static void Clear()
        {
            s_Pending.Clear();
            s_Down.Clear();
        }
    }
}
