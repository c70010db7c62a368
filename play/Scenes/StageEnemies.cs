/*
 * Builds every regular enemy prefab in code, along with the shared pieces they use. Build first
 * fills the static fields for the icon, effects and shell, because the enemy builders store those
 * fields into their controllers. It then fills ByName and finally reads Creature.xml, registering
 * each known prefab under that row's files path for Resources.Load. Enemy gives every controller
 * the same tag, death effect, icon and empty hit sounds, and each builder adds its collider, child
 * points and type-specific settings.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // The enemy prefabs (one per Creature.xml row of the waves, registered for Resources.Load under
    // its `files` path), with their bullets, effects and minimap icon.
    public static class StageEnemies
    {
        // Spawned by name from "EnemyPool": the airship shell and the minimap icon.
        public static GameObject AirShipBullet;
        /// <summary>
        /// The minimap icon, kept here so every enemy controller can be given it through Enemy.
        /// </summary>
        public static GameObject EnemyIcon;
        // Spawned by name from "FX": the death explosion and the shell's burst.
        public static GameObject Explosion;
        public static GameObject BulletBoom;
        // Added to "FX" by the enemies themselves: muzzle flash, tank hit spark, tank smoke.
        public static GameObject MuzzleFlash;
        public static GameObject TankSpark;
        public static GameObject TankSmoke;
        // Instantiated by the spider generator before each spider.
        public static GameObject SpiderBornEffect;

        // Enemy prefabs by Creature.xml Name.
        public static readonly Dictionary<string, GameObject> ByName = new Dictionary<string, GameObject>();

        public static void Build()
        {
            EnemyIcon = EngineHost.Prefab("EnemyIcon", go =>
            {
                go.AddComponent<RectTransform>();
                go.tag = "MiNiMapIcon";
                // Layer 5 is Unity's built-in UI layer.
                go.layer = 5;
                Image image = go.AddComponent<Image>();
                image.sprite = StageObjects.Blank("EnemyIcon");
                // Hidden until the minimap boundary finds it inside.
                image.color = new Color(1f, 0f, 0f, 0f);
                StageObjects.Sphere(go, Vector3.zero, 0.05f, false);
                go.AddComponent<MinNiMapIcon>();
            });
            // These four come from PooledEffect because they are spawned through "FX".
            // SpiderBornEffect uses Effect because it is instantiated directly.
            Explosion = StageObjects.PooledEffect("Explosion", 1f);
            BulletBoom = StageObjects.PooledEffect("BulletBoom", 0.5f);
            MuzzleFlash = StageObjects.PooledEffect("MuzzleFlash", 0.2f);
            TankSpark = StageObjects.PooledEffect("TankSpark", 0.5f);
            TankSmoke = EngineHost.Prefab("TankSmoke", go => { });
            SpiderBornEffect = StageObjects.Effect("SpiderBornEffect", 1f);
            // The shell is built after BulletBoom, because it stores BulletBoom as its burst
            // effect.
            AirShipBullet = EngineHost.Prefab("AirShipBullet", go =>
            {
                StageObjects.Sphere(go, Vector3.zero, 0.5f, true);
                XCAirShipBullet b = go.AddComponent<XCAirShipBullet>();
                b.MoveSpeed = 40f;
                b.MaxLiveTime = 10f;
                b.BoomEffect = BulletBoom;
            });

            // Clearing first means a second Build replaces the entries instead of keeping prefabs
            // from an earlier run. The keys must match the Creature.xml Name attribute exactly.
            ByName.Clear();
            ByName["AirShip"] = AirShip();
            ByName["MediumAirShip"] = MediumAirShip();
            ByName["DashShip"] = DashShip();
            ByName["FuChongAirShip"] = FuChongAirShip();
            ByName["FuChongJiQiangAirShip"] = FuChongJiQiangAirShip();
            ByName["Spider"] = Spider();
            ByName["Tank"] = Tank();
            ByName["ZhuangJiaShouGeZhe"] = Absorber();

            // This step comes last because it looks up ByName.
            RegisterByCreatureTable();
        }

        // Registers each enemy prefab under its Creature.xml `files` path (rows without a prefab
        // here, the bosses, are left to the boss part).
        private static void RegisterByCreatureTable()
        {
            // The resulting path is StreamingAssetsPath/GameMathLogicData/xml/Creature.xml.
            string path = Path.Combine(EngineHost.StreamingAssetsPath, "GameMathLogicData", "xml", "Creature.xml");
            foreach (XmlElement row in BossScenes.Load(path, "Creature"))
            {
                GameObject prefab;
                // Rows whose Name has no entry in ByName are skipped without error.
                if (ByName.TryGetValue(row.GetAttribute("Name"), out prefab))
                {
                    // If two rows share a Name, both of their files paths point to the same prefab
                    // object.
                    EngineHost.RegisterResource(row.GetAttribute("files"), prefab);
                }
            }
        }

        // What every enemy carries: the Enemy tag, a collider, death effect, icon, no hit sounds.
        private static void Enemy(GameObject go, XCBaseEnemyController enemy, float moveSpeed)
        {
            go.tag = "Enemy";
            enemy.MoveSpeed = moveSpeed;
            enemy.DeadEffect = Explosion;
            enemy.EnemyIcon = EnemyIcon;
            // The hit sounds are an empty array rather than null, so the enemy holds zero clips.
            enemy.HitSound = new AudioClip[0];
        }

        private static GameObject AirShip()
        {
            return EngineHost.Prefab("AirShip", go =>
            {
                // Collider radii differ by type: AirShip 4, MediumAirShip 5, the FuChong pair 3,
                // DashShip 2.
                StageObjects.Sphere(go, Vector3.zero, 4f, false);
                // The cannon child sits 1 unit below the ship's centre. MediumAirShip lowers it to
                // 1.5.
                GameObject canno = StageObjects.Child("polySurface1", go.transform, new Vector3(0f, -1f, 0f));
                XCAirShipController ship = go.AddComponent<XCAirShipController>();
                Enemy(go, ship, 8f);
                ship.RotateSpeed = 1f;
                ship.Bullet = AirShipBullet;
                ship.Canno = canno.transform;
            });
        }

        private static GameObject MediumAirShip()
        {
            return EngineHost.Prefab("MediumAirShip", go =>
            {
                StageObjects.Sphere(go, Vector3.zero, 5f, false);
                GameObject canno = StageObjects.Child("polySurface1", go.transform, new Vector3(0f, -1.5f, 0f));
                // The two fire points mirror each other at x = -2 and x = 2, 1 unit ahead, level
                // with the cannon.
                GameObject fire1 = StageObjects.Child("FirePoint1", go.transform, new Vector3(-2f, -1.5f, 1f));
                GameObject fire2 = StageObjects.Child("FirePoint2", go.transform, new Vector3(2f, -1.5f, 1f));
                XcMediumAirShipController ship = go.AddComponent<XcMediumAirShipController>();
                Enemy(go, ship, 8f);
                ship.RotateSpeed = 1f;
                ship.Bullet = AirShipBullet;
                ship.Canno = canno.transform;
                ship.FirePoint1 = fire1.transform;
                ship.FirePoint2 = fire2.transform;
            });
        }

        private static GameObject DashShip()
        {
            return EngineHost.Prefab("DashShip", go =>
            {
                StageObjects.Sphere(go, Vector3.zero, 2f, false);
                XCDashship ship = go.AddComponent<XCDashship>();
                Enemy(go, ship, 12f);
            });
        }

        private static GameObject FuChongAirShip()
        {
            return EngineHost.Prefab("FuChongAirShip", go =>
            {
                StageObjects.Sphere(go, Vector3.zero, 3f, false);
                GameObject fire1 = StageObjects.Child("FirePosition1", go.transform, new Vector3(-1.5f, -1f, 2f));
                GameObject fire2 = StageObjects.Child("FirePosition2", go.transform, new Vector3(1.5f, -1f, 2f));
                XCFuChongAirShip ship = go.AddComponent<XCFuChongAirShip>();
                // FuChongSpeed is set to 30 against a MoveSpeed of 20. The same pair of values is
                // used for the JiQiang variant.
                Enemy(go, ship, 20f);
                ship.RotateSpeed = 2f;
                ship.FuChongSpeed = 30f;
                ship.Bullet = AirShipBullet;
                ship.FirePosition = new Transform[] { fire1.transform, fire2.transform };
            });
        }

        private static GameObject FuChongJiQiangAirShip()
        {
            return EngineHost.Prefab("FuChongJiQiangAirShip", go =>
            {
                StageObjects.Sphere(go, Vector3.zero, 3f, false);
                GameObject fire1 = StageObjects.Child("FirePosition1", go.transform, new Vector3(-1.5f, -1f, 2f));
                GameObject fire2 = StageObjects.Child("FirePosition2", go.transform, new Vector3(1.5f, -1f, 2f));
                XCFuChongJiQiangAirShip ship = go.AddComponent<XCFuChongJiQiangAirShip>();
                Enemy(go, ship, 20f);
                ship.RotateSpeed = 2f;
                ship.FuChongSpeed = 30f;
                // Unlike the other airships, this one fires MuzzleFlash as its Bullet instead of
                // AirShipBullet, as the Tank does.
                ship.Bullet = MuzzleFlash;
                ship.FirePosition = new Transform[] { fire1.transform, fire2.transform };
                ship.FireSounds = new AudioClip[0];
                ship.AttackSounds = new AudioClip[0];
            });
        }

        private static GameObject Spider()
        {
            return EngineHost.Prefab("Spider", go =>
            {
                // The collider centre is raised 1 unit so the sphere sits above the pivot rather
                // than around it.
                StageObjects.Sphere(go, new Vector3(0f, 1f, 0f), 1.5f, false);
                go.AddComponent<Animator>().runtimeAnimatorController = StageAnimators.Spider();
                XCSpider spider = go.AddComponent<XCSpider>();
                Enemy(go, spider, 4f);
            });
        }

        private static GameObject Tank()
        {
            return EngineHost.Prefab("Tank", go =>
            {
                // The box is 4 by 2 by 6 and centred at y = 1, so its bottom rests at the pivot, y
                // = 0.
                StageObjects.Box(go, new Vector3(0f, 1f, 0f), new Vector3(4f, 2f, 6f), false);
                GameObject paoTai = StageObjects.Child("PaoTai", go.transform, new Vector3(0f, 2f, 0f));
                // FirePosition is a child of PaoTai, 3 units ahead of it, so it follows PaoTai's
                // rotation.
                GameObject fire = StageObjects.Child("FirePosition", paoTai.transform, new Vector3(0f, 0f, 3f));
                Transform[] smoke = new Transform[3];
                for (int i = 0; i < smoke.Length; i++)
                {
                    // The expression i - 1 places Smoke1, Smoke2 and Smoke3 at x = -1, 0 and 1,
                    // all at y = 2 and z = -2.
                    smoke[i] = StageObjects.Child("Smoke" + (i + 1), go.transform, new Vector3(i - 1f, 2f, -2f)).transform;
                }
                go.AddComponent<Animator>().runtimeAnimatorController = StageAnimators.Tank();
                XCTank tank = go.AddComponent<XCTank>();
                Enemy(go, tank, 3f);
                tank.PaoTai = paoTai.transform;
                tank.FirePosition = fire.transform;
                tank.Bullet = MuzzleFlash;
                // The spark is passed as a Transform, while every other effect is passed as a
                // GameObject.
                tank.IsAttackedEffect = TankSpark.transform;
                tank.SmokePositions = smoke;
                tank.SmokeEffect = TankSmoke;
                tank.HangDistance = 60f;
                tank.FireSounds = new AudioClip[0];
                tank.AttackSounds = new AudioClip[0];
            });
        }

        private static GameObject Absorber()
        {
            return EngineHost.Prefab("ZhuangJiaShouGeZhe", go =>
            {
                StageObjects.Sphere(go, new Vector3(0f, 2f, 0f), 2f, false);
                XCZhuangJiaShouGeZhe absorber = go.AddComponent<XCZhuangJiaShouGeZhe>();
                // This enemy is given a move speed of 0 and an AbsorbRadius of 15.
                Enemy(go, absorber, 0f);
                absorber.AbsorbRadius = 15f;
            });
        }
    }
}
