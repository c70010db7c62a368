using UnityEngine;

namespace Play
{
    // Chapter 2's boss, the sniper (JuJiShouAI): it runs in along DengChangRunPath, leaps onto the
    // car (ErDuanToCarPoint1, ErDuanTOCarPoint2) and kneels to shoot (GuiDi); enough damage while
    // it aims breaks the shot. Then, at random, it leaps to another sniping point (JuJiPoints),
    // or flies between FlyPoints throwing grenade clusters, or dropping single grenades; enough
    // damage while it hovers brings it down. Dead, it leaps to DeadPoint and runs at the player
    // with a bomb: shot enough on the way it falls, else it blows up on the player. Its Head takes
    // double damage; the Body's armour goes at the first hit.
    public static class BossSniper
    {
        public static GameObject Build(StageParts parts)
        {
            GameObject boom = StageObjects.PooledEffect("ShouLeiBoom", 0.5f);
            GameObject shouLei = EngineHost.Prefab("ShouLei", go =>
            {
                go.tag = "Enemy";
                StageObjects.Sphere(go, Vector3.zero, 1f, true);
                StageObjects.Child("Spin", go.transform, Vector3.zero);
                go.AddComponent<JuJiShouSingleShouLei>().DeadEffect = boom;
            });
            // The cluster: its own trigger (for the player; rays pass it) around a spinning axis
            // holding the grenades, each shot down on its own.
            GameObject group = EngineHost.Prefab("ShouLeiGroup", go =>
            {
                go.layer = 2;
                StageObjects.Sphere(go, Vector3.zero, 3f, true);
                GameObject axis = StageObjects.Child("RotateAxis", go.transform, Vector3.zero);
                Vector3[] places = { new Vector3(1.8f, 0f, 0f), new Vector3(-1.8f, 0f, 0f), new Vector3(0f, 1.8f, 0f) };
                for (int i = 0; i < places.Length; i++)
                {
                    GameObject bomb = StageObjects.Child("ShouLei" + (i + 1), axis.transform, places[i]);
                    bomb.tag = "Enemy";
                    StageObjects.Sphere(bomb, Vector3.zero, 0.8f, true);
                    bomb.AddComponent<JuJiShouBombGroupSon>();
                }
                go.AddComponent<JuJiShouBombGroup>().DeadEffect = boom;
            });

            Transform runPath = BossScenes.Points("DengChangRunPath",
                new Vector3(-140f, 0f, 160f), new Vector3(-90f, 0f, 140f), new Vector3(-50f, 0f, 110f));

            GameObject sniper = StageObjects.Child("JuJiShou", null, runPath.GetChild(0).position);
            sniper.tag = "Boss";
            sniper.AddComponent<Animator>().runtimeAnimatorController = Controller();
            CanYing canYing = sniper.AddComponent<CanYing>();
            canYing.CanYingPrefab = EngineHost.Prefab("JuJiShouCanYing", go => { });

            // Hit parts: player bullets' rays find them by the Enemy tag.
            Part(sniper, "Body", new Vector3(0f, 3f, 0f), new Vector3(4f, 4f, 3f), JuJiShouAI.HurtPosition.Body);
            Part(sniper, "Head", new Vector3(0f, 6f, 0f), new Vector3(2f, 2f, 2f), JuJiShouAI.HurtPosition.Head);
            BossScenes.PartNames = new string[] { "Head", "Body" };

            JuJiShouAI ai = sniper.AddComponent<JuJiShouAI>();
            ai.BossHpPosition = StageObjects.Child("BossHpPosition", sniper.transform, new Vector3(0f, 9f, 0f)).transform;
            ai.DengChangRunPath = runPath;
            ai.ErDuanToCarPoint1 = StageObjects.Child("ErDuanToCarPoint1", null, new Vector3(-15f, 3f, 70f)).transform;
            ai.ErDuanTOCarPoint2 = StageObjects.Child("ErDuanTOCarPoint2", null, new Vector3(0f, 6f, 70f)).transform;
            ai.JumpContainer = StageObjects.Child("JumpContainer", null, Vector3.zero);
            ai.JuJiPoints = BossScenes.Points("JuJiPoints",
                new Vector3(-35f, 0f, 75f), new Vector3(35f, 0f, 80f), new Vector3(0f, 6f, 70f));
            ai.FlyPoints = BossScenes.Points("FlyPoints",
                new Vector3(-40f, 40f, 80f), new Vector3(40f, 40f, 80f), new Vector3(0f, 45f, 100f));
            ai.DeadPoint = StageObjects.Child("DeadPoint", null, new Vector3(0f, 0f, 90f)).transform;
            ai.Ground = GameObject.Find("Ground").transform;
            ai.ShouLei = shouLei;
            ai.ShouLeiHP = 40;
            ai.ShouLeiDamage = 20;
            ai.JuJiShouNormalDiuShouLeiRate = 1f;
            ai.ShouLeiGroup = group;
            ai.ShouLeiGroupSingleDamage = 30;
            ai.ShouLeiGroupSingleHP = 40;
            ai.ShouLeiGroupPosition = StageObjects.Child("ShouLeiGroupPosition", sniper.transform, new Vector3(0f, 4f, 2f)).transform;
            GameObject bomb = StageObjects.Child("ZiBaoLeiGuan", sniper.transform, new Vector3(0f, 3f, -1.5f));
            bomb.SetActive(false);
            ai.ZiBaoLeiGuan = bomb;
            ai.AttackedAudio = BossScenes.Sound("JuJiShouIsAttacked", 0.3f);
            ai.ShangTangAudio = StageObjects.Clip("SniperReload", 1f);
            ai.ShotAudio = StageObjects.Clip("SniperShot", 1f);
            ai.DeadEffect = StageObjects.Effect("JuJiShouDeadEffect", 2f);
            return sniper;
        }

