/*
 * Builds the mode-select scene entirely in code. It first registers the quit box and a status line
 * for the host, then sets up the camera rig, fader and event system. Next comes the canvas
 * carrying SelectModeManager, which the items are wired to. Each item is an image or rect placed
 * by ModeUi in canvas units, given its own component, and tied to gaze enter and exit actions. The
 * falling stars live on a separate world-space canvas that a SpawnPool feeds.
 */
using Assets.TORDEZO.VelnoTo;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // Scene 1, mode select: the start and leave items, the (locked) mode buttons, the sound
    // settings, the production team, the novice hints and the falling stars, on a canvas in front
    // of the camera. The items' EventTriggers are their gaze targets.
    public static class ModeScene
    {
        public static void Build()
        {
            // This runs before any scene component is added, so the quit box prefab is already
            // loadable from Resources when the scene starts.
            ModeQuitBox.Register();
            // Status is passed as a delegate and called later. It yields null until
            // SelectModeManager.Instance is set.
            GameHost.AddStatus(Status);

            Camera camera = ModeUi.CameraRig();
            UISceneFadeInOut fader = ModeUi.Fader(camera);
            ModeUi.EventSystem();

            GameObject canvas = ModeUi.Canvas("SelectModeCanvas", camera);
            Transform ui = canvas.transform;
            // The manager sits on the canvas itself. Every Setting item's lambdas capture this
            // same instance.
            SelectModeManager manager = canvas.AddComponent<SelectModeManager>();
            manager.RotateTime = 1f;
            manager.BtnStepSpeed = 1f;
            manager.GunClip = ModeUi.GunClip();
            // The fader made for the camera is also the one the manager uses, through sfi.
            manager.sfi = fader;

            Title(ui);
            // A single gray material is shared by both locked mode buttons.
            Material gray = ModeUi.Gray();
            // The two mode buttons mirror each other at x = -300 and x = 300 on the y = 60 row,
            // with ProductionTeam between them at x = 0.
            ModeButton(ui, "SurviveMode", -300f, SelectModeManager.GameMode.Survive, gray);
            ModeButton(ui, "KillingSpringMode", 300f, SelectModeManager.GameMode.KillingSpring, gray);
            Setting(manager, ui, "ProductionTeam", 0f, 60f, "production_team");
            // AudioMode, ReduceVolume and AddVolume share the y = -80 row. Only ProductionTeam and
            // AudioMode get a language label; the two volume items pass null and keep just their
            // own sprite.
            Setting(manager, ui, "AudioMode", -300f, -80f, "audio_mode");
            Setting(manager, ui, "ReduceVolume", -80f, -80f, null);
            Setting(manager, ui, "AddVolume", 80f, -80f, null);

            // The glow that calls the player to the start item; hidden while the start item is aimed at.
            GameObject effect = ModeUi.Image(ui, "StartEffect", -180f, -235f, 300f, 130f, new Sprite("start_effect")).gameObject;
            // The depth orders used in this scene are sky -1, start glow 1 and novice tips 2.
            effect.AddComponent<UIDepth>().order = 1;
            // The glow is centred on the start item's position (-180, -235) and is larger than it,
            // 300 by 130 against 240 by 90, so it frames the item.
            manager._goStartEffectUi = effect;

            StartItem(ui);
            LeaveItem(ui);
            TipNovice(ui);
            Stars(camera);
        }

        // The sound settings the mode screen changes (the engine's master output), and the items
        // the gaze has grown or a click has turned.
        private static string Status()
        {
            if (SelectModeManager.Instance == null)
            {
                return null;
            }
            // Items may be null, and then the status is the single sound line.
            string items = ModeUi.Items();
            // The "0.#" format prints 0.75 as "0.8" and 1 as "1". InvariantCulture keeps a dot as
            // the decimal mark on any system locale.
            return "sound volume " + AudioDataSingleton.Instance._nVolume + "/10 " + AudioDataSingleton.Instance._audioOutputMode
                + " (listener volume " + AudioListener.volume.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture)
                + (AudioListener.pause ? ", paused" : "") + ")"
                + (items != null ? "\n" + items : "");
        }

        private static void Title(Transform ui)
        {
            // The title sits at y = 190, above every other item. Both language images are handed
            // to TitleSwitchByLanguage under its field names as they stand.
            GameObject title = ModeUi.Rect(ui, "Title", 0f, 190f, 600f, 120f);
            TitleSwitchByLanguage titles = title.AddComponent<TitleSwitchByLanguage>();
            titles.EnlgishTitle = ModeUi.Image(title.transform, "TitleEN", 0f, 0f, 600f, 120f, new Sprite("mode_title_en")).gameObject;
            titles.ChineseTitle = ModeUi.Image(title.transform, "TitleCN", 0f, 0f, 600f, 120f, new Sprite("mode_title_cn")).gameObject;
        }

        // A game mode button (SingleModeManager), locked in this version of the game.
        private static void ModeButton(Transform ui, string name, float x, SelectModeManager.GameMode mode, Material gray)
        {
            GameObject button = ModeUi.Rect(ui, name, x, 60f, 200f, 100f);
            // The visible BG starts with the Chinese sprite. The English and Chinese sprites are
            // both handed to SingleModeManager below.
            ModeUi.Image(button.transform, "BG", 0f, 0f, 200f, 100f, new Sprite(name + "_cn"));
            SingleModeManager single = button.AddComponent<SingleModeManager>();
            single.gm = mode;
            single.IsLock = true;
            single.Gray = gray;
            // This is the same zoom factor, 1.3, that the start and leave items get through
            // _fZoomIn.
            single.bigRate = 1.3f;
            single.EnglishBG = new Sprite(name + "_en");
            single.ChineseBG = new Sprite(name + "_cn");
            ModeUi.Gaze(button, single.WhenPointEnter, single.WhenPointExit);
        }

        // An item whose EventTrigger hands itself to SelectModeManager; its label (if any) follows
        // the language.
        private static void Setting(SelectModeManager manager, Transform ui, string name, float x, float y, string label)
        {
            // Each setting item uses its own name as its sprite name, for example "AudioMode".
            GameObject item = ModeUi.Image(ui, name, x, y, 140f, 80f, new Sprite(name)).gameObject;
            if (label != null)
            {
                // The label image starts with no sprite. SpriteSwitchByLanguage receives the "_en"
                // and "_cn" versions of the label name.
                SpriteSwitchByLanguage sprites = ModeUi.Image(item.transform, "Label", 0f, 0f, 140f, 80f, null).gameObject.AddComponent<SpriteSwitchByLanguage>();
                sprites.EnglisSprite = new Sprite(label + "_en");
                sprites.ChineseSprite = new Sprite(label + "_cn");
            }
            // The enter lambda captures this item, so ReceiveSelected is told which setting is
            // aimed at. Exit goes to the shared ReceiveExit.
            ModeUi.Gaze(item, () => manager.ReceiveSelected(item), manager.ReceiveExit);
        }

        private static void StartItem(Transform ui)
        {
            // The start item and the leave item mirror each other at x = -180 and x = 180 on the y
            // = -235 row, each 240 by 90.
            GameObject item = ModeUi.Rect(ui, "StartGameItem", -180f, -235f, 240f, 90f);
            StartGameItem start = item.AddComponent<StartGameItem>();
            start.gm = SelectModeManager.GameMode.Normal;
            start._fZoomIn = 1.3f;
            start._imgChinese = ModeUi.Image(item.transform, "StartCN", 0f, 0f, 240f, 90f, new Sprite("start_cn"));
            start._imgEnglish = ModeUi.Image(item.transform, "StartEN", 0f, 0f, 240f, 90f, new Sprite("start_en"));
            ModeUi.Gaze(item, start.WhenPointEnter, start.WhenPointExit);
        }

        private static void LeaveItem(Transform ui)
        {
            GameObject item = ModeUi.Rect(ui, "LeaveGameItem", 180f, -235f, 240f, 90f);
            LeaveGameItem leave = item.AddComponent<LeaveGameItem>();
            leave.gm = SelectModeManager.GameMode.Normal;
            leave._fZoomIn = 1.3f;
            leave._imgChinese = ModeUi.Image(item.transform, "LeaveCN", 0f, 0f, 240f, 90f, new Sprite("leave_cn"));
            leave._imgEnglish = ModeUi.Image(item.transform, "LeaveEN", 0f, 0f, 240f, 90f, new Sprite("leave_en"));
            ModeUi.Gaze(item, leave.WhenPointEnter, leave.WhenPointExit);
        }

        // "Move the cross-hair to start" until the start item is aimed at, then "press the headset".
        private static void TipNovice(Transform ui)
        {
            GameObject tips = ModeUi.Rect(ui, "TipNovice", 0f, -150f, 500f, 60f);
            tips.AddComponent<UIDepth>().order = 2;
            TipNoviceManager manager = tips.AddComponent<TipNoviceManager>();
            manager._fReduceFactor = 0.8f;
            manager._imgZhMoveCrossHair = ModeUi.Image(tips.transform, "ZhMoveCrossHair", 0f, 0f, 500f, 60f, new Sprite("tip_zh_move"));
            manager._imgZhPressEarphone = ModeUi.Image(tips.transform, "ZhPressEarphone", 0f, 0f, 500f, 60f, new Sprite("tip_zh_press"));
            manager._imgEnMoveCrossHair = ModeUi.Image(tips.transform, "EnMoveCrossHair", 0f, 0f, 500f, 60f, new Sprite("tip_en_move"));
            manager._imgEnPressEarphone = ModeUi.Image(tips.transform, "EnPressEarphone", 0f, 0f, 500f, 60f, new Sprite("tip_en_press"));
            // The array holds all four overlapping tip images in the order Chinese move, Chinese
            // press, English move, English press.
            manager._imgsSet = new Image[]
            {
                manager._imgZhMoveCrossHair, manager._imgZhPressEarphone, manager._imgEnMoveCrossHair, manager._imgEnPressEarphone
            };
        }

        // The sky far behind the menu: UILiuXingGenerator spawns falling stars from "LiuXingPool".
        private static void Stars(Camera camera)
        {
            GameObject sky = new GameObject("Sky");
            // The sky is placed by world position, 600 units ahead on z and 150 up, with no size
            // set.
            sky.AddComponent<RectTransform>().position = new Vector3(0f, 150f, 600f);
            sky.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            sky.AddComponent<UIDepth>().order = -1;

            GameObject star = EngineHost.Prefab("liuxing", root =>
            {
                // Each star is a thin 40 by 4 image that carries UILiuXing.
                root.AddComponent<RectTransform>().sizeDelta = new Vector2(40f, 4f);
                root.AddComponent<Image>().sprite = new Sprite("liuxing");
                root.AddComponent<UILiuXing>();
            });

            GameObject poolObject = StageObjects.Child("LiuXingPool", sky.transform, Vector3.zero);
            SpawnPool pool = poolObject.AddComponent<SpawnPool>();
            // This string must stay equal to the pool name the generator spawns from.
            pool.poolName = "LiuXingPool";
            PrefabPool stars = new PrefabPool(star.transform);
            // Ten stars are created up front when the pool starts.
            stars.preloadAmount = 10;
            pool._perPrefabPoolOptions.Add(stars);

            GameObject generator = ModeUi.Rect(sky.transform, "LiuXingGenerator", 0f, 0f, 10f, 10f);
            generator.AddComponent<UILiuXingGenerator>().GenerateTime = 0.5f;
        }
    }
}
