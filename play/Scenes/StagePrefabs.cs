using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // The stage's prefabs besides the enemies: the wave generators, the player's bullets, the HUD's
    // digit images, effects, the weapon icon and the in-game exit box. Made once per scene load;
    // the Resources ones are registered under the paths the scripts load.
    public static class StagePrefabs
    {
        public const string AirShipGeneratorPath = "XCPrefab/Enemy/Generator/AirShipAllGenerator";
        public const string SpiderGeneratorPath = "XCPrefab/Enemy/Generator/SpiderGenerator";
        public const string DashShipGeneratorPath = "XCPrefab/Enemy/Generator/DashShipGenerator";
        public const string FuChongGeneratorPath = "XCPrefab/Enemy/Generator/FuChongJiGenerator";
        public const string TankGeneratorPath = "XCPrefab/Enemy/Generator/TankGenerator";

        // The player's weapons, in WeaponLists order; "weapon_tempt" is the trial weapon that
        // PLWeaponController takes away after its shots.
        public static readonly string[] WeaponNames = { "weapon_gun", "weapon_tempt" };

        // Player bullets ("PlayerBullet" pool): the gun's, the trial weapon's (allure), the grape
        // shot's and the boom shot's.
        public static GameObject NormalBullet;
        public static GameObject AllureBullet;
        public static GameObject GrapeBullet;
        public static GameObject ExplosionBullet;
        public static GameObject BulletHit;

        // SpriteManager's digit images and GroundEffectManager's ground hit ("FX").
        public static GameObject HitNumberImage;
        public static GameObject HitTextImage;
        public static GameObject ScoreNumberImage;
        public static GameObject GroundHit;
        // UIHPLogic's heal effect.
        public static GameObject HealEffect;

        public static void Build()
        {
            StageEnemies.Build();

            HitNumberImage = UIImage("HitNumberImage");
            HitTextImage = UIImage("HitTextImage");
            ScoreNumberImage = UIImage("ScoreNumberImage");
            GroundHit = StageObjects.PooledEffect("GroundHit", 0.5f);
            HealEffect = StageObjects.Effect("HealEffect", 1f);
            BulletHit = StageObjects.Effect("BulletHit", 0.3f);

            NormalBullet = PlayerBullet<XcPlayerNoramalBullet>("NormalBullet", true);
            GrapeBullet = PlayerBullet<XcPlayerGrapeBullet>("GrapeBullet", true);
            ExplosionBullet = PlayerBullet<XcPlayerExplosionBullet>("ExplosionBullet", true);
            // The allure bullet must fly into the enemy: its trigger does the work, not a hit ray.
            // It flies slower (2 a frame), so it cannot step over a small enemy such as a spider.
            AllureBullet = PlayerBullet<XCPlayerAllureBullet>("AllureBullet", false);
            AllureBullet.GetComponent<XCPlayerAllureBullet>().MoveSpeed = 100f;

            EngineHost.RegisterResource(AirShipGeneratorPath, AirShipGenerator("AirShipAllGenerator", 35f, 160f, 40f));
            EngineHost.RegisterResource(DashShipGeneratorPath, AirShipGenerator("DashShipGenerator", 15f, 120f, 30f));
            EngineHost.RegisterResource(FuChongGeneratorPath, AirShipGenerator("FuChongJiGenerator", 60f, 220f, 60f));
            EngineHost.RegisterResource(SpiderGeneratorPath, SpiderGenerator());
            EngineHost.RegisterResource(TankGeneratorPath, TankGenerator());
            EngineHost.RegisterResource(ResourcePath.UIChangeWeaponIcon, WeaponIcon());
            EngineHost.RegisterResource(ResourcePath.InGameExit, InGameExit());
        }

        private static GameObject UIImage(string name)
        {
            return EngineHost.Prefab(name, go =>
            {
                go.AddComponent<RectTransform>();
                go.AddComponent<Image>().sprite = StageObjects.Blank(name);
            });
        }

        // A player bullet: tagged Bullet (item boxes react to it), on the player-bullet layer (it
        // never touches the player's body), a small trigger, and the hit ray as its prefab has it.
        private static GameObject PlayerBullet<T>(string name, bool rayCast) where T : XcPlayerBulletBase
        {
            return EngineHost.Prefab(name, go =>
            {
                go.tag = "Bullet";
                go.layer = StageObjects.PlayerBulletLayer;
                StageObjects.Sphere(go, Vector3.zero, 0.3f, true);
                T bullet = go.AddComponent<T>();
                bullet.isRayCastDetection = rayCast;
                bullet.MoveSpeed = 500f;
                bullet.MaxLiveTime = 3f;
                bullet.BoomEffect = BulletHit;
            });
        }

        // XcAllAirShipGenerator with four born points around the player: 0 and 1 fly along z (the
        // line spreads along x), 2 and 3 fly along x (the line spreads along z); each passes
        // `side` units to one side of the player.
        private static GameObject AirShipGenerator(string name, float height, float distance, float side)
        {
            return EngineHost.Prefab(name, go =>
            {
                Transform[] born =
                {
                    StageObjects.Child("BornPosition1", go.transform, new Vector3(side, height, distance), new Vector3(0f, 180f, 0f)).transform,
                    StageObjects.Child("BornPosition2", go.transform, new Vector3(-side, height, -distance), new Vector3(0f, 0f, 0f)).transform,
                    StageObjects.Child("BornPosition3", go.transform, new Vector3(distance, height, -side), new Vector3(0f, 270f, 0f)).transform,
                    StageObjects.Child("BornPosition4", go.transform, new Vector3(-distance, height, side), new Vector3(0f, 90f, 0f)).transform,
                };
                XcAllAirShipGenerator generator = go.AddComponent<XcAllAirShipGenerator>();
                generator.BornPosition = born;
                generator.PerCount = new int[0];
                generator.NextTime = new float[0];
                generator.DistanceOneByOne = 6f;
            });
        }

        private static GameObject SpiderGenerator()
        {
            return EngineHost.Prefab("SpiderGenerator", go =>
            {
                XcSpiderRandomGenerator generator = go.AddComponent<XcSpiderRandomGenerator>();
                generator.MinDistanceToPlayer = 20f;
                generator.MaxDistanceToPlayer = 40f;
                generator.xLowly = 0f;
                generator.xHighly = 25f;
                generator.BornEffect = StageEnemies.SpiderBornEffect;
            });
        }

        // XCTankGenerator: tanks roll across in front of, behind and beside the player.
        private static GameObject TankGenerator()
        {
            return EngineHost.Prefab("TankGenerator", go =>
            {
                Transform[] born =
                {
                    StageObjects.Child("BornPosition1", go.transform, new Vector3(-60f, 0f, 50f), new Vector3(0f, 90f, 0f)).transform,
                    StageObjects.Child("BornPosition2", go.transform, new Vector3(60f, 0f, -50f), new Vector3(0f, 270f, 0f)).transform,
                    StageObjects.Child("BornPosition3", go.transform, new Vector3(50f, 0f, 60f), new Vector3(0f, 180f, 0f)).transform,
                };
                go.AddComponent<XCTankGenerator>().BornPosition = born;
            });
        }

        // The weapon icon GameMain puts under UIScore: one sprite per weapon.
        private static GameObject WeaponIcon()
        {
            return EngineHost.Prefab("WeaponIcon", go =>
            {
                go.AddComponent<RectTransform>();
                go.transform.localPosition = new Vector3(300f, -200f, 0f);
                go.AddComponent<Image>();
                Sprite[] icons = new Sprite[WeaponNames.Length];
                for (int i = 0; i < icons.Length; i++)
                {
                    icons[i] = StageObjects.Blank(WeaponNames[i] + "_icon");
                }
                go.GetComponent<Image>().sprite = icons[0];
                go.AddComponent<IconChangeWithWeaponChange>().WeaponIcons = icons;
            });
        }

        // The box the back key opens: description, Confirm and Cancel in both languages. Gazing at
        // a button picks it (EventTrigger: ConfirmCallBack / CancelCallBack, ResetCallBack on exit),
        // the trigger runs it.
        private static GameObject InGameExit()
        {
            return EngineHost.Prefab("InGameExit", go =>
            {
                go.AddComponent<RectTransform>();
                InGameMessageBox box = go.AddComponent<InGameMessageBox>();
                GameObject panel = StageObjects.UIObj("Panel", go.transform, Vector3.zero);
                Image background = StageObjects.Image("Background", panel.transform, Vector3.zero);
                Transform bg = background.transform;
                StageObjects.Text("DescripeCN", bg, new Vector3(0f, 0.5f, 0f), "确定要退出战斗吗？").gameObject.SetActive(false);
                StageObjects.Text("DescripeEN", bg, new Vector3(0f, 0.5f, 0f), "Leave the battle?");
                ExitButton("ConfirmCN", bg, box, true).SetActive(false);
                ExitButton("ConfirmEN", bg, box, true);
                ExitButton("CancelCN", bg, box, false).SetActive(false);
                ExitButton("CancelEN", bg, box, false);
            });
        }

        private static GameObject ExitButton(string name, Transform parent, InGameMessageBox box, bool confirm)
        {
            Image image = StageObjects.Image(name, parent, new Vector3(confirm ? -0.7f : 0.7f, 0f, 0f));
            GameObject go = image.gameObject;
            StageObjects.Box(go, Vector3.zero, new Vector3(1f, 0.5f, 0.1f), false);
            go.AddComponent<GazeTarget>();
            MessageBoxButton button = go.AddComponent<MessageBoxButton>();
            button.Box = box.gameObject;
            button.Confirm = confirm;
            return go;
        }
    }
}