        private static void Part(GameObject sniper, string name, Vector3 place, Vector3 size, JuJiShouAI.HurtPosition position)
        {
            GameObject part = StageObjects.Target(name, "Enemy", sniper.transform, place, size);
            part.AddComponent<JuJiShouAttackDetecter>().HurtPosition = position;
        }

        // The sniper's controller. Run (the way in, the last dash) and Pose (every leap, also
        // played by the scripts) end standing (Idle); BeginAttack kneels to aim (GuiDi, where it
        // loads: PlayClipAtSide); GuiDiShot fires (GuiDiSheJiOver) and GuiDiBreak is the broken
        // shot. ShouldFly takes off (Fly); ShouldDiuShouLei throws a cluster (GenerateShouLei),
        // ShouldOnTheSky hovers; FallDown drops it (FallDownBegin) until the landing clears it.
        // Dead, after its last leap, arms the bomb (DeadDash) and runs.
        public static AnimatorController Controller()
        {
            AnimatorController c = new AnimatorController();
            BossScenes.State(c, "Run", 1f, true);
            BossScenes.State(c, "Pose", 1.14f);
            BossScenes.State(c, "Idle", 1f, true);
            BossScenes.State(c, "GuiDi", 2f);
            BossScenes.State(c, "GuiDiShot", 1f);
            BossScenes.State(c, "GuiDiBreak", 1f);
            BossScenes.State(c, "Fly", 1f, true);
            BossScenes.State(c, "DiuShouLei", 1f);
            BossScenes.State(c, "OnTheSky", 1f, true);
            BossScenes.State(c, "FallDown", 1.14f);
            BossScenes.State(c, "Dead", 1f);

            c.AddTransition("Run", "Pose", a => a.GetBool("Pose"));
            c.AddTransition("Pose", "Dead", a => a.GetBool("Dead"));
            c.AddTransition("Pose", "Idle", null, true);
            c.AddTransition("Idle", "Dead", a => a.GetBool("Dead"));

            c.AddTransition("Idle", "GuiDi", a => a.GetBool("BeginAttack"));
            c.AddEvent("GuiDi", 0f, "PlayClipAtSide");
            c.AddTransition("GuiDi", "GuiDiShot", a => a.GetBool("GuiDiShot"));
            c.AddTransition("GuiDi", "GuiDiBreak", a => a.GetBool("GuiDiBreak"));
            c.AddEvent("GuiDiShot", 0.5f, "GuiDiSheJiOver");
            c.AddTransition("GuiDiShot", "Idle", null, true);
            c.AddTransition("GuiDiBreak", "Idle", null, true);

            c.AddTransition("Idle", "Fly", a => a.GetBool("ShouldFly"));
            c.AddTransition("Fly", "DiuShouLei", a => a.GetBool("ShouldDiuShouLei"));
            c.AddEvent("DiuShouLei", 0.5f, "GenerateShouLei");
            c.AddTransition("DiuShouLei", "Fly", null, true);
            c.AddTransition("Fly", "OnTheSky", a => a.GetBool("ShouldOnTheSky"));
            foreach (string sky in new string[] { "Fly", "DiuShouLei", "OnTheSky" })
            {
                c.AddTransition(sky, "FallDown", a => a.GetBool("FallDown"));
            }
            c.AddEvent("FallDown", 0f, "FallDownBegin");
            c.AddTransition("FallDown", "Idle", a => !a.GetBool("FallDown"));

            c.AddEvent("Dead", 1f, "DeadDash");
            c.AddTransition("Dead", "Run", null, true);
            return c;
        }
    }
}
