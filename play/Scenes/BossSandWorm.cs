using UnityEngine;

namespace Play
{
    // Chapter 3's boss, the sand worm (SandWormBossAI): it surfaces and lunges past the player
    // with its weak point (Bone02) open, or runs to an attack point and leaps at the player. A hit
    // on the open weak point does double damage and stops the lunge (two stop it for good and it
    // burrows away) or knocks the leap up (it lies hurt, then burrows away); shut, the weak point
    // and the armoured Body and Tail take damage through the armour.
    public static class BossSandWorm
    {
        public static GameObject Build(StageParts parts)
        {
            BossScenes.AddToPool("FX", StageObjects.PooledEffect("Effect_sprak", 0.5f));
            BossScenes.AddToPool("Audio", BossScenes.Sound("BossIsAttacked", 0.5f), BossScenes.Sound("BossInvicinble", 0.5f));

            GameObject worm = StageObjects.Child("SandWorm", null, new Vector3(0f, 0f, 120f), new Vector3(0f, 180f, 0f));
            worm.tag = "Boss";
            worm.AddComponent<Animator>().runtimeAnimatorController = Controller();
            AudioSource run = worm.AddComponent<AudioSource>();
            run.playOnAwake = false;
            run.loop = true;

            SandWormBossAI ai = worm.AddComponent<SandWormBossAI>();

            // Segments 16 apart and 11 across: never overlapping, each deep enough that a bullet
            // (10 a frame) lands inside the one it is aimed at. The weak point is the front one,
            // Bone02, facing what the worm goes for; it and the flesh around it share the
            // collider: open, its detector takes the bullet; shut, the spark effect does. Body
            // and Tail are armour.
            GameObject weak = BossScenes.Part("Bone02", worm.transform, new Vector3(0f, 6f, 16f), new Vector3(11f, 11f, 11f), true);
            SandWormAttackDetect detect = weak.AddComponent<SandWormAttackDetect>();
            detect.swba = ai;
            SandWormSparkEffect spark = weak.AddComponent<SandWormSparkEffect>();
            spark.sad = detect;
            spark.swba = ai;
            GameObject body = BossScenes.Part("Body", worm.transform, new Vector3(0f, 6f, 0f), new Vector3(11f, 11f, 11f), true);
            body.AddComponent<SandWormInvincibleSound>().swba = ai;
            GameObject tail = BossScenes.Part("Tail", worm.transform, new Vector3(0f, 6f, -16f), new Vector3(11f, 11f, 11f), true);
            tail.AddComponent<SandWormInvincibleSound>().swba = ai;
            BossScenes.PartNames = new string[] { "Bone02", "Body", "Tail" };

            ai.attackDetecter = detect;
            ai.BossHpPosition = StageObjects.Child("BossHpPosition", worm.transform, new Vector3(0f, 16f, 0f)).transform;
            ai.AttackPoint = Points("AttackPoint", new Vector3(0f, 0f, 30f), new Vector3(25f, 0f, 22f), new Vector3(-25f, 0f, 22f));
            ai.RunAwayPath1 = Points("RunAwayPath1", new Vector3(60f, 0f, 60f), new Vector3(110f, 0f, 120f), new Vector3(40f, 0f, 160f));
            ai.RunAwayPath2 = Points("RunAwayPath2", new Vector3(-60f, 0f, 60f), new Vector3(-110f, 0f, 120f), new Vector3(-40f, 0f, 160f));
            ai.HurtAwayPoint = Points("HurtAwayPoint", new Vector3(0f, 0f, 120f), new Vector3(90f, 0f, 100f), new Vector3(-90f, 0f, 100f));
            ai.BloodFly = StageObjects.Effect("BloodFly", 1f);
            ai.BossPaoXiaoAudio = StageObjects.Clip("SandWormRoar", 2f);
            ai.BossRunAudio = StageObjects.Clip("SandWormRun", 2f);
            ai.BossDeadAudio = StageObjects.Clip("SandWormDeath", 3f);
            ai.BossAttackAudio = StageObjects.Clip("SandWormAttackRoar", 1f);
            ai.SandOne = Sand("SandOne", worm.transform, new Vector3(0f, 0f, 8f));
            ai.SandTwo = Sand("SandTwo", worm.transform, new Vector3(0f, 0f, -8f));
            // The desert floor, lowered at the worm's start.
            ai.Ground = GameObject.Find("Ground").transform;
            return worm;
        }

        private static Transform[] Points(string name, params Vector3[] places)
        {
            Transform holder = BossScenes.Points(name, places);
            Transform[] points = new Transform[holder.childCount];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = holder.GetChild(i);
            }
            return points;
        }

