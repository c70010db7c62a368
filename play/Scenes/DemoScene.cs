/*
 * Builds the demo level in code. It makes a player with a body, a MainCamera head, a lamp and two
 * hidden ending images handed to EndGameTest, then a goal box and three enemies sharing one
 * animator controller. The walk command moves the player in steps of WalkSpeed times FixedStep and
 * runs a host frame after each step, so the enemies and EndGameTest act while the player moves.
 * Status finds the player and the endings by name and lists the state of every Enermy.
 */
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Play
{
    // Build index 7, the Cardboard demo level: the player walks from the start towards
    // "GameSuccess" past enemies that listen, chase and attack (Enermy, EndGameTest).
    public static class DemoScene
    {
        /// <summary>
        /// Walk and Status find the player by this name, and Status finds the ending images by
        /// paths that start with it.
        /// </summary>
        public const string PlayerName = "VR Player for Google Cardboard";

        // How fast `walk` moves the player, in units a second.
        public static float WalkSpeed = 4f;

        public static void Build()
        {
            GameHost.Commands["walk"] = Walk;
            GameHost.AddStatus(Status);

            // The player: the headset's camera, a lamp, and the two ending images in front of the eyes.
            GameObject player = new GameObject(PlayerName);
            CharacterController body = player.AddComponent<CharacterController>();
            // A body 2 units high standing on its origin, with the head placed at 1.6.
            body.center = new Vector3(0, 1, 0);
            body.radius = 0.5f;
            body.height = 2;

            GameObject head = StageObjects.Child("Main Camera", player.transform, new Vector3(0, 1.6f, 0));
            // The tag makes this the camera that Camera.main returns, which look searches from.
            head.tag = "MainCamera";
            head.AddComponent<Camera>();

            GameObject lamp = StageObjects.Child("Light", player.transform, new Vector3(0, 3, 0));
            Light light = lamp.AddComponent<Light>();

            GameObject endImage = EndingImage(head, "GameOver", "gameover");
            GameObject successImage = EndingImage(head, "Win", "win");

            EndGameTest endGame = player.AddComponent<EndGameTest>();
            endGame.endObj = endImage;
            endGame.sucessObj = successImage;
            endGame.light = light;
            endGame.darkTime = 2;
            endGame.switchTime_sucess = 5;
            endGame.switchTime_end = 5;

            // The goal: reaching within 2 units of its collider ends the level as won.
            GameObject goal = new GameObject("GameSuccess");
            // The player is made at the origin, so walk 0 40 from the start heads straight for the
            // goal.
            goal.transform.position = new Vector3(0, 0, 40);
            StageObjects.Box(goal, new Vector3(0, 1, 0), new Vector3(2, 2, 2), true);

            // Built once and shared by all three enemies.
            AnimatorController controller = EnemyController();
            Enemy(controller, new Vector3(-15, 0, 20));
            Enemy(controller, new Vector3(15, 0, 30));
            // Two enemies ahead on either side of the path and one behind the start.
            Enemy(controller, new Vector3(0, 0, -30));
        }

        // The enemy's animator: one state per value of its "state" parameter.
        private static AnimatorController EnemyController()
        {
            AnimatorController controller = new AnimatorController();
            // The index of each name is the value of "state" that selects it, from 0 for Eat up to
            // 5 for Die; lengths match by index.
            string[] states = { "Eat", "Stand", "Walk", "Attack", "BeAttack", "Die" };
            float[] lengths = { 2f, 1f, 1f, 1.2f, 1.2f, 1.5f };
            for (int i = 0; i < states.Length; i++)
            {
                string state = "Base Layer." + states[i];
                // The third argument is false only for Die.
                controller.AddState(state, lengths[i], i != 5);
                // A fresh copy per pass is needed because the lambda would otherwise capture the
                // single loop variable and see its final value 6 on every transition.
                int value = i;
                controller.AddTransition("Any", state, a => a.GetInteger("state") == value);
            }
            return controller;
        }

        private static void Enemy(AnimatorController controller, Vector3 position)
        {
            // Named Enermy but tagged Enemy, and look can find it by that tag.
            GameObject go = new GameObject("Enermy");
            go.tag = "Enemy";
            go.transform.position = position;
            CapsuleCollider body = go.AddComponent<CapsuleCollider>();
            body.center = new Vector3(0, 1, 0);
            body.radius = 0.5f;
            body.height = 2;
            NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
            agent.speed = 3.5f;
            Animator animator = go.AddComponent<Animator>();
            animator.runtimeAnimatorController = controller;
            go.AddComponent<AudioSource>();
            Enermy enemy = go.AddComponent<Enermy>();
            enemy.audio_eat = new AudioClip("eat", 2f);
            enemy.audio_stand = new AudioClip("stand", 1f);
            enemy.audio_walk = new AudioClip("walk", 1f);
            enemy.audio_attack = new AudioClip("attack", 1f);
            enemy.audio_beattack = new AudioClip("beattack", 0.5f);
            enemy.audio_die = new AudioClip("die", 1.5f);
            // The level's EventTrigger: a gaze click on the enemy hurts it.
            go.AddComponent<GazeTarget>().OnClick = enemy.beAttack;
        }

        private static GameObject EndingImage(GameObject head, string name, string sprite)
        {
            // Placed 0.3 in front of the head so it moves with the view; it starts inactive.
            GameObject go = StageObjects.Child(name, head.transform, new Vector3(0, 0, 0.3f));
            SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
            renderer.sprite = new Sprite(sprite);
            go.SetActive(false);
            return go;
        }

        // walk X Z: the headset's walk; the player moves by (X, Z) at WalkSpeed, a frame at a time,
        // until there or until the game has frozen the player.
        private static string Walk(string[] args)
        {
            float x;
            float z;
            if (args.Length != 2
                || !float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                || !float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
            {
                return "walk X Z";
            }
            GameObject player = GameObject.Find(PlayerName);
            if (player == null)
            {
                return "walk: no player here";
            }
            // The target is fixed from where the player stands when the walk starts.
            Vector3 target = player.transform.position + new Vector3(x, 0, z);
            // Example: a WalkSpeed of 4 and a FixedStep of 0.02 give 0.08 a frame, so walk 0 10
            // takes 125 frames.
            float step = WalkSpeed * EngineHost.FixedStep;
            while (player != null && !EngineHost.QuitRequested)
            {
                // Read on each pass because the game may disable the body mid-walk, which ends the
                // walk with a message.
                CharacterController body = player.GetComponent<CharacterController>();
                if (!body.enabled)
                {
                    return "walk: the player can't move";
                }
                Vector3 position = player.transform.position;
                Vector3 way = target - position;
                if (way.magnitude < 0.001f)
                {
                    break;
                }
                // The last step lands exactly on the target instead of overshooting it.
                player.transform.position = way.magnitude <= step ? target : position + way.normalized * step;
                // Needs a running host in GameHost.Current.
                GameHost.Current.Frame();
            }
            // If the player was destroyed on the way, nothing is printed.
            return player != null ? "player at " + Where(player.transform.position) : null;
        }

        private static string Status()
        {
            GameObject player = GameObject.Find(PlayerName);
            // Returns null outside this level.
            if (player == null || Object.FindObjectOfType<EndGameTest>() == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder("player " + Where(player.transform.position));
            // The ending shown in front of the eyes, fading in.
            foreach (string name in new string[] { "GameOver", "Win" })
            {
                // The hierarchy path from the player through the head to each ending image.
                GameObject ending = GameObject.Find(PlayerName + "/Main Camera/" + name);
                if (ending != null)
                {
                    sb.Append(" | " + name + " " + GameHost.F(ending.GetComponent<SpriteRenderer>().color.a));
                }
            }
            foreach (Enermy enemy in Object.FindObjectsOfType<Enermy>())
            {
                sb.Append("\nenemy state " + enemy.state + " at " + Where(enemy.transform.position));
            }
            return sb.ToString();
        }

        private static string Where(Vector3 p)
        {
            // Only x and z, one decimal each; walk never changes the height.
            return "(" + p.x.ToString("0.#", CultureInfo.InvariantCulture) + ", " + p.z.ToString("0.#", CultureInfo.InvariantCulture) + ")";
        }
    }
}
