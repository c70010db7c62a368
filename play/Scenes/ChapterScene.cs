/*
 * Builds the chapter-select scene in code each time it loads. Commands and a status line come
 * first, then the camera, fader, event system, a canvas holding SeletChapterManager, the title, a
 * name image per chapter, a button per stage and the test panel. The commands reach the panel by
 * its name TestPanel and call its methods after typing chapter and stage into its input fields.
 * Status finds the stage buttons by name, so the names made in StageButton and TestPanel must
 * match those lookups.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // Scene 2, chapter select: one stage button (SingleChapterManager) per chapter and stage, locked
    // or open from the saved progress, and the unlock test panel (UIJalbeTecTest), whose buttons are
    // the `unlock`, `lock` and `begin` commands.
    public static class ChapterScene
    {
        /// <summary>
        /// Build, the IDs in StageButton and Status all loop over these two values, giving 9 stage
        /// buttons.
        /// </summary>
        public const int Chapters = 3;
        public const int StagesPerChapter = 3;

        public static void Build()
        {
            // Runs on every build; the indexer overwrites earlier entries and AddStatus skips the
            // same method, so reloading the scene adds no duplicates.
            Register();

            Camera camera = ModeUi.CameraRig();
            UISceneFadeInOut fader = ModeUi.Fader(camera);
            ModeUi.EventSystem();

            GameObject canvas = ModeUi.Canvas("SelectChapterCanvas", camera);
            Transform ui = canvas.transform;
            SeletChapterManager manager = canvas.AddComponent<SeletChapterManager>();
            // 3 x 3 = 9, one for each stage button built below.
            manager.ChapterCount = Chapters * StagesPerChapter;
            manager.ChapterLimit = 100;
            manager.RotateTime = 1f;
            manager.BtnStepSpeed = 1f;
            manager.GunClip = ModeUi.GunClip();
            manager.sfi = fader;

            GameObject title = ModeUi.Rect(ui, "Title", 0f, 330f, 600f, 100f);
            TitleSwitchByLanguage titles = title.AddComponent<TitleSwitchByLanguage>();
            titles.EnlgishTitle = ModeUi.Image(title.transform, "TitleEN", 0f, 0f, 600f, 100f, new Sprite("chapter_title_en")).gameObject;
            titles.ChineseTitle = ModeUi.Image(title.transform, "TitleCN", 0f, 0f, 600f, 100f, new Sprite("chapter_title_cn")).gameObject;

            Material gray = ModeUi.Gray();
            Sprite lockSprite = new Sprite("lock");
            for (int chapter = 1; chapter <= Chapters; chapter++)
            {
                GameObject label = ModeUi.Image(ui, "ChapterName" + chapter, -520f, Row(chapter), 160f, 80f, null).gameObject;
                SpriteSwitchByLanguage names = label.AddComponent<SpriteSwitchByLanguage>();
                names.EnglisSprite = new Sprite("chapter" + chapter + "_en");
                names.ChineseSprite = new Sprite("chapter" + chapter + "_cn");
                for (int stage = 1; stage <= StagesPerChapter; stage++)
                {
                    StageButton(ui, chapter, stage, gray, lockSprite);
                }
            }

            TestPanel(ui);
        }

        private static float Row(int chapter)
        {
            // Chapter rows from the top: chapter 1 at 190, chapter 2 at 20, chapter 3 at -150.
            return 190f - (chapter - 1) * 170f;
        }

        // Stage{chapter}{stage}: BG (with its index image), LockText and three stars.
        private static void StageButton(Transform ui, int chapter, int stage, Material gray, Sprite lockSprite)
        {
            // The name is e.g. Stage23 for chapter 2, stage 3, which is the name Status searches
            // for; x is -260, 0 and 260 for stages 1 to 3.
            GameObject button = ModeUi.Rect(ui, "Stage" + chapter + stage, (stage - 2) * 260f, Row(chapter), 220f, 140f);
            Transform bg = ModeUi.Image(button.transform, "BG", 0f, 0f, 220f, 140f, new Sprite("stage_bg_" + chapter)).transform;
            ModeUi.Image(bg, "index", 0f, 0f, 80f, 80f, new Sprite("index_" + chapter + "_" + stage));
            ModeUi.Text(button.transform, "LockText", 0f, -50f, 200f, 30f, "");
            GameObject stars = ModeUi.Rect(button.transform, "Stars", 0f, 55f, 150f, 40f);

            SingleChapterManager single = button.AddComponent<SingleChapterManager>();
            // Runs from 1 to 9 across the grid: chapter 2, stage 3 gives 3 + 3 = 6.
            single.ID = (chapter - 1) * StagesPerChapter + stage;
            single.ChapterID = chapter;
            single.StageID = stage;
            single.score = 0;
            // Every button is built locked with a score of 0.
            single.isLock = true;
            single.starLevel = 1;
            single.bigRate = 1.3f;
            single.Gray = gray;
            single.LockSprite = lockSprite;
            // Three stars, 50 apart around the centre, all hidden at the start.
            single.Star = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject star = ModeUi.Image(stars.transform, "Star" + (i + 1), (i - 1) * 50f, 0f, 40f, 40f, new Sprite("star")).gameObject;
                star.SetActive(false);
                single.Star[i] = star;
            }
            if (chapter == 2 && stage == 1)
            {
                // The test leftover that opens chapter 2 when a "Chapter2" key is saved.
                button.AddComponent<UILoadTemp>();
            }
            // Gaze entry and exit call the button's own handlers.
            ModeUi.Gaze(button, single.WhenPointEnter, single.WhenPointExit);
        }

        // The unlock test panel: two input fields and its five buttons.
        private static void TestPanel(Transform ui)
        {
            // The name TestPanel is what Panel() looks up.
            GameObject panel = ModeUi.Image(ui, "TestPanel", 0f, -330f, 900f, 90f, new Sprite("panel")).gameObject;
            UIJalbeTecTest test = panel.AddComponent<UIJalbeTecTest>();
            test.Chapter = Field(panel.transform, "ChapterInput", -390f);
            test.Stage = Field(panel.transform, "StageInput", -290f);
            // Each name matches the UIJalbeTecTest method that the commands call directly.
            string[] buttons = { "UnLockALL", "LockAll", "UnLockCurrent", "LockCurrent", "BeginGame" };
            for (int i = 0; i < buttons.Length; i++)
            {
                // Placed left to right at x -160, -30, 100, 230 and 360.
                GameObject button = ModeUi.Image(panel.transform, buttons[i], -160f + i * 130f, 0f, 120f, 60f, null).gameObject;
                ModeUi.Text(button.transform, "Text", 0f, 0f, 120f, 60f, buttons[i]);
            }
        }

        private static InputField Field(Transform panel, string name, float x)
        {
            GameObject field = ModeUi.Image(panel, name, x, 0f, 80f, 60f, null).gameObject;
            ModeUi.Text(field.transform, "Text", 0f, 0f, 80f, 60f, "");
            // The field whose text Press writes before calling the panel.
            return field.AddComponent<InputField>();
        }

        // The commands that press the panel's buttons, and the stage locks in `status`.
        private static void Register()
        {
            GameHost.Commands["unlock"] = args => Press(args, true);
            GameHost.Commands["lock"] = args => Press(args, false);
            // Returns a message instead of acting when used outside chapter select.
            GameHost.Commands["begin"] = args =>
            {
                UIJalbeTecTest test = Panel();
                if (test == null)
                {
                    return "begin: no unlock panel here (chapter select only)";
                }
                test.BeginGame();
                return null;
            };
            GameHost.AddStatus(Status);
        }

        // `unlock all`, `unlock CHAPTER STAGE`, `lock all`, `lock CHAPTER STAGE`.
        private static string Press(string[] args, bool unlock)
        {
            string usage = unlock ? "unlock all | unlock CHAPTER STAGE" : "lock all | lock CHAPTER STAGE";
            UIJalbeTecTest test = Panel();
            if (test == null)
            {
                return (unlock ? "unlock" : "lock") + ": no unlock panel here (chapter select only)";
            }
            // Only the single word "all" counts here; any other one-word form falls through to the
            // usage below.
            if (args.Length == 1 && args[0] == "all")
            {
                if (unlock)
                {
                    test.UnLockALL();
                }
                else
                {
                    test.LockAll();
                }
                return null;
            }
            if (args.Length != 2)
            {
                return usage;
            }
            // The words go into the input fields unchecked, as a player would type them; the
            // panel's method reads them from there.
            test.Chapter.text = args[0];
            test.Stage.text = args[1];
            if (unlock)
            {
                test.UnLockCurrent();
            }
            else
            {
                test.LockCurrent();
            }
            return null;
        }

        private static UIJalbeTecTest Panel()
        {
            // Found by name, so this returns null in any scene without a TestPanel, which the
            // commands then report.
            GameObject panel = GameObject.Find("TestPanel");
            return panel != null ? panel.GetComponent<UIJalbeTecTest>() : null;
        }

        // Which stage buttons show open and which locked (grey), and the ones the gaze has grown or
        // a click has turned.
        private static string Status()
        {
            // Returning null keeps this line out of status in other scenes.
            if (SeletChapterManager.Instance == null)
            {
                return null;
            }
            StringBuilder open = new StringBuilder();
            StringBuilder locked = new StringBuilder();
            for (int chapter = 1; chapter <= Chapters; chapter++)
            {
                for (int stage = 1; stage <= StagesPerChapter; stage++)
                {
                    GameObject button = GameObject.Find("Stage" + chapter + stage);
                    SingleChapterManager single = button != null ? button.GetComponent<SingleChapterManager>() : null;
                    // Each found button lands in one of the two lists, e.g. "stages open: 11 12 |
                    // locked: 13 21 22 23 31 32 33"; a missing button is left out of both.
                    if (single != null)
                    {
                        (single.isLock ? locked : open).Append(" " + chapter + stage);
                    }
                }
            }
            // The item line, when there is one, follows on its own line.
            string items = ModeUi.Items();
            return "stages open:" + (open.Length == 0 ? " -" : open.ToString()) + " | locked:" + (locked.Length == 0 ? " -" : locked.ToString())
                + (items != null ? "\n" + items : "");
        }
    }
}
