// Stand-in for the part of Unity that runs the player: scenes, assets, input and the frame loop, driven by the host program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Game time per frame: Time.deltaTime and Time.fixedDeltaTime.
        public static float FixedStep = 0.02f;
        // Every Debug line and scene-load line.
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;
        public static int TouchCount;
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static string StreamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string DataPath = Path.Combine(Directory.GetCurrentDirectory(), "Assets");

        // The file PlayerPrefs are loaded from and saved to (null: memory only).
        public static string PlayerPrefsPath
        {
            set { PlayerPrefs.UseFile(value); }
        }

        public static void RegisterScene(int index, string name, Action build)
        {
            Engine.s_Scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        // Loads at once: every object not kept by DontDestroyOnLoad is destroyed, the scene is built,
        // then its active objects get Awake and OnEnable in creation order.
        public static void LoadScene(int index)
        {
            Engine.LoadScene(index);
        }

        public static void Frame()
        {
            Engine.Frame();
        }

        // Everything made inside build() is an asset: never live, no lifecycle, not found by Find.
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            Engine.s_AssetDepth++;
            try
            {
                GameObject root = new GameObject(name);
                if (build != null)
                {
                    build(root);
                }
                return root;
            }
            finally
            {
                Engine.s_AssetDepth--;
            }
        }

        public static void RegisterResource(string path, Object asset)
        {
            Engine.s_Resources[path] = asset;
        }

        // Input.GetMouseButtonDown(button) is true during the next frame only.
        public static void PressMouse(int button)
        {
            Input.Press(KeyCode.Mouse0 + button);
        }

        // Input.GetKeyDown(key) is true during the next frame only.
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        // Sends OnApplicationPause(paused) to every script on an active object.
        public static void Pause(bool paused)
        {
            Engine.Pause(paused);
        }

        // Destroys every object (DontDestroyOnLoad ones too) and clears time, input, scheduled work and
        // pending loads; registered scenes and resources stay.
        public static void Reset()
        {
            Engine.Reset();
            TouchCount = 0;
            QuitRequested = false;
        }

        // The live objects (active or not), in creation order.
        public static IEnumerable<GameObject> LiveObjects()
        {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in Engine.s_Live)
            {
                if (go)
                {
                    result.Add(go);
                }
            }
            return result;
        }
    }
}
