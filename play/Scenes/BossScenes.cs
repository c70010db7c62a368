using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // The stage scene's boss part: on a boss stage the scene holds the chapter's boss (inactive
    // until GameManager lets it out after the warning) as GameManager.Boss.
    public static partial class StageScene
    {
        static partial void AddBoss(StageParts parts)
        {
            BossScenes.Build(parts);
        }
    }

    // Picks the boss of the stage from the data (Chapter.xml `boss`, the Monster.xml row's name)
    // and builds it with its points, pools and controller; shared makers for the boss files.
    public static class BossScenes
    {
        // The boss of the scene built last (null on a stage without a boss), its Monster.xml name
        // and the names of its parts, for `look`.
        public static GameObject Boss;
        public static string BossName;
        public static string[] PartNames = new string[0];

        // The short state names of each boss controller (for `status`).
        private static readonly Dictionary<AnimatorController, List<string>> s_StateNames = new Dictionary<AnimatorController, List<string>>();

        public static void Build(StageParts parts)
        {
            Boss = null;
            BossName = BossOf(parts.Chapter, parts.Stage);
            PartNames = new string[0];
            s_StateNames.Clear();
            GameHost.AddStatus(Status);

            GameObject boss;
            switch (BossName)
            {
                case "IceBird":
                    boss = BossIceBird.Build(parts);
                    break;
                case "JuJiShou":
                    boss = BossSniper.Build(parts);
                    break;
                case "SandWorm":
                    boss = BossSandWorm.Build(parts);
                    break;
                default:
                    BossName = null;
                    return;
            }
            boss.SetActive(false);
            parts.Manager.Boss = boss;
            Boss = boss;
        }

        // The Monster.xml name of the stage's boss, or null when the stage has none ("0").
        public static string BossOf(int chapter, int stage)
        {
            string xml = Path.Combine(EngineHost.StreamingAssetsPath, "GameMathLogicData", "xml");
            string bossId = null;
            foreach (XmlElement chap in Load(Path.Combine(xml, "Chapter.xml"), "chapter"))
            {
                if (chap.GetAttribute("chapid") != chapter.ToString())
                {
                    continue;
                }
                foreach (XmlNode node in chap.ChildNodes)
                {
                    XmlElement row = node as XmlElement;
                    if (row != null && row.GetAttribute("id") == stage.ToString())
                    {
                        bossId = row.GetAttribute("boss");
                    }
                }
            }
            if (string.IsNullOrEmpty(bossId) || bossId == "0")
            {
                return null;
            }
            foreach (XmlElement monster in Load(Path.Combine(xml, "Monster.xml"), "Monster"))
            {
                if (monster.GetAttribute("id") == bossId)
                {
                    return monster.GetAttribute("name");
                }
            }
            return null;
        }

        // The rows of a data table: the elements under its root.
        public static List<XmlElement> Load(string path, string root)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            List<XmlElement> rows = new List<XmlElement>();
            foreach (XmlNode node in doc.SelectSingleNode(root).ChildNodes)
            {
                XmlElement row = node as XmlElement;
                if (row != null)
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        // Adds prefabs to a pool of the scene before it wakes, so Spawn finds them by name.
        public static void AddToPool(string poolName, params GameObject[] prefabs)
        {
            foreach (SpawnPool pool in Object.FindObjectsOfType<SpawnPool>())
            {
                if (pool.poolName != poolName)
                {
                    continue;
                }
                foreach (GameObject prefab in prefabs)
                {
                    pool._perPrefabPoolOptions.Add(new PrefabPool(prefab.transform));
                }
            }
        }

        // A pooled sound ("Audio"): plays when spawned, goes back to the pool when done.
        public static GameObject Sound(string name, float length)
        {
            return EngineHost.Prefab(name, go =>
            {
                go.AddComponent<AudioSource>().clip = StageObjects.Clip(name, length);
                go.AddComponent<AudioDespawn>();
            });
        }

        // A hit part: a box centred on the part's own place, so `look PART` aims at its middle.
        public static GameObject Part(string name, Transform parent, Vector3 localPosition, Vector3 size, bool trigger)
        {
            GameObject go = StageObjects.Child(name, parent, localPosition);
            StageObjects.Box(go, Vector3.zero, size, trigger);
            return go;
        }

        // An empty holder of points (a path, jump or fly points) at world places, in order.
        public static Transform Points(string name, params Vector3[] places)
        {
            GameObject holder = StageObjects.Child(name, null, Vector3.zero);
            for (int i = 0; i < places.Length; i++)
            {
                StageObjects.Child(name + (i + 1), holder.transform, places[i]);
            }
            return holder.transform;
        }

        // `status`: the boss's state, animation, armour, its bar on the HUD, the music, the parts.
        private static string Status()
        {
            GameManager gm = GameManager.instance;
            if (gm == null || Boss == null || gm.Boss != Boss || Application.loadedLevel < 3 || Application.loadedLevel > 5)
            {
                return null;
            }
            BossStateInitial boss = Boss.GetComponent<BossStateInitial>();
            StringBuilder sb = new StringBuilder("boss " + BossName);
            if (Boss.activeInHierarchy)
            {
                sb.Append(": " + StateOf(boss));
                Animator animator = Boss.GetComponent<Animator>();
                AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
                sb.Append(", anim " + AnimName(animator, info));
                sb.Append(", armour " + GameHost.F(boss.arm));
            }
            else
            {
                sb.Append(gm.bossIsKilled || gm.isComplet ? ": gone" : ": not out");
            }
            Transform bar = FindBar();
            if (bar != null && bar.GetComponent<BossUIHPLogic>() != null)
            {
                CanvasGroup group = bar.GetComponent<CanvasGroup>();
                sb.Append(", bar life " + GameHost.F(bar.Find("HPValue").GetComponent<Image>().fillAmount)
                    + " armour " + GameHost.F(bar.Find("PenetrateValue").GetComponent<Image>().fillAmount)
                    + (group != null && group.alpha > 0f ? " shown" : " hidden"));
            }
            if (gm.bossAudio != null)
            {
                AudioSource music = gm.bossAudio.GetComponent<AudioSource>();
                sb.Append(", music " + (music.clip != null && music.isPlaying ? music.clip.name : "-"));
            }
            sb.Append("; parts " + string.Join(" ", PartNames));
            return sb.ToString();
        }

        // The boss bar once UIHPLogic has handed it to BossUIHPLogic (it then hangs under its own canvas).
        private static Transform FindBar()
        {
            BossUIHPLogic logic = Object.FindObjectOfType<BossUIHPLogic>();
            return logic != null ? logic.transform : null;
        }

        private static string StateOf(BossStateInitial boss)
        {
            object state = null;
            if (boss is IceBirdAI && ((IceBirdAI)boss).GetFSM() != null)
            {
                state = ((IceBirdAI)boss).GetFSM().GetCurrentState();
            }
            else if (boss is JuJiShouAI && ((JuJiShouAI)boss).GetFSM() != null)
            {
                state = ((JuJiShouAI)boss).GetFSM().GetCurrentState();
            }
            else if (boss is SandWormBossAI && ((SandWormBossAI)boss).GetFSM() != null)
            {
                state = ((SandWormBossAI)boss).GetFSM().GetCurrentState();
            }
            return state != null ? state.GetType().Name : "waking";
        }

        private static string AnimName(Animator animator, AnimatorStateInfo info)
        {
            AnimatorController controller = animator.runtimeAnimatorController as AnimatorController;
            List<string> names;
            if (controller != null && s_StateNames.TryGetValue(controller, out names))
            {
                foreach (string name in names)
                {
                    if (info.IsName(name))
                    {
                        return name;
                    }
                }
            }
            return "-";
        }

        // Adds the state "Base Layer.NAME" to a boss controller.
        public static void State(AnimatorController controller, string name, float length, bool loop = false)
        {
            controller.AddState("Base Layer." + name, length, loop);
            List<string> names;
            if (!s_StateNames.TryGetValue(controller, out names))
            {
                names = new List<string>();
                s_StateNames[controller] = names;
            }
            names.Add(name);
        }
    }
}
