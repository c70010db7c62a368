using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    // The build settings: which scene each build index holds.
    public static class Scenes
    {
        public const int Logo = 0;
        public const int SelectMode = 1;
        public const int SelectChapter = 2;
        public const int Demo = 7;

        public static readonly Dictionary<int, string> Names = new Dictionary<int, string>();

        public static void Register()
        {
            Add(0, "Logo", LogoScene.Build);
            Add(1, "SelectMode", ModeScene.Build);
            Add(2, "SelectChapter", ChapterScene.Build);
            Add(3, "Chapter1", () => StageScene.Build(1));
            Add(4, "Chapter2", () => StageScene.Build(2));
            Add(5, "Chapter3", () => StageScene.Build(3));
            // The demo level is not reached from the game: after chapter 3 the next build index (6)
            // holds no scene, as there is no fourth chapter.
            Add(Demo, "CardboardDemo", DemoScene.Build);
        }

        public static string NameOf(int index)
        {
            string name;
            return Names.TryGetValue(index, out name) ? name : "?";
        }

        private static void Add(int index, string name, System.Action build)
        {
            Names[index] = name;
            EngineHost.RegisterScene(index, name, build);
        }
    }
}
