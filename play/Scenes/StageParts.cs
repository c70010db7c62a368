using UnityEngine;

namespace Play
{
    // The objects of a stage scene that the boss and item parts hang their own objects on.
    public class StageParts
    {
        // Chapter of this scene (1..3) and the stage saved for it (NowStageID).
        public int Chapter;
        public int Stage;

        public GameManager Manager;
        public ItemGenerator Items;
        public BossGeneratorManager BossGenerator;

        // "Scene": holds the wave generators (the tutorial switches it off and on).
        public GameObject SceneRoot;
        // The player rig's camera and the object tagged Player.
        public Transform Camera;
        public Transform Player;
        // Under the camera: "UI" (HP, boss HP, event time, minimap) and "UIScore".
        public Transform UI;
        public Transform UIScore;
        // UI/HPPanel/BossHP, the boss HP/armour bar (hidden until the boss comes).
        public GameObject BossHP;
        // The boss warning (GameManager.BossWaring) and the music (GameManager.bossAudio).
        public WaringAlarm BossWarning;
        public SandWormChangeAudio Music;
    }
}
