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
        // The player rig's camera.
        public Transform Camera;
        // Under the camera: "UI" (HP, boss HP, event time, minimap).
        public Transform UI;
    }
}
