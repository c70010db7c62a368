/*
 * Implements StageScene's AddItems hook: it builds the item prefabs, hands the five boxes to the
 * stage's item settings, and registers writeitems and an item line for status. ItemStatus stays
 * out of status until both a GameManager and a PLWeaponController exist. From then on it names the
 * current weapon, adds the freeze, event time and allure when each is active, and lists the tag of
 * every ItemBase.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    // The stage's item part: the scene's ItemGenerator drops these boxes, `writeitems` writes its
    // settings, and `status` tells the weapon, the item effects running and the boxes out (by the
    // tag `look` finds them by).
    public static partial class StageScene
    {
        static partial void AddItems(StageParts parts)
        {
            ItemPrefabs.Build();
            parts.Items.LightingBox = ItemPrefabs.LightingBox;
            parts.Items.TimeFreezeBox = ItemPrefabs.TimeFreezeBox;
            parts.Items.GrapeShotBox = ItemPrefabs.GrapeShotBox;
            parts.Items.BoomShotBox = ItemPrefabs.BoomShotBox;
            parts.Items.HealthBox = ItemPrefabs.HealthBox;
            GameHost.Commands["writeitems"] = ItemWriter.Write;
            GameHost.AddStatus(ItemStatus);
        }

        private static string ItemStatus()
        {
            GameManager gm = GameManager.instance;
            PLWeaponController weapons = Object.FindObjectOfType<PLWeaponController>();
            if (gm == null || weapons == null)
            {
                return null;
            }
            // CurrentWeapon indexes WeaponLists; an empty slot prints "-".
            GameObject weapon = weapons.WeaponLists[weapons.CurrentWeapon];
            string line = "weapon " + (weapon != null ? weapon.name : "-");
            if (gm.TimeFreeze)
            {
                line += " | frozen";
            }
            if (gm.GetEventTimeRate() > 0f)
            {
                line += " | event time " + GameHost.F(gm.GetEventTimeRate());
            }
            if (gm.AllureTarget != null)
            {
                line += " | allure " + gm.AllureTarget.name;
            }
            List<string> boxes = new List<string>();
            foreach (ItemBase box in Object.FindObjectsOfType<ItemBase>())
            {
                // One entry per box, so two boxes of one kind show their tag twice.
                boxes.Add(box.tag);
            }
            return boxes.Count == 0 ? line : line + " | boxes " + string.Join(" ", boxes.ToArray());
        }
    }
}