        private static GameObject Sand(string name, Transform worm, Vector3 place)
        {
            GameObject sand = StageObjects.Child(name, worm, place);
            sand.SetActive(false);
            return sand;
        }

        // The worm's controller. Born is under the sand at first: UpTwo surfaces it into the
        // lunge (RunAttack), UpOne into the run (Run); both roar. ShouldAttack leaps (JumpAttack:
        // face the player, roar, open the weak point, lunge, hit, then run away); KickFly is the
        // leap knocked up by a weak-point hit, then it lies hurt (Hurt). IsAttacked is the
        // lunge's hit reaction (RunHurtEnd); ShouldDown, AttackSuccess (the lunge ran out) and
        // DownGround burrow it (ChangeToHurtAwayState), and from Underground UpGround surfaces it
        // again. Dead from anywhere; at its end the fight is won.
        public static AnimatorController Controller()
        {
            AnimatorController c = new AnimatorController();
            BossScenes.State(c, "Born", 1f, true);
            BossScenes.State(c, "UpTwo", 2f);
            BossScenes.State(c, "UpOne", 2f);
            BossScenes.State(c, "Run", 1f, true);
            BossScenes.State(c, "RunAttack", 1f, true);
            BossScenes.State(c, "JumpAttack", 2f);
            BossScenes.State(c, "KickFly", 3f);
            BossScenes.State(c, "Hurt", 1f, true);
            BossScenes.State(c, "RunHurt", 1f);
            BossScenes.State(c, "DownGround", 1.5f);
            BossScenes.State(c, "Underground", 1f, true);
            BossScenes.State(c, "Dead", 3f);

            c.AddTransition("Any", "Dead", a => a.GetBool("Dead"));

            c.AddTransition("Born", "UpTwo", a => a.GetBool("UpTwo"));
            c.AddTransition("Born", "UpOne", a => a.GetBool("UpOne"));
            c.AddTransition("Underground", "UpTwo", a => a.GetBool("UpGround") && a.GetBool("UpTwo"));
            c.AddTransition("Underground", "UpOne", a => a.GetBool("UpGround") && a.GetBool("UpOne"));
            c.AddEvent("UpTwo", 0f, "PlayOncePaoXiao");
            c.AddEvent("UpOne", 0f, "PlayOncePaoXiao");
            c.AddTransition("UpTwo", "RunAttack", null, true);
            c.AddTransition("UpOne", "Run", null, true);
            c.AddEvent("Run", 0f, "ShowSand");
            c.AddEvent("RunAttack", 0f, "ShowSand");
            c.AddEvent("Underground", 0f, "ShowSand");

            c.AddTransition("Run", "JumpAttack", a => a.GetBool("ShouldAttack"));
            c.AddEvent("JumpAttack", 0f, "HideSand");
            c.AddEvent("JumpAttack", 0f, "LookAtPlayer");
            c.AddEvent("JumpAttack", 0.1f, "PlayAttackPaoXiao");
            c.AddEvent("JumpAttack", 0.2f, "BeginAttackDetect");
            c.AddEvent("JumpAttack", 0.3f, "AttackMove");
            c.AddEvent("JumpAttack", 0.6f, "AttackSuccess");
            c.AddEvent("JumpAttack", 1f, "ChangeStateToRunAway");
            c.AddTransition("JumpAttack", "KickFly", a => a.GetBool("KickFly"));
            c.AddTransition("JumpAttack", "Run", null, true);
            c.AddTransition("KickFly", "Hurt", null, true);
            c.AddTransition("KickFly", "DownGround", a => a.GetBool("DownGround"));
            c.AddTransition("Hurt", "DownGround", a => a.GetBool("DownGround"));

            c.AddTransition("RunAttack", "RunHurt", a => a.GetBool("IsAttacked"));
            c.AddTransition("RunAttack", "DownGround", a => a.GetBool("AttackSuccess"));
            c.AddEvent("RunHurt", 1f, "RunHurtEnd");
            c.AddTransition("RunHurt", "DownGround", a => a.GetBool("ShouldDown"));
            c.AddTransition("RunHurt", "RunAttack", null, true);

            c.AddEvent("DownGround", 1f, "ChangeToHurtAwayState");
            c.AddTransition("DownGround", "Underground", null, true);

            c.AddEvent("Dead", 0f, "HideSand");
            c.AddEvent("Dead", 0f, "PlayOnceDead");
            c.AddEvent("Dead", 1f, "Compelete");
            return c;
        }
    }
}
