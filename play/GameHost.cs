/*
 * Turns the command-line options into settings, clears statics left by an earlier host, and points
 * the static EngineHost at this host before Scenes.Register runs: its Print as output, a platform,
 * a streaming-assets folder and a prefs file. Start and Run each replace the capture buffer, so
 * they return only what was printed during that call, while Log keeps every line. Run splits a
 * line into words and tries the built-in commands first, then the shared Commands table that
 * scenes fill, then prints help. Frame updates the gaze before the engine frame, and Wait and the
 * scene commands advance time only through it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Play
{
    // Unity's part of the game: the start options, the scenes by build index, the frames, the head
    // and the player's commands. One host runs at a time (the engine is static).
    public class GameHost
    {
        /// <summary>
        /// Program prints this under the error message when the constructor throws
        /// ArgumentException.
        /// </summary>
        public const string Usage =
            "options: --demo (start in the demo level) | --editor (run as the Unity editor) | --seed N | --prefs PATH\n" +
            "         --guide (scene 0 shows the UIGuid guide screen) | --language English|SimpleChinese";

        // Commands the scenes add: the name, then the words after it -> the text to print (or null).
        public static Dictionary<string, Func<string[], string>> Commands = new Dictionary<string, Func<string[], string>>();

        // Lines the scenes add to `status`: each returns a line or null.
        public static List<Func<string>> StatusParts = new List<Func<string>>();

        // The host that is running.
        public static GameHost Current;

        // Also write every line to the console, as it happens (the program; tests leave it off).
        public bool Echo;

        /// <summary>
        /// Set only in the constructor: FirstScene is Logo unless --demo is given, PrefsPath is the
        /// resolved prefs file, and Editor is true only with --editor.
        /// </summary>
        public readonly int FirstScene;
        public readonly string PrefsPath;
        public readonly bool Editor;
        public readonly Gaze Gaze = new Gaze();

        /// <summary>
        /// Set only by the quit command; the Quit property also reports a quit the engine
        /// requested.
        /// </summary>
        private bool m_Quit;
        /// <summary>
        /// Replaced at the start of each Start and Run, while m_Log is never cleared, so the two
        /// hold the same lines over different spans.
        /// </summary>
        private StringBuilder m_Capture = new StringBuilder();
        private StringBuilder m_Log = new StringBuilder();

        public GameHost(params string[] args)
        {
            // Read only when hasSeed is set, so the -1 never reaches Random.
            int seed = -1;
            bool hasSeed = false;
            // The default prefs file is in the current directory; --prefs replaces it with a full
            // path, so a relative path is resolved against the current directory too.
            string prefs = Path.Combine(Directory.GetCurrentDirectory(), "prefs.txt");
            string language = null;
            bool guide = false;
            FirstScene = Scenes.Logo;
            // Options are read left to right, and each option that takes a value consumes the next
            // word; a repeated option keeps its last value, and any unknown word throws, which
            // Program turns into the usage text and exit code 2.
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--demo":
                        FirstScene = Scenes.Demo;
                        break;
                    case "--editor":
                        Editor = true;
                        break;
                    case "--guide":
                        guide = true;
                        break;
                    case "--seed":
                        // Example: --seed 42 parses 42 and skips past it; --seed alone or --seed x
                        // throws before any engine setting below is touched.
                        if (i + 1 >= args.Length || !int.TryParse(args[i + 1], out seed))
                        {
                            throw new ArgumentException("--seed needs a number");
                        }
                        hasSeed = true;
                        i++;
                        break;
                    case "--prefs":
                        if (i + 1 >= args.Length)
                        {
                            throw new ArgumentException("--prefs needs a path");
                        }
                        prefs = Path.GetFullPath(args[++i]);
                        break;
                    case "--language":
                        if (i + 1 >= args.Length)
                        {
                            throw new ArgumentException("--language needs English or SimpleChinese");
                        }
                        language = args[++i];
                        break;
                    default:
                        throw new ArgumentException("unknown option " + args[i]);
                }
            }
            PrefsPath = prefs;

            // Reset clears Current and PlayerPrefsPath, so it must run before both are set below;
            // moving it later would undo them.
            Reset();
            Current = this;
            // Engine output goes through Print, so it lands in the capture of whichever Start or
            // Run call is running.
            EngineHost.Output = Print;
            EngineHost.Platform = Editor ? RuntimePlatform.WindowsEditor : RuntimePlatform.LinuxPlayer;
            // Without --language the shipped folder is used as it is; with it, a temporary copy is
            // made whose Language.xml names that language.
            EngineHost.StreamingAssetsPath = language == null ? DefaultStreamingAssets() : StreamingAssetsIn(language);
            if (Editor)
            {
                // Called only with --editor, and told whether a language was given.
                ItemWriter.UseEditorAssets(language != null);
            }
            EngineHost.PlayerPrefsPath = PrefsPath;
            if (hasSeed)
            {
                // Only with --seed; otherwise Random is not seeded here.
                UnityEngine.Random.InitState(seed);
            }
            LogoScene.UseGuide = guide;
            // Runs last, after the engine settings above are in place.
            Scenes.Register();
        }

        // True after `quit` or Application.Quit.
        public bool Quit
        {
            get { return m_Quit || EngineHost.QuitRequested; }
        }

        // Every line printed since the host was made.
        public string Log
        {
            get { return m_Log.ToString(); }
        }

        // Loads the first scene the options name; returns the lines printed.
        public string Start()
        {
            return Start(FirstScene);
        }

        // Loads a scene by build index; returns the lines printed.
        public string Start(int sceneIndex)
        {
            m_Capture = new StringBuilder();
            EngineHost.LoadScene(sceneIndex);
            return m_Capture.ToString();
        }

        // Runs one command line; returns the lines it printed.
        public string Run(string command)
        {
            m_Capture = new StringBuilder();
            // Records whether quit was requested before this command, so the Application.Quit line
            // is printed only by the command that caused it.
            bool running = !EngineHost.QuitRequested;
            // Splitting on null separators splits on any whitespace and drops empty words, so a
            // null or blank command does nothing. Example: "look  Enemy  Boss" gives look with
            // [Enemy, Boss], and Look receives "Enemy Boss".
            string[] words = (command ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Execute(words[0], Rest(words));
            }
            if (running && EngineHost.QuitRequested)
            {
                Print("-- Application.Quit --");
            }
            return m_Capture.ToString();
        }

        // One frame: the head turns and the gaze is cast, then the engine runs the frame.
        public void Frame()
        {
            // The gaze is updated first, so the engine frame sees where the head points in this
            // frame.
            Gaze.Update();
            EngineHost.Frame();
        }

        // Frames until that much game time has passed, or the game quits.
        public void Wait(float seconds)
        {
            // Example with a FixedStep of 0.02: wait 1 gives 50 frames, because the 0.001 keeps a
            // quotient a hair above 50 from rounding up to 51; wait 0 gives no frame at all.
            int frames = (int)Math.Ceiling(seconds / EngineHost.FixedStep - 0.001f);
            // Stops early once the engine has a quit request.
            for (int i = 0; i < frames && !EngineHost.QuitRequested; i++)
            {
                Frame();
            }
        }

        // Prints a line (captured for Run, and to the console when Echo is on).
        public void Print(string line)
        {
            // Every line goes to both buffers.
            m_Capture.AppendLine(line);
            m_Log.AppendLine(line);
            if (Echo)
            {
                Console.WriteLine(line);
            }
        }

        // Adds a line to `status`, once however often the scene is built.
        public static void AddStatus(Func<string> part)
        {
            // Contains compares delegates by target and method, so passing the same static method
            // each time a scene is built adds it only once.
            if (!StatusParts.Contains(part))
            {
                StatusParts.Add(part);
            }
        }

        // Clears what would leak from one run into the next: the engine's objects, the saved values
        // (the last run's prefs file is let go, not changed) and the game's own statics that
        // outlive scenes.
        public static void Reset()
        {
            EngineHost.Reset();
            EngineHost.PlayerPrefsPath = null;
            // Sets each named static field to null through reflection, whether it is public or
            // not.
            SetStatic(typeof(NotificationCenter), "m_instance");
            SetStatic(typeof(PLUIManage), "mInstance");
            SetStatic(typeof(PLResourceManage), "mInstance");
            // Enermy.player is public, so it is cleared directly.
            Enermy.player = null;
            // The constructor sets Current again after calling Reset.
            Current = null;
        }

        private static void SetStatic(Type type, string field)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, null);
        }

        private static string[] Rest(string[] words)
        {
            // Execute is only reached when words has at least one entry, so rest has length zero
            // or more.
            string[] rest = new string[words.Length - 1];
            Array.Copy(words, 1, rest, 0, rest.Length);
            return rest;
        }

        private void Execute(string name, string[] args)
        {
            switch (name)
            {
                case "look":
                    // With no words, null stops the look; several words are joined back with
                    // single spaces into one name or tag.
                    Look(args.Length > 0 ? string.Join(" ", args) : null);
                    return;
                case "click":
                    // The button press needs a frame for the engine to see it before Gaze.Click
                    // acts on what the gaze hits.
                    EngineHost.PressMouse(0);
                    Frame();
                    Gaze.Click();
                    return;
                case "back":
                    // back is the Escape key and switch is the right mouse button, each followed
                    // by one frame.
                    EngineHost.PressKey(KeyCode.Escape);
                    Frame();
                    return;
                case "switch":
                    EngineHost.PressMouse(1);
                    Frame();
                    return;
                case "wait":
                    float seconds;
                    // The invariant culture lets "0.5" parse under any locale; a missing, extra,
                    // unparsable or negative value prints the usage instead.
                    if (args.Length != 1 || !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    {
                        Print("wait SECONDS");
                        return;
                    }
                    Wait(seconds);
                    return;
                case "touch":
                    int count;
                    // Sets the engine's touch count, which stays until the next touch command; a
                    // negative or unparsable count prints the usage.
                    if (args.Length != 1 || !int.TryParse(args[0], out count) || count < 0)
                    {
                        Print("touch COUNT");
                        return;
                    }
                    EngineHost.TouchCount = count;
                    return;
                case "pause":
                    EngineHost.Pause(true);
                    return;
                case "resume":
                    EngineHost.Pause(false);
                    return;
                case "status":
                    Status();
                    return;
                case "quit":
                    // Only sets the flag; Program's loop reads Quit and stops reading input.
                    m_Quit = true;
                    return;
            }

            Func<string[], string> command;
            // Commands is static and Reset leaves it alone, so a scene's command stays callable
            // after another scene loads. It is checked after the built-ins, so a scene command
            // registered under a built-in name never runs.
            if (Commands.TryGetValue(name, out command))
            {
                string text = command(args);
                // A handler returns null or empty to print nothing.
                if (!string.IsNullOrEmpty(text))
                {
                    Print(text);
                }
                return;
            }
            Help();
        }

        private void Help()
        {
            // Sorted ordinally, so the listing is the same whatever order the scenes registered
            // in.
            List<string> extra = new List<string>(Commands.Keys);
            extra.Sort(StringComparer.Ordinal);
            Print("commands: look [NAME|TAG] | click | back | switch | wait SECONDS | touch COUNT | pause | resume | status | quit");
            if (extra.Count > 0)
            {
                Print("scene commands: " + string.Join(" | ", extra.ToArray()));
            }
        }

        private void Look(string nameOrTag)
        {
            // The look is set even when nothing matches yet, so the gaze can pick the target up
            // once it appears; only the message depends on the search.
            Gaze.Look(nameOrTag);
            if (nameOrTag == null)
            {
                Print("look: stopped");
                return;
            }
            Camera cam = Camera.main;
            // Searches from the main camera, or from the origin when there is none.
            if (Gaze.FindNearest(nameOrTag, cam != null ? cam.transform.position : Vector3.zero) == null)
            {
                Print("look: nothing active named or tagged " + nameOrTag + " (yet)");
            }
        }

        private void Status()
        {
            // The build index of the loaded scene.
            int scene = Application.loadedLevel;
            Print("scene " + scene + " " + Scenes.NameOf(scene));
            Print("gaze " + (Gaze.Hit != null ? Gaze.Hit.name : "-") + (Gaze.LookName != null ? " (looking at " + Gaze.LookName + ")" : ""));

            // The game lines appear only while a GameManager instance exists.
            GameManager gm = GameManager.instance;
            if (gm != null)
            {
                Print("score " + gm.TotaleScore);
                Print("hp " + F(gm.GetHpRate()));
                Print("combo " + gm.HitCount);
                Print("enemies " + gm.AllEnemyCount);
                Print("attack " + gm.PlayerAttackStyle);
                // Boss life is shown only when the Boss object carries a BossStateInitial.
                BossStateInitial boss = gm.Boss != null ? gm.Boss.GetComponent<BossStateInitial>() : null;
                if (boss != null)
                {
                    Print("boss life " + F(boss.life) + (gm.Boss.activeInHierarchy ? "" : " (not out)"));
                }
            }

            // Scene lines come after the fixed ones; a null or empty result is skipped.
            foreach (Func<string> part in StatusParts)
            {
                string line = part();
                if (!string.IsNullOrEmpty(line))
                {
                    Print(line);
                }
            }

            Print("saved" + SavedKeys());
        }

        private static string SavedKeys()
        {
            StringBuilder sb = new StringBuilder();
            // The current chapter and stage values, printed only when saved.
            foreach (string key in new string[] { KeyManager.NowChapterID, KeyManager.NowStageID })
            {
                if (PlayerPrefs.HasKey(key))
                {
                    sb.Append(" " + key + "=" + PlayerPrefs.GetInt(key));
                }
            }
            // Stage records are the chapter id followed by the stage id ("11" .. "41").
            for (int chapter = 1; chapter <= 4; chapter++)
            {
                for (int stage = 1; stage <= 4; stage++)
                {
                    // Example: chapter 2, stage 3 gives the key "23"; only the key's presence is
                    // printed, not its value.
                    string key = chapter.ToString() + stage.ToString();
                    if (PlayerPrefs.HasKey(key))
                    {
                        sb.Append(" " + key);
                    }
                }
            }
            if (PlayerPrefs.HasKey("Chapter2"))
            {
                sb.Append(" Chapter2");
            }
            // Every part starts with a space, so status prints e.g. "saved 11 12", or "saved -"
            // when nothing is saved.
            return sb.Length == 0 ? " -" : sb.ToString();
        }

        // A value as `status` prints it.
        public static string F(float value)
        {
            // At most two decimals, always with a dot: 0.456 prints 0.46 and 1 prints 1.
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static string DefaultStreamingAssets()
        {
            return Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        }

        // A copy of the shipped StreamingAssets whose Language.xml names the given language.
        private static string StreamingAssetsIn(string language)
        {
            string from = DefaultStreamingAssets();
            // One folder per language in the temp directory; a later run with the same language
            // copies over it again.
            string to = Path.Combine(Path.GetTempPath(), "play-streaming-" + language);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // Keeps the subfolder layout of the shipped folder.
                string target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            string languageFile = Path.Combine(to, "Language.xml");
            string text = File.ReadAllText(languageFile);
            // Replaces the text of every <Language> element that holds no nested tags; if the file
            // has no such element, it is written back unchanged.
            File.WriteAllText(languageFile, Regex.Replace(text, "<Language>[^<]*</Language>", "<Language>" + language + "</Language>"));
            return to;
        }
    }
}
