using System.Collections.Generic;
using System.Reflection;
using PathologicalGames;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // Jobs 12 and 13 in the stage scenes: the item boxes, the attack styles they give, the freeze,
    // the allure bullet, weapon switching and the trial weapon, and the rules they rest on.
    [Collection("Engine")]
    public class ItemTests : StageFixture
    {
        // A box of that kind dropped 15 ahead of the player, as ItemGenerator drops its prefab.
        private static GameObject Drop(GameObject prefab)
        {
            return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(0f, 3f, 15f), Quaternion.identity);
        }

        // Drops the box, looks at it (by its tag) and shoots it; returns the box.
        private GameObject Shoot(GameObject prefab)
        {
            GameObject box = Drop(prefab);
            Run("wait 0.1");
            Run("look " + prefab.tag);
            Run("click");
            Run("wait 0.1");
            return box;
        }

        // The minimap icon of an enemy or a box.
        private static Transform Icon(Component owner)
        {
            string field = owner is ItemBase ? "m_ItemIcon" : "m_enemyIcon";
            return ((GameObject)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).transform;
        }

        private static int Live<T>() where T : Component
        {
            return UnityEngine.Object.FindObjectsOfType<T>().Length;
        }

        // Job 13: ItemGenerator drops boxes (HealthBox every 5 s on 1-2) that fall to the ground,
        // while enemies remain; with none left it drops nothing.
        [Fact]
        public void BoxesDropAndLandWhileEnemiesRemain()
        {
            Stage(1, 2);

            Assert.True(WaitFor(() => GameObject.FindWithTag("HealthBox") != null, 6f));
            HealthBox box = GameObject.FindWithTag("HealthBox").GetComponent<HealthBox>();
            Assert.True(box.transform.position.y > 10f);
            // A box's minimap icon sits at its distance across the ground (20 here, at 0.01 a unit).
            GameObject high = (GameObject)UnityEngine.Object.Instantiate(ItemPrefabs.HealthBox, Player().transform.position + new Vector3(0f, 60f, 20f), Quaternion.identity);
            Run("wait 0.02");
            Assert.Equal(0.2f, Icon(high.GetComponent<ItemBase>()).localPosition.magnitude, 3);
            UnityEngine.Object.Destroy(high);
            Assert.True(WaitFor(() => box.isTimeToDie, 3f));
            Assert.True(box.transform.position.y < 1f);

            UnityEngine.Object.Destroy(box.gameObject);
            Manager.AllEnemyCount = 0;
            Run("wait 11");
            Assert.Equal(0, Live<ItemBase>());
        }

        // Job 13: a shot HealthBox heals 25 (the bar rises), a shot LightingBoom kills every enemy.
        [Fact]
        public void HealthBoxHealsAndLightingBoomKillsEveryEnemy()
        {
            Stage(1, 2);
            Assert.True(WaitFor(() => Manager.Enemys.Count >= 2, 10f));
            Image bar = Find("UI/HPPanel/HP/HPValue").GetComponent<Image>();
            Player().ApplyDamage(50, 10);
            float hurt = Manager.GetHpRate();

            GameObject box = Shoot(ItemPrefabs.HealthBox);
            Assert.Equal(hurt + 25f / 300f, Manager.GetHpRate(), 3);
            Assert.True(box == null);
            Run("wait 2.5");
            Assert.Equal(Manager.GetHpRate(), bar.fillAmount, 3);

            Shoot(ItemPrefabs.LightingBox);
            Assert.Empty(Manager.Enemys);
        }

        // Job 13: a shot TimeFreeze stops enemies, their shells and the generators for FreezeTime.
        [Fact]
        public void TimeFreezeStopsEnemiesShellsAndGenerators()
        {
            Stage(1, 1);
            Assert.True(WaitFor(() => Manager.Enemys.Count >= 2, 10f));
            // A shell in flight, as an airship fires it.
            PoolManager.Pools["EnemyPool"].Spawn("AirShipBullet").position = new Vector3(20f, 10f, 40f);

            Shoot(ItemPrefabs.TimeFreezeBox);
            Assert.True(Manager.TimeFreeze);
            Assert.Equal(8f, Manager.FreezeTime);
            Assert.Contains("frozen", Run("status"));
            List<Transform> moving = new List<Transform>();
            foreach (XCBaseEnemyController e in Manager.Enemys)
            {
                moving.Add(e.transform);
            }
            foreach (XCAirShipBullet shell in UnityEngine.Object.FindObjectsOfType<XCAirShipBullet>())
            {
                moving.Add(shell.transform);
            }
            Assert.True(moving.Count > Manager.Enemys.Count);
            List<Vector3> before = moving.ConvertAll(t => t.position);
            int count = Manager.Enemys.Count;
            Run("wait 7");
            Assert.Equal(before, moving.ConvertAll(t => t.position));
            Assert.Equal(count, Manager.Enemys.Count);

            Run("wait 1.5");
            Assert.False(Manager.TimeFreeze);
            Assert.NotEqual(before, moving.ConvertAll(t => t.position));
        }

        // Job 13: GrapeShot and BoomShot change the attack style (a spread of five, an explosion
        // bullet) and the event time bar shows the share of the time left.
        [Fact]
        public void GrapeShotAndBoomShotChangeTheFireAndShowTheirTime()
        {
            Stage(1, 2);
            Run("wait 0.2");
            Transform time = Find("UI/EventTime/Time");
            Assert.False(time.gameObject.activeSelf);

            Shoot(ItemPrefabs.GrapeShotBox);
            Assert.Equal(XCPlayerController.AttackStyle.Grapeshot, Manager.PlayerAttackStyle);
            Run("wait 2.9");
            Assert.True(time.gameObject.activeSelf);
            Assert.Equal(27f / 30f, time.Find("TimeValue").GetComponent<Image>().fillAmount, 1);
            Run("look");
            Run("click");
            Assert.Equal(5, Live<XcPlayerGrapeBullet>());

            Shoot(ItemPrefabs.BoomShotBox);
            Assert.Equal(XCPlayerController.AttackStyle.BoomShot, Manager.PlayerAttackStyle);
            Run("wait 0.5");
            Run("click");
            Assert.Equal(1, Live<XcPlayerExplosionBullet>());
            Assert.Contains("attack BoomShot", Run("status"));
        }

        // Job 11/13: an allure bullet (the trial weapon's) makes the other enemies turn to the enemy
        // it hit, for AllureTime.
        [Fact]
        public void AllureBulletMakesEnemiesSteerToTheEnemyItHit()
        {
            Stage(1, 1);
            Assert.True(WaitFor(() => Manager.Enemys.Count >= 3, 12f));
            Run("switch");

            Run("look Enemy");
            Run("click");
            Assert.True(WaitFor(() => Manager.AllureTarget != null, 0.5f));
            Transform target = Manager.AllureTarget;
            XCBaseEnemyController other = Manager.Enemys.Find(e => e.transform != target);
            float before = Vector3.Angle(other.transform.forward, target.position - other.transform.position);
            Vector3 place = other.transform.position;
            Vector3 icon = Icon(other).localPosition;
            Run("wait 1");
            float after = Vector3.Angle(other.transform.forward, target.position - other.transform.position);
            Assert.True(after < before, before + " -> " + after);
            // Its minimap icon follows it as it steers.
            Assert.NotEqual(place, other.transform.position);
            Assert.NotEqual(icon, Icon(other).localPosition);

            Run("wait 4.1");
            Assert.Null(Manager.AllureTarget);
        }

        // Job 12: the switch control cycles the weapons and the icon follows; the trial weapon keeps
        // its first five shots, goes at the sixth and the controller moves to the weapon left.
        [Fact]
        public void SwitchCyclesWeaponsWithTheIconAndTheTrialWeaponGoes()
        {
            Stage(1, 2);
            Run("wait 0.2");
            PLWeaponController weapons = UnityEngine.Object.FindObjectOfType<PLWeaponController>();
            IconChangeWithWeaponChange icon = UnityEngine.Object.FindObjectOfType<IconChangeWithWeaponChange>();
            Image image = icon.GetComponent<Image>();

            Run("switch");
            Assert.Equal(1, weapons.CurrentWeapon);
            Assert.True(Find("weapon_tempt").gameObject.activeSelf);
            Assert.False(Find("weapon_gun").gameObject.activeSelf);
            Assert.Same(icon.WeaponIcons[1], image.sprite);
            Assert.Contains("weapon weapon_tempt", Run("status"));
            Run("switch");
            Assert.Equal(0, weapons.CurrentWeapon);
            Assert.Same(icon.WeaponIcons[0], image.sprite);

            Run("switch");
            Run("look");
            for (int i = 0; i < 5; i++)
            {
                Run("click");
            }
            Assert.NotNull(weapons.WeaponLists[1]);
            Assert.Equal(1, weapons.CurrentWeapon);
            Run("click");
            Assert.Null(weapons.WeaponLists[1]);
            Assert.Null(Find("weapon_tempt"));
            Assert.Equal(0, weapons.CurrentWeapon);
            Assert.True(Find("weapon_gun").gameObject.activeSelf);
            Assert.Same(icon.WeaponIcons[0], image.sprite);
            Run("switch");
            Assert.Equal(0, weapons.CurrentWeapon);
        }

        // Rule: an attack style reverts to NormalShot when its time is out, and the bar hides.
        [Fact]
        public void AttackStyleRevertsWhenItsTimerRunsOut()
        {
            Stage(1, 2);
            Run("wait 0.2");

            Manager.PlayerAttackStyle = XCPlayerController.AttackStyle.BoomShot;
            Manager.m_BooomShotTimer = Manager.BoomShotTime;
            Run("wait 4.9");
            Assert.Equal(XCPlayerController.AttackStyle.BoomShot, Manager.PlayerAttackStyle);
            Run("wait 0.2");
            Assert.Equal(XCPlayerController.AttackStyle.NormalShot, Manager.PlayerAttackStyle);
            Run("wait 0.1");
            Assert.False(Find("UI/EventTime/Time").gameObject.activeSelf);
        }

        // Rule: a boom shot's explosion hurts every enemy within Radius of where it burst (the one
        // hit directly takes the hit as well), and none beyond.
        [Fact]
        public void ExplosionDamagesEveryEnemyInItsRadius()
        {
            Stage(1, 1);
            Assert.True(WaitFor(() => Manager.Enemys.Count >= 3, 12f));
            Manager.TimeFreeze = true;
            List<XCBaseEnemyController> enemies = new List<XCBaseEnemyController>(Manager.Enemys);
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].transform.position = new Vector3(i * 200f, 0f, 300f);
                enemies[i].HP = 40f;
            }
            XCBaseEnemyController hit = enemies[0], near = enemies[1], far = enemies[2];
            hit.transform.position = new Vector3(0f, 10f, 30f);
            near.transform.position = new Vector3(6f, 10f, 30f);
            far.transform.position = new Vector3(0f, 10f, 45f);
            Manager.PlayerAttackStyle = XCPlayerController.AttackStyle.BoomShot;
            Manager.m_BooomShotTimer = Manager.BoomShotTime;

            Run("look " + hit.name);
            Run("wait 0.1");
            Run("click");
            Run("wait 0.3");

            // Player attack 30, defence 10: 900/40 = 22, plus 20 (the hit) or 6 (the explosion).
            Assert.False(hit.gameObject.activeSelf);
            Assert.Equal(40f - 28f, near.HP, 3);
            Assert.Equal(40f, far.HP, 3);
        }
    }
}
