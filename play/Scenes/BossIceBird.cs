using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // Chapter 1's boss, the ice bird (IceBirdAI): it flies in along DengChangPath, circles, hovers
    // and shoots ice cones; hits on its wings (LeftWing, RightWing) and Body hurt it, the armoured
    // Head only swallows bullets. Enough wing damage breaks a wing: hits on that wing then do
    // double damage until it falls, then dives at the player or drops its droppings. At death it
    // dashes through the player and explodes, or is knocked back and falls.
    public static class BossIceBird
    {
        public static GameObject Build(StageParts parts)
        {
            GameObject iceCone = EngineHost.Prefab("IceCone", go =>
            {
                go.tag = "Enemy";
                StageObjects.Sphere(go, Vector3.zero, 1.5f, true);
                go.AddComponent<IceBirdIceCone>();
            });
            GameObject daBian = EngineHost.Prefab("DaBian", go =>
            {
                go.tag = "Enemy";
                StageObjects.Sphere(go, Vector3.zero, 1.5f, true);
                go.AddComponent<IceBirdDaBian>();
            });
            BossScenes.AddToPool("EnemyPool", iceCone, daBian);
            BossScenes.AddToPool("FX", StageObjects.PooledEffect("Effect_ice", 1f), StageObjects.PooledEffect("Effect_feces", 1f));
            BossScenes.AddToPool("Audio", BossScenes.Sound("IceBirdIsAttackedFanKui", 0.5f), BossScenes.Sound("IceConeCrash", 0.5f));

            // The way in: from far behind the hills to 150 in front of the player, 60 up.
            Transform path = BossScenes.Points("DengChangPath",
                new Vector3(-300f, 90f, 300f), new Vector3(-120f, 80f, 260f), new Vector3(60f, 70f, 200f), new Vector3(120f, 60f, 90f));

            GameObject bird = StageObjects.Child("IceBird", null, path.GetChild(0).position);
            bird.tag = "Boss";
            bird.AddComponent<Animator>().runtimeAnimatorController = Controller();
            bird.AddComponent<BossClipEvents>();

            // Parts 18 apart and 12 across (the body taller and longer): they never overlap
            // however the bird turns, and a bullet (10 a frame) always lands inside the one it
            // is aimed at.
            Part(bird, "RightWing", new Vector3(18f, 0f, 0f), new Vector3(12f, 12f, 12f), IceBirdAI.HurtPosition.Right);
            Part(bird, "LeftWing", new Vector3(-18f, 0f, 0f), new Vector3(12f, 12f, 12f), IceBirdAI.HurtPosition.Left);
            Part(bird, "Body", Vector3.zero, new Vector3(12f, 20f, 16f), IceBirdAI.HurtPosition.Tail);
            BossScenes.Part("Head", bird.transform, new Vector3(0f, 0f, 20f), new Vector3(11f, 11f, 11f), true).AddComponent<IceBirdInvincibleSound>();
            BossScenes.PartNames = new string[] { "RightWing", "LeftWing", "Body", "Head" };

            IceBirdAI ai = bird.AddComponent<IceBirdAI>();
            ai.DengChangPath = path;
            ai.BossHpPosition = StageObjects.Child("BossHpPosition", bird.transform, new Vector3(0f, 16f, 0f)).transform;
            ai.iceCone = iceCone;
            ai.iceConeCenterPostion = StageObjects.Child("IceConeCenter", bird.transform, new Vector3(0f, 0f, 28f)).transform;
            ai.iceConeCount = 3;
            ai.ShotIceConeRate = 4f;
            ai.IceConeRunDelayTime = 1f;
            ai.DaBian = daBian;
            ai.FenBianPoint = StageObjects.Child("FenBianPoint", bird.transform, new Vector3(0f, -12f, -4f)).transform;

            // The frost the droppings leave on the view: two overlays in front of the camera.
            ai.Shihu1 = Overlay("Shihu1", parts.Camera);
            ai.Shihu2 = Overlay("Shihu2", parts.Camera);

            ai.BornPaoXiaoAudio = StageObjects.Clip("IceBirdRoar", 2f);
            ai.FenBianToFaceAudio = StageObjects.Clip("IceBirdDroppingSplat", 1f);
            ai.ZheYiAudio = StageObjects.Clip("IceBirdWingBreak", 1f);
            ai.DeadToGroundAudio = StageObjects.Clip("IceBirdFallToGround", 2f);
            ai.BoomDeadAudio = StageObjects.Clip("IceBirdExplosion", 2f);
            ai.BoomDeadEffectFront = StageObjects.Effect("IceBirdBoomFront", 2f);
            ai.BoomDeadEffectBack = StageObjects.Effect("IceBirdBoomBack", 2f);
            return bird;
        }

        private static void Part(GameObject bird, string name, Vector3 place, Vector3 size, IceBirdAI.HurtPosition position)
        {
            GameObject part = BossScenes.Part(name, bird.transform, place, size, true);
            part.AddComponent<IceBirdAttackDetecter>().AttackPosition = position;
        }

        private static Image Overlay(string name, Transform camera)
        {
            Image image = StageObjects.Image(name, camera, new Vector3(0f, 0f, 3f));
            image.color = new Color(1f, 1f, 1f, 0f);
            image.gameObject.SetActive(false);
            return image;
        }

        // The bird's controller. Run is its flight (the states wait for it after a fall or a
        // knock-back); ShotIceCone while hovering. A broken wing plays its hurt clip (restarted by
        // every hit on it) and at the clip's end calls ChangStateToFallDown; FallDownOver lifts
        // it again (HurtToFly, Run); ShouldFuChong dives, HitBack knocks it out of the dive. Dead
        // is the dash through the player, then it rises (DeadUp) and on DeadDash comes back;
        // DeadBack knocks it back, it spins down (DeadRotate) and, down, the fight is won.
        public static AnimatorController Controller()
        {
            AnimatorController c = new AnimatorController();
            BossScenes.State(c, "Run", 1f, true);
            BossScenes.State(c, "ShotIceCone", 1f, true);
            BossScenes.State(c, "HurtRightWing", 1.5f);
            BossScenes.State(c, "HurtLeftWing", 1.5f);
            BossScenes.State(c, "FallDown", 1f, true);
            BossScenes.State(c, "HurtToFly", 1f);
            BossScenes.State(c, "FuChong", 2f);
            BossScenes.State(c, "HitBack", 1f);
            BossScenes.State(c, "Dead", 3f);
            BossScenes.State(c, "DeadUp", 1f, true);
            BossScenes.State(c, "DeadDash", 1f, true);
            BossScenes.State(c, "DeadBack", 1f);
            BossScenes.State(c, "DeadRotate", 2f);
            BossScenes.State(c, "DeadGround", 1f, true);

            c.AddTransition("Run", "ShotIceCone", a => a.GetBool("ShouldShotIceCone"));
            c.AddTransition("ShotIceCone", "Run", a => !a.GetBool("ShouldShotIceCone"));

            c.AddTransition("Any", "HurtRightWing", a => a.GetBool("HurtRightWing"));
            c.AddTransition("Any", "HurtLeftWing", a => a.GetBool("HurtLeftWing"));
            foreach (string wing in new string[] { "HurtRightWing", "HurtLeftWing" })
            {
                c.AddEvent(wing, 0f, "ZheYiAudio");
                c.AddEvent(wing, 1f, "ChangStateToFallDown");
                c.AddTransition(wing, "FallDown", null, true);
            }
            c.AddTransition("FallDown", "HurtToFly", a => a.GetBool("FallDownOver"));
            c.AddTransition("HurtToFly", "Run", null, true);

            c.AddTransition("Run", "FuChong", a => a.GetBool("ShouldFuChong"));
            c.AddTransition("FuChong", "HitBack", a => a.GetBool("HitBack"));
            c.AddTransition("FuChong", "Run", a => a.GetBool("FuChongToRun"));
            c.AddTransition("FuChong", "Run", null, true);
            c.AddTransition("Run", "HitBack", a => a.GetBool("HitBack"));
            c.AddTransition("HitBack", "Run", null, true);

            c.AddTransition("Run", "Dead", a => a.GetBool("Dead"));
            c.AddTransition("ShotIceCone", "Dead", a => a.GetBool("Dead"));
            c.AddTransition("Dead", "DeadBack", a => a.GetBool("DeadBack"));
            c.AddTransition("Dead", "DeadUp", null, true);
            c.AddTransition("DeadUp", "DeadBack", a => a.GetBool("DeadBack"));
            c.AddTransition("DeadUp", "DeadDash", a => a.GetBool("DeadDash"));
            c.AddTransition("DeadDash", "DeadBack", a => a.GetBool("DeadBack"));
            c.AddTransition("DeadBack", "DeadRotate", null, true);
            c.AddEvent("DeadRotate", 1f, "Complete");
            c.AddTransition("DeadRotate", "DeadGround", null, true);
            c.AddEvent("DeadGround", 0f, "DeadToGroundAudio");
            return c;
        }
    }
}
