using System;
using Play;
using UnityEngine;

namespace Game.Tests
{
    // What the stage scenes' tests share: a stage started as the chapter screen leaves it, waiting
    // for a condition, shooting the waves, ending them at once, and the player's parts.
    public abstract class StageFixture : GameFixture
    {
        protected static GameManager Manager
        {
            get { return GameManager.instance; }
        }

        // Starts the chapter's scene (chapter + 2) on that stage, NowChapterID/NowStageID saved as
        // the chapter screen saves them.
        internal static void StartStage(GameHost host, int chapter, int stage)
        {
            PlayerPrefs.SetInt(KeyManager.NowChapterID, chapter);
            PlayerPrefs.SetInt(KeyManager.NowStageID, stage);
            host.Start(chapter + 2);
        }

        // The stage with a fixed seed; with a language, as if started from the logo
        // (LanguageManager kept across loads).
        protected void Stage(int chapter, int stage, bool language = false)
        {
            m_Host = language
                ? new GameHost("--prefs", m_Prefs, "--seed", "7", "--language", "English")
                : new GameHost("--prefs", m_Prefs, "--seed", "7");
            if (language)
            {
                GameObject go = new GameObject("LanguageManager");
                go.AddComponent<LanguageManager>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            StartStage(m_Host, chapter, stage);
        }

        // Waits (at most `seconds`) until the condition holds.
        protected bool WaitFor(Func<bool> condition, float seconds)
        {
            for (float t = 0f; t < seconds; t += 0.1f)
            {
                if (condition())
                {
                    return true;
                }
                Run("wait 0.1");
            }
            return condition();
        }

        // Looks at the nearest enemy and shoots, every half second, until done (or time runs out).
        protected void ShootEnemiesUntil(Func<bool> done, float seconds)
        {
            for (float t = 0f; t < seconds && !done(); t += 0.5f)
            {
                if (Manager.Enemys.Count > 0)
                {
                    Run("look Enemy");
                    Run("click");
                }
                Run("wait 0.5");
            }
        }

        // Ends the waves as their last kill would: no generators left, one enemy counted, then none.
        protected void EndTheWaves()
        {
            UnityEngine.Object.DestroyImmediate(StageScene.Parts.SceneRoot);
            Manager.AllEnemyCount = 1;
            Run("wait 0.02");
            Manager.AllEnemyCount = 0;
        }

        protected static XCPlayerController Player()
        {
            return GameObject.FindGameObjectWithTag("Player").GetComponent<XCPlayerController>();
        }

        // A part under the player's camera: "UI", "UIScore", the weapons.
        protected static Transform Find(string path)
        {
            return StageScene.Parts.Camera.Find(path);
        }
    }
}
