using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // The item boxes ItemGenerator drops, one prefab per kind: tagged as the player's bullets check
    // them, a collider for the bullets' hit ray and trigger, the "FX" pool's explosion as the burst
    // when shot, and a minimap icon. Made once per scene load.
    public static class ItemPrefabs
    {
        public static GameObject LightingBox;
        public static GameObject TimeFreezeBox;
        public static GameObject GrapeShotBox;
        public static GameObject BoomShotBox;
        public static GameObject HealthBox;
        // Placed once on the minimap where the box dropped (not a tracked enemy icon).
        public static GameObject ItemIcon;

        public static void Build()
        {
            ItemIcon = EngineHost.Prefab("ItemIcon", go =>
            {
                go.AddComponent<RectTransform>();
                go.layer = 5;
                go.AddComponent<Image>().sprite = StageObjects.Blank("ItemIcon");
            });
            LightingBox = Box<LightingBoom>("LightingBox", "LigtingBoom");
            TimeFreezeBox = Box<TimeFreeze>("TimeFreezeBox", "TimeFreeze");
            GrapeShotBox = Box<GrapeShot>("GrapeShotBox", "GrapeShot");
            BoomShotBox = Box<BoomShot>("BoomShotBox", "BoomShot");
            HealthBox = Box<HealthBox>("HealthBox", "HealthBox");
        }

        private static GameObject Box<T>(string name, string tag) where T : ItemBase
        {
            return EngineHost.Prefab(name, go =>
            {
                go.tag = tag;
                StageObjects.Box(go, Vector3.zero, new Vector3(2f, 2f, 2f), false);
                T item = go.AddComponent<T>();
                item.BoomEffect = StageEnemies.Explosion;
                item.MiniMapItemIcon = ItemIcon;
            });
        }
    }
}
