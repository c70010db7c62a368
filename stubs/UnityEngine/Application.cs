// Stand-in for Unity's Application: platform, paths, level loads at the end of the frame, quit.
namespace UnityEngine
{
    public static class Application
    {
        internal static int s_LoadedLevel;

        public static RuntimePlatform platform
        {
            get { return EngineHost.Platform; }
        }

        /// <summary>
        /// Always true in this stub, unlike Unity, where it is false in the editor outside Play
        /// mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static int loadedLevel
        {
            get { return s_LoadedLevel; }
        }

        public static string streamingAssetsPath
        {
            get { return EngineHost.StreamingAssetsPath; }
        }

        public static string dataPath
        {
            get { return EngineHost.DataPath; }
        }

        public static void LoadLevel(int index)
        {
            Engine.s_PendingLoad = index;
        }

        public static void LoadLevel(string name)
        {
            foreach (var scene in Engine.s_Scenes)
            {
                if (scene.Value.Key == name)
                {
                    LoadLevel(scene.Key);
                    return;
                }
            }
            Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            return new AsyncOperation();
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }
}
