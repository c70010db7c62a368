using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // Scenes 3-5: the stages of chapters 1-3. The stage itself (waves, items, boss) comes from the
    // data and the saved NowChapterID/NowStageID; the scene holds the managers, pools, the player
    // rig with its HUD, the tutorial, the completion panels and the floor.
    //
    // Boss and item parts add their objects through the partial methods AddBoss and AddItems
    // (another file of this partial class), called at the end of Build with the scene's parts.
    public static partial class StageScene
    {
        public const string RigPath = "VR Player for Google Cardboard/TankAI/HeadPart/GunBase/Main Camera";

        // The parts of the scene built last.
        public static StageParts Parts;

        public static void Build(int chapter)
        {
            StagePrefabs.Build();
            // The layer matrix: the player's bullets pass through the player's body.
            Physics.IgnoreLayerCollision(StageObjects.PlayerLayer, StageObjects.PlayerBulletLayer);
            GameHost.AddStatus(Status);
            GameHost.AddStatus(MapStatus);

            StageParts parts = new StageParts();
            parts.Chapter = chapter;
            parts.Stage = PlayerPrefs.GetInt(KeyManager.NowStageID);
            Parts = parts;

            // GameManager wakes first: LoadXmlInitialManager's load sets its isLoadDataOK.
            GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.ChapterID = chapter;
            parts.Manager = manager;
            new GameObject("LoadXmlInitialManager").AddComponent<LoadXmlInitialManager>();

            SpriteManager sprites = new GameObject("SpriteManager").AddComponent<SpriteManager>();
            sprites.HitNumber = StageObjects.Digits("HitNumber");
            sprites.ScoreNumber = StageObjects.Digits("ScoreNumber");
            sprites.HitNumberImage = StagePrefabs.HitNumberImage;
            sprites.HitTextImage = StagePrefabs.HitTextImage;
            sprites.ScoreNumberImage = StagePrefabs.ScoreNumberImage;

            new GameObject("GroundEffectManager").AddComponent<GroundEffectManager>().Effect = StagePrefabs.GroundHit;

            Pool("EnemyPool", StageEnemies.AirShipBullet, StageEnemies.EnemyIcon);
            Pool("FX", StageEnemies.Explosion, StageEnemies.BulletBoom);
            Pool("Audio");
            Pool("PlayerBullet", StagePrefabs.NormalBullet, StagePrefabs.AllureBullet, StagePrefabs.GrapeBullet, StagePrefabs.ExplosionBullet);

            GameObject music = new GameObject("BackgroundMusic");
            AudioSource source = music.AddComponent<AudioSource>();
            source.clip = StageObjects.Clip("StageMusic", 120f);
            source.loop = true;
            SandWormChangeAudio musicChange = music.AddComponent<SandWormChangeAudio>();
            musicChange.BossAudio = StageObjects.Clip("BossMusic", 120f);
            musicChange.VictoryAudio = StageObjects.Clip("Victory", 3f);
            manager.bossAudio = musicChange;

            // "Scene": the wave generators are made under PoolsInitialManager; the tutorial
            // switches the whole object off while it runs.
            parts.SceneRoot = new GameObject("Scene");
            StageObjects.Child("PoolsInitialManager", parts.SceneRoot.transform, Vector3.zero).AddComponent<PoolsInitialManager>();
            parts.Items = StageObjects.Child("ItemGenerator", parts.SceneRoot.transform, Vector3.zero).AddComponent<ItemGenerator>();

            BuildRig(parts);
            BuildTutorial(parts);

            GameObject ground = new GameObject("Ground");
            ground.tag = "Ground";
            StageObjects.Box(ground, new Vector3(0f, -0.5f, 0f), new Vector3(2000f, 1f, 2000f), false);

            BuildCompletion(parts);

            AddBoss(parts);
            AddItems(parts);
        }

        // The boss of the chapter's boss stage: GameManager.Boss (inactive until the warning
        // ends) and whatever it needs.
        static partial void AddBoss(StageParts parts);

        // The item boxes: parts.Items' LightingBox, TimeFreezeBox, GrapeShotBox, BoomShotBox,
        // HealthBox prefabs (ItemGenerator drops none while they are null).
        static partial void AddItems(StageParts parts);

        private static SpawnPool Pool(string name, params GameObject[] prefabs)
        {
            SpawnPool pool = new GameObject(name).AddComponent<SpawnPool>();
            pool.poolName = name;
            foreach (GameObject prefab in prefabs)
            {
                pool._perPrefabPoolOptions.Add(new PrefabPool(prefab.transform));
            }
            return pool;
        }

        // "VR Player for Google Cardboard/TankAI/HeadPart/GunBase/Main Camera": the head turns the
        // camera; under it the player's body (tag Player), the weapons, "UI" and "UIScore".
        private static void BuildRig(StageParts parts)
        {
            GameObject root = new GameObject("VR Player for Google Cardboard");
            GameObject tank = StageObjects.Child("TankAI", root.transform, Vector3.zero);
            GameObject head = StageObjects.Child("HeadPart", tank.transform, new Vector3(0f, 1.2f, 0f));
            GameObject gunBase = StageObjects.Child("GunBase", head.transform, new Vector3(0f, 0.4f, 0f));
            GameObject cam = StageObjects.Child("Main Camera", gunBase.transform, new Vector3(0f, 0.4f, 0f));
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            parts.Camera = cam.transform;

            // The body enemies aim at and hit; its parent (the camera) gives the minimap its turn.
            GameObject player = StageObjects.Child("Player", cam.transform, Vector3.zero);
            player.tag = "Player";
            player.layer = StageObjects.PlayerLayer;
            StageObjects.Sphere(player, Vector3.zero, 1f, true);
            player.AddComponent<XCPlayerController>();

            GameObject[] weapons = new GameObject[StagePrefabs.WeaponNames.Length];
            for (int i = 0; i < weapons.Length; i++)
            {
                weapons[i] = StageObjects.Child(StagePrefabs.WeaponNames[i], cam.transform, new Vector3(0f, 0f, 1.2f));
            }
            cam.AddComponent<HeadsetInput>();
            PLWeaponController weapon = cam.AddComponent<PLWeaponController>();
            weapon.WeaponLists = weapons;
            weapon.WeaponBullets = new GameObject[] { StagePrefabs.NormalBullet, StagePrefabs.AllureBullet };
            weapon.GrapeBullet = StagePrefabs.GrapeBullet;
            weapon.ExplosionBullet = StagePrefabs.ExplosionBullet;

            ColorCorrectionEffect effect = cam.AddComponent<ColorCorrectionEffect>();
            effect.shader = Shader.Find("Hidden/Color Correction Effect");
            effect.textureRamp = new Texture();

            BuildUI(parts, cam.transform);
            BuildScoreUI(parts, cam.transform);
            // GameMain puts the weapon icon under UIScore when it wakes.
            cam.AddComponent<GameMain>();

            GameObject warning = StageObjects.Image("BossWaring", cam.transform, new Vector3(0f, 0f, 5f)).gameObject;
            warning.GetComponent<Image>().color = new Color(1f, 0f, 0f, 0f);
            parts.Manager.BossWaring = warning.AddComponent<WaringAlarm>();
            warning.SetActive(false);

            // The start button and logo: GameStart removes the whole "StartUI".
            // The logo listens before the start button announces UIGameStart.
            GameObject startUI = StageObjects.UIObj("StartUI", cam.transform, new Vector3(0f, 0f, 8f));
            GameObject logo = StageObjects.Image("LOGOParent", startUI.transform, new Vector3(0f, 1f, 0f)).gameObject;
            logo.AddComponent<Animator>().runtimeAnimatorController = StageAnimators.Logo();
            logo.AddComponent<LogoAnimationListener>();
            GameObject start = StageObjects.UIObj("GameStart", startUI.transform, Vector3.zero);
            GameObject button = StageObjects.Image("ButtonStart", start.transform, new Vector3(0f, -1f, 0f)).gameObject;
            GameObject slider = StageObjects.UIObj("Slider", button.transform, Vector3.zero);
            slider.AddComponent<Slider>();
            slider.SetActive(false);
            start.AddComponent<UIGameStart>();
        }

        // "UI": HP bar (and the boss bar), the event time bar, the minimap.
        private static void BuildUI(StageParts parts, Transform cam)
        {
            GameObject ui = StageObjects.UIObj("UI", cam, Vector3.zero);
            parts.UI = ui.transform;

            GameObject hpPanel = StageObjects.UIObj("HPPanel", ui.transform, new Vector3(-3f, 2f, 6f));
            GameObject hp = StageObjects.UIObj("HP", hpPanel.transform, Vector3.zero);
            StageObjects.Bar("HPValue", hp.transform, Vector3.zero);
            StageObjects.Bar("HPCanYing", hp.transform, Vector3.zero);
            StageObjects.Bar("HPAddCanYing", hp.transform, Vector3.zero);
            GameObject bossHP = StageObjects.UIObj("BossHP", hpPanel.transform, new Vector3(3f, 0.5f, 0f));
            StageObjects.Bar("PenetrateCanYing", bossHP.transform, Vector3.zero);
            StageObjects.Bar("PenetrateValue", bossHP.transform, Vector3.zero);
            StageObjects.Bar("HPCanYing", bossHP.transform, new Vector3(0f, -0.2f, 0f));
            StageObjects.Bar("HPValue", bossHP.transform, new Vector3(0f, -0.2f, 0f));
            UIHPLogic hpLogic = hpPanel.AddComponent<UIHPLogic>();
            hpLogic.HealthBoxEffect = StagePrefabs.HealEffect;
            hpLogic.HealthBoxEffectPosition = StageObjects.Child("HealthBoxEffectPosition", cam, new Vector3(0f, -0.5f, 2f)).transform;
            hpLogic.BloodAddAudio = StageObjects.Clip("BloodAdd", 1f);
            hpLogic.Level1Color = new Color(1f, 1f, 0f, 1f);
            hpLogic.Level2Color = new Color(1f, 0f, 0f, 1f);

            GameObject eventTime = StageObjects.UIObj("EventTime", ui.transform, new Vector3(3f, 2f, 6f));
            GameObject time = StageObjects.UIObj("Time", eventTime.transform, Vector3.zero);
            StageObjects.Bar("TimeValue", time.transform, Vector3.zero);
            eventTime.AddComponent<UIEventTimeLogic>();

            // The minimap sits behind the head, out of the way of the gaze and the bullets. Enemy
            // icons are put under MiNiMapBG and show only inside the boundary.
            GameObject map = StageObjects.UIObj("MiniMap", ui.transform, new Vector3(0f, -3f, -8f));
            GameObject outline = StageObjects.Image("BGOutline", map.transform, Vector3.zero).gameObject;
            GameObject bg = StageObjects.Image("MiNiMapBG", outline.transform, Vector3.zero).gameObject;
            bg.tag = "MiNiMapBG";
            GameObject boundary = StageObjects.Child("MiNiMapBoundary", bg.transform, Vector3.zero);
            boundary.layer = 5;
            StageObjects.Sphere(boundary, Vector3.zero, 1.5f, true);
            boundary.AddComponent<MiNiMapBoundary>();
            StageObjects.Image("PlayerIcon", map.transform, Vector3.zero);
            map.AddComponent<UIMapLogic>();
        }

        // "UIScore": score digits, combo digits, the game-over image and countdown text.
        private static void BuildScoreUI(StageParts parts, Transform cam)
        {
            GameObject uiScore = StageObjects.UIObj("UIScore", cam, new Vector3(0f, 0f, 10f));
            parts.Manager.ScoreTransform = StageObjects.UIObj("Score", uiScore.transform, Vector3.zero).GetComponent<RectTransform>();
            parts.Manager.HitImage = StageObjects.UIObj("Hit", uiScore.transform, new Vector3(200f, 200f, 0f)).GetComponent<RectTransform>();
            StageObjects.Image("GameOver", uiScore.transform, Vector3.zero).gameObject.SetActive(false);
            StageObjects.Text("TextTimer", uiScore.transform, new Vector3(0f, -50f, 0f), "").gameObject.SetActive(false);
            UIScoreLogic score = uiScore.AddComponent<UIScoreLogic>();
            score.GameOverBgEn = StageObjects.Blank("GameOverEN");
            score.GameOverBgSimpleCn = StageObjects.Blank("GameOverCN");
        }

        // Stage 1's tutorial (BossGeneratorManager shows it in one language): the text types
        // itself; shooting the SkipNewHand target below it ends it.
        private static void BuildTutorial(StageParts parts)
        {
            GameObject go = new GameObject("BossGeneratorManager");
            BossGeneratorManager boss = go.AddComponent<BossGeneratorManager>();
            boss.NewHandEN = TutorialPanel("NewHandEN", go.transform,
                "Enemies are coming. Look at them and pull the trigger. Shoot the target below to begin!");
            boss.NewHandCN = TutorialPanel("NewHandCN", go.transform,
                "敌人来了。看向敌人并扣动扳机射击。射击下方的目标开始战斗！");
            parts.BossGenerator = boss;
        }

        // NewHandXX / BG / Frame / Text (TextArise) / SkipTip; the SkipNewHand target under the panel.
        private static GameObject TutorialPanel(string name, Transform parent, string text)
        {
            GameObject panel = StageObjects.Child(name, parent, new Vector3(0f, 4f, 25f));
            Image bg = StageObjects.Image("BG", panel.transform, Vector3.zero);
            Image frame = StageObjects.Image("Frame", bg.transform, Vector3.zero);
            Text t = StageObjects.Text("Text", frame.transform, Vector3.zero, text);
            StageObjects.Image("SkipTip", t.transform, new Vector3(0f, -3f, 0f));
            TextArise arise = t.gameObject.AddComponent<TextArise>();
            arise.fireTime = 0.1f;
            arise.HideSpeed = 0.5f;
            StageObjects.Target("SkipNewHand", "SkipNewHand", panel.transform, new Vector3(0f, -2.5f, 0f), new Vector3(8f, 3f, 1f));
            panel.SetActive(false);
            return panel;
        }

        // GameManager.Compelete (UICompleteInform, under the camera) and the panels it opens,
        // CompleteCN and CompleteEN, each with the NextChapter and BackToSelect targets.
        private static void BuildCompletion(StageParts parts)
        {
            GameObject inform = StageObjects.Image("Complete", parts.Camera, new Vector3(0f, 0f, 6f)).gameObject;
            UICompleteInform ui = inform.AddComponent<UICompleteInform>();
            ui.CompleteUICN = CompletePanel("CompleteCN", "恭喜通关！");
            ui.CompleteUIEN = CompletePanel("CompleteEN", "Mission complete!");
            inform.SetActive(false);
            parts.Manager.Compelete = inform;
        }

        // The panel turns to the player's heading when shown; its content stands 30 ahead.
        private static GameObject CompletePanel(string name, string text)
        {
            GameObject panel = StageObjects.Child(name, null, new Vector3(0f, 2f, 0f));
            Image bg = StageObjects.Image("BG", panel.transform, new Vector3(0f, 1f, 30f));
            Image frame = StageObjects.Image("Frame", bg.transform, Vector3.zero);
            Text t = StageObjects.Text("Text", frame.transform, Vector3.zero, text);
            ComPleteText complete = t.gameObject.AddComponent<ComPleteText>();
            complete.fireTime = 0.1f;
            Image next = StageObjects.Image("NextTip", t.transform, new Vector3(-6f, -1f, 0f));
            StageObjects.Target("NextChapter", "NextChapter", next.transform, Vector3.zero, new Vector3(8f, 3f, 1f));
            Image back = StageObjects.Image("ReturnTip", t.transform, new Vector3(6f, -1f, 0f));
            StageObjects.Target("BackToSelect", "BackToSelect", back.transform, Vector3.zero, new Vector3(8f, 3f, 1f));
            panel.SetActive(false);
            return panel;
        }

        // `status` tells the stage and whether it is won, paused or in the tutorial.
        private static string Status()
        {
            GameManager gm = GameManager.instance;
            if (gm == null || Parts == null || Application.loadedLevel < 3 || Application.loadedLevel > 5)
            {
                return null;
            }
            string line = "stage " + Parts.Chapter + "-" + Parts.Stage;
            if (gm.isComplet)
            {
                line += " complete";
            }
            if (gm.isGamePause)
            {
                line += " paused";
            }
            GameObject en = Parts.BossGenerator.NewHandEN;
            GameObject cn = Parts.BossGenerator.NewHandCN;
            if ((en != null && en.activeSelf) || (cn != null && cn.activeSelf))
            {
                line += " tutorial";
            }
            return line;
        }

        // `status` tells what the minimap shows: the outline's turn (UIMapLogic's roll), the icons
        // shown on MiNiMapBG by their place from its centre, and how many are hidden (alpha 0,
        // outside MiNiMapBoundary); or that PlayerDead has hidden the map.
        private static string MapStatus()
        {
            if (Parts == null || Application.loadedLevel < 3 || Application.loadedLevel > 5)
            {
                return null;
            }
            Transform outline = Parts.UI.Find("MiniMap/BGOutline");
            if (!outline.gameObject.activeSelf)
            {
                return "map hidden";
            }
            Transform bg = outline.Find("MiNiMapBG");
            List<string> enemies = new List<string>();
            List<string> items = new List<string>();
            int hidden = 0;
            for (int i = 0; i < bg.childCount; i++)
            {
                Transform icon = bg.GetChild(i);
                Image image = icon.GetComponent<Image>();
                if (image == null || !icon.gameObject.activeSelf)
                {
                    continue;
                }
                if (image.color.a <= 0f)
                {
                    hidden++;
                    continue;
                }
                Vector3 place = icon.localPosition;
                (icon.CompareTag("MiNiMapIcon") ? enemies : items).Add("(" + GameHost.F(place.x) + ", " + GameHost.F(place.y) + ")");
            }
            string line = "map turn " + GameHost.F(outline.eulerAngles.z);
            if (enemies.Count > 0)
            {
                line += " | enemies " + string.Join(" ", enemies.ToArray());
            }
            if (items.Count > 0)
            {
                line += " | items " + string.Join(" ", items.ToArray());
            }
            return line + " | hidden " + hidden;
        }
    }
}
