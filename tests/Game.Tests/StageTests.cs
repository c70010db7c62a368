using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using PathologicalGames;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The stage scenes (3-5) played through the host's commands: start, tutorial, waves, shooting,
    // HP, completion, minimap, exit box, image effect, and the rules they rest on.
    [Collection("Engine")]
    public class StageTests : StageFixture
    {
        private static List<XCBaseEnemyController> Enemies()
        {
            return new List<XCBaseEnemyController>(GameManager.instance.Enemys);
        }

        // Looks at the nearest enemy and shoots until no enemy is left (or time runs out).
        private void ShootAll(float seconds)
        {
            Assert.True(WaitFor(() => Manager.AllEnemyCount > 0, 1f));
            ShootEnemiesUntil(() => Manager == null || Manager.AllEnemyCount <= 0, seconds);
        }

        // Ends the stage as its last kill would.
        private void Complete()
        {
            EndTheWaves();
            Run("wait 0.1");
        }

        // Job 8: tables load, one generator per wave, GameStart turns on the weapon, icon and HUD.
        [Fact]
        public void StageStartMakesOneGeneratorPerWaveAndStartsTheGame()
        {
            Stage(1, 2);
            Run("wait 0.2");

            Assert.True(Manager.isLoadDataOK);
            Assert.True(Manager.isBegin);
            Assert.Equal(2, LoadXmlInitialManager.instance.EnemyRushDataList.Count);
            // The stage's item settings come from 12.xml, read under the id they are written under.
            ItemGenerator items = UnityEngine.Object.FindObjectOfType<ItemGenerator>();
            Assert.Equal("S1", items.UniqueID);
            Assert.Equal(5, items.HealthBoxGeneratorTime);
            Assert.DoesNotContain("Exception", m_Host.Log);
            XCBaseGeneratorManager[] generators = GameObject.Find("Scene/PoolsInitialManager").GetComponentsInChildren<XCBaseGeneratorManager>();
            Assert.Equal(2, generators.Length);
            Assert.IsType<XcAllAirShipGenerator>(generators[0]);
            Assert.Equal("DashShip", generators[0].GenerateObjName);
            Assert.IsType<XcSpiderRandomGenerator>(generators[1]);
            Assert.Equal(6, Manager.AllEnemyCount);
            Assert.True(UnityEngine.Object.FindObjectOfType<PLWeaponController>().enabled);
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<IconChangeWithWeaponChange>());
            Assert.True(UnityEngine.Object.FindObjectOfType<IconChangeWithWeaponChange>().gameObject.activeInHierarchy);
            Assert.Null(GameObject.Find(StageScene.RigPath + "/StartUI"));
            Assert.True(Find("UI").gameObject.activeInHierarchy);
        }

        // Job 9: on stage 1 the tutorial types itself and holds the waves; shooting SkipNewHand ends it.
        [Fact]
        public void TutorialHoldsTheWavesUntilSkipNewHandIsShot()
        {
            Stage(1, 1, true);
            Run("wait 1");

            GameObject panel = StageScene.Parts.BossGenerator.NewHandEN;
            Assert.True(panel.activeSelf);
            Assert.NotEqual("", panel.transform.Find("BG/Frame/Text").GetComponent<Text>().text);
            Assert.False(StageScene.Parts.SceneRoot.activeSelf);
            Assert.False(StageScene.Parts.UI.gameObject.activeSelf);
            Assert.Contains("tutorial", Run("status"));

            Run("look SkipNewHand");
            Run("click");
            Run("wait 3");

            Assert.True(Manager.IsShotSkipNewHand);
            Assert.False(panel.activeSelf);
            Assert.True(StageScene.Parts.SceneRoot.activeSelf);
            Assert.True(StageScene.Parts.UI.gameObject.activeSelf);
        }

        // Job 10: each wave kind spawns per Chapter.xml and moves.
        [Theory]
        [InlineData(1, 1, "Spider", "AirShip")]
        [InlineData(1, 2, "DashShip", "Spider")]
        [InlineData(1, 3, "AirShip", "FuChongAirShip")]
        [InlineData(2, 1, "MediumAirShip", "Spider")]
        [InlineData(2, 2, "Tank", "ZhuangJiaShouGeZhe")]
        [InlineData(2, 3, "FuChongJiQiangAirShip", "DashShip")]
        public void WavesSpawnTheirEnemiesWhichMove(int chapter, int stage, string first, string second)
        {
            Stage(chapter, stage);

            Assert.True(WaitFor(() => Enemies().Exists(e => e.name == first) && Enemies().Exists(e => e.name == second), 15f));
            XCBaseEnemyController mover = Enemies().Find(e => e.name == first);
            Vector3 before = mover.transform.position;
            Run("wait 0.5");
            Assert.NotEqual(before, mover.transform.position);
        }

        // Job 10/14: the enemies attack and hurt the player.
        [Fact]
        public void EnemiesAttackAndHurtThePlayer()
        {
            Stage(1, 1);

            Assert.True(WaitFor(() => Manager.GetHpRate() < 1f, 40f));
        }

        // Job 11: the trigger fires along the gaze; kills give combo and score.
        [Fact]
        public void ShootingKillsEnemiesForComboAndScore()
        {
            Stage(1, 1);
            Assert.True(WaitFor(() => Manager.Enemys.Count >= 2, 10f));
            int left = Manager.AllEnemyCount;

            Run("look Enemy");
            Run("click");
            Run("wait 0.3");
            Run("look Enemy");
            Run("click");
            Run("wait 0.3");

            Assert.Equal(left - 2, Manager.AllEnemyCount);
            Assert.Equal(2, Manager.HitCount);
            Assert.Equal(15, Manager.TotaleScore);
            Image digit = Manager.HitImage.GetComponentsInChildren<Image>()[1];
            Assert.True(digit.enabled);
            Assert.Contains("combo 2", Run("status"));
        }

        // Job 14: hits lower HP and the bar, a heal raises them again; at HP 0 the weapon goes off,
        // the game-over texts count down 5..1, then the chapter screen.
        [Fact]
        public void HitsLowerTheHpBarHealRaisesItAndDeathCountsDownBackToTheChapterScreen()
        {
            Stage(1, 2, true);
            Run("wait 0.2");
            Image bar = Find("UI/HPPanel/HP/HPValue").GetComponent<Image>();

            Player().ApplyDamage(20, 10);
            Run("wait 0.1");
            Assert.Equal(275f / 300f, Manager.GetHpRate(), 3);
            Assert.Equal(275f / 300f, bar.fillAmount, 3);

            Player().AddHealth(25);
            Run("wait 2.5");
            Assert.Equal(1f, Manager.GetHpRate(), 3);
            Assert.Equal(1f, bar.fillAmount, 3);

            Player().ApplyDamage(1000, 10);
            Run("wait 0.1");
            Assert.True(Find("UIScore/GameOver").gameObject.activeSelf);
            // An enemy that comes out while the minimap is hidden gets no icon and still dies.
            XCBaseEnemyController spider = PoolManager.Pools["EnemyPool"].Spawn("Spider").GetComponent<XCBaseEnemyController>();
            spider.Initial("106");
            spider.ApplyDamage(1000, 1);
            Assert.DoesNotContain(spider, Manager.Enemys);
            Assert.Equal("We will retreat in 5 seconds", Find("UIScore/TextTimer").GetComponent<Text>().text);
            Assert.False(UnityEngine.Object.FindObjectOfType<PLWeaponController>().enabled);

            Run("wait 3.5");
            Assert.Equal(3, Application.loadedLevel);
            Assert.Equal("We will retreat in 2 seconds", Find("UIScore/TextTimer").GetComponent<Text>().text);
            Run("wait 0.6");
            Assert.Equal(2, Application.loadedLevel);
        }

        // Job 15: the last kill shows the panel and saves the next stage; NextChapter goes on.
        [Fact]
        public void LastKillCompletesTheStageAndNextChapterGoesOn()
        {
            Stage(1, 2);

            ShootAll(90f);
            Run("wait 0.5");

            Assert.True(Manager.isComplet);
            Assert.Equal("OK", PlayerPrefs.GetString("13"));
            Assert.True(WaitFor(() => GameObject.Find("CompleteEN") != null, 2f));

            Run("look NextChapter");
            Run("click");
            Run("wait 0.5");
            Assert.Equal(3, Application.loadedLevel);
            Assert.Equal(3, PlayerPrefs.GetInt(KeyManager.NowStageID));
            Assert.False(Manager.isComplet);
        }

        // Job 15: a won stage saves the key chapter + (stage + 1); BackToSelect returns to the
        // chapter screen.
        [Fact]
        public void CompletionSavesTheNextStageKeyAndBackToSelectReturnsToTheChapterScreen()
        {
            Stage(2, 1);
            Run("wait 0.1");
            Complete();

            Assert.True(Manager.isComplet);
            Assert.Equal("OK", PlayerPrefs.GetString("22"));
            Assert.False(PlayerPrefs.HasKey("21"));

            Assert.True(WaitFor(() => GameObject.Find("CompleteEN") != null, 2f));
            Run("look BackToSelect");
            Run("click");
            Run("wait 0.5");
            Assert.Equal(2, Application.loadedLevel);
        }

        // Job 20: enemy icons follow their enemies on the minimap, which turns with the head.
        [Fact]
        public void MinimapIconsFollowEnemiesAndTheMapTurns()
        {
            Stage(1, 1);
            Assert.True(WaitFor(() => Manager.Enemys.Count >= 2, 10f));
            Run("wait 0.1");

            Transform bg = GameObject.FindGameObjectWithTag("MiNiMapBG").transform;
            Image[] icons = bg.GetComponentsInChildren<Image>();
            List<Image> shown = new List<Image>(icons).FindAll(i => i.CompareTag("MiNiMapIcon"));
            Assert.Equal(Manager.Enemys.Count, shown.Count);
            Assert.True(shown[0].color.a > 0f);
            Vector3 before = shown[0].transform.position;
            Run("wait 0.5");
            Assert.NotEqual(before, shown[0].transform.position);

            Run("look Enemy");
            Run("wait 0.1");
            float yaw = StageScene.Parts.Camera.localEulerAngles.y;
            float roll = Find("UI/MiniMap/BGOutline").eulerAngles.z;
            Assert.True(Mathf.Abs(Mathf.Repeat(roll - yaw + 180f, 360f) - 180f) < 0.1f);
        }

        // Job 21: the back key opens the exit box and pauses (the enemies stop); Cancel resumes,
        // Confirm leaves.
        [Fact]
        public void BackKeyOpensTheExitBoxAndPausesCancelResumesConfirmLeaves()
        {
            Stage(1, 1);
            Assert.True(WaitFor(() => Enemies().Exists(e => e.name == "AirShip"), 15f));
            XCBaseEnemyController ship = Enemies().Find(e => e.name == "AirShip");

            Run("back");
            Run("wait 0.1");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<InGameMessageBox>());
            Assert.True(Manager.isGamePause);
            Vector3 before = ship.transform.position;
            Run("wait 1");
            Assert.Equal(before, ship.transform.position);

            Run("look CancelEN");
            Run("click");
            Run("wait 0.1");
            Assert.Null(UnityEngine.Object.FindObjectOfType<InGameMessageBox>());
            Assert.False(Manager.isGamePause);
            Run("wait 0.1");
            Assert.NotEqual(before, ship.transform.position);

            Run("back");
            Run("wait 0.1");
            Run("look ConfirmEN");
            Run("click");
            Run("wait 0.1");
            Assert.Equal(2, Application.loadedLevel);

            // A box left open when the death countdown changes the scene opens again next time.
            StartStage(m_Host, 1, 2);
            Run("wait 0.1");
            Player().ApplyDamage(1000, 10);
            Run("back");
            Run("wait 6");
            Assert.Equal(2, Application.loadedLevel);
            StartStage(m_Host, 1, 2);
            Run("wait 0.1");
            Run("back");
            Run("wait 0.1");
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<InGameMessageBox>());
        }

        // Job 22: the camera's image effect sets up its material and renders every frame.
        [Fact]
        public void CameraImageEffectSetsItsMaterialEachFrame()
        {
            Stage(1, 2);
            Run("wait 0.1");

            ColorCorrectionEffect effect = Camera.main.GetComponent<ColorCorrectionEffect>();
            Assert.True(effect.enabled);
            Material material = (Material)typeof(ImageEffectBase).GetField("m_Material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(effect);
            Assert.NotNull(material);
            Assert.Same(effect.textureRamp, material.GetTexture("_RampTex"));
        }

        // Rule: while armour is left a hit does a tenth of its damage.
        [Fact]
        public void ArmourCutsDamageToATenth()
        {
            Stage(2, 2);
            Assert.True(WaitFor(() => Enemies().Exists(e => e.name == "Tank"), 10f));
            XCBaseEnemyController tank = Enemies().Find(e => e.name == "Tank");
            Assert.Equal(2, tank.Arm);

            // Player attack 30, tank defence 10, weapon 20: 900/40 + 20 = 42.
            tank.ApplyDamage(20, 1);
            Assert.Equal(120f - 4.2f, tank.HP, 3);
            tank.ApplyDamage(20, 1);
            Assert.Equal(120f - 4.2f - 42f, tank.HP, 3);
        }

        // Rule: the generators spawn every enemy they count: spiders whose total is not a multiple of
        // the wave, and a queue of airship groups of one and two (its wave size unused).
        [Fact]
        public void GeneratorsSpawnEveryEnemyTheyCount()
        {
            Stage(1, 2);
            Run("wait 0.1");
            int counted = Manager.AllEnemyCount;
            int dashShips = Enemies().FindAll(e => e.name == "DashShip").Count;
            XcSpiderRandomGenerator spiders = Generator<XcSpiderRandomGenerator>(StagePrefabs.SpiderGeneratorPath, "106", "Spider", 3, 2);
            XcAllAirShipGenerator ships = Generator<XcAllAirShipGenerator>(StagePrefabs.AirShipGeneratorPath, "103", "DashShip", 3, 0);
            ships.isPerGenerate = true;
            ships.PerCount = new int[] { 1, 2 };
            ships.NextTime = new float[] { 1f, 1f };

            Run("wait 0.1");
            Assert.Equal(counted + 6, Manager.AllEnemyCount);
            Run("wait 1.5");
            Assert.Equal(0, spiders.TotalCount);
            Assert.Equal(dashShips + 3, Enemies().FindAll(e => e.name == "DashShip").Count);
        }

        private static T Generator<T>(string path, string monster, string prefab, int total, int once) where T : XCBaseGeneratorManager
        {
            T generator = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path)).GetComponent<T>();
            generator.MonsterID = monster;
            generator.GenerateObjName = prefab;
            generator.TotalCount = total;
            generator.OnceCount = once;
            generator.GenerateTime = 1f;
            return generator;
        }

        // Rule: an airship shell turns toward its mark at its RotateSpeed and homes hard only in its
        // last seven seconds; a shell used again from the pool turns gradually again.
        [Fact]
        public void AShellUsedAgainTurnsGraduallyAgain()
        {
            Stage(1, 1);
            Run("wait 0.1");
            Transform player = Player().transform;
            XCAirShipBullet shell = Shell(player.position + new Vector3(0f, 0f, 1000f));
            Run("wait 3.5");
            shell.Dead();

            Assert.Same(shell, Shell(player.position + new Vector3(50f, 0f, 0f)));
            shell.transform.LookAt(shell.transform.position + Vector3.forward);
            Run("wait 0.02");
            Assert.True(Vector3.Angle(shell.transform.forward, player.position - shell.transform.position) > 45f);
        }

        // A shell as an airship fires it, locked on the player.
        private static XCAirShipBullet Shell(Vector3 position)
        {
            XCAirShipBullet shell = PoolManager.Pools["EnemyPool"].Spawn("AirShipBullet").GetComponent<XCAirShipBullet>();
            shell.transform.position = position;
            shell.Initial(10, 5, 1f);
            return shell;
        }

        // Rule: the tables' decimals read the same on a device whose culture writes a decimal comma.
        [Fact]
        public void TablesReadTheSameUnderADecimalCommaCulture()
        {
            CultureInfo old = CultureInfo.CurrentCulture;
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                Stage(1, 2);
                Run("wait 0.1");
            }
            finally
            {
                CultureInfo.CurrentCulture = old;
            }

            Assert.True(Manager.isBegin);
            Assert.Equal(0.3f, LoadXmlInitialManager.instance.allMonsterData["101"].hitrate);
            Assert.Equal(1.5f, LoadXmlInitialManager.instance.allSkillData["1"].frequency);
        }

        // Rule: a combo ends HitContinuTime after the last hit.
        [Fact]
        public void ComboEndsAfterHitContinuTime()
        {
            Stage(1, 2);
            Run("wait 0.1");

            Manager.AddHit();
            Manager.AddHit();
            Run("wait 1.9");
            Assert.Equal(2, Manager.HitCount);
            Run("wait 0.2");
            Assert.Equal(0, Manager.HitCount);
            Assert.False(Manager.HitImage.GetComponentsInChildren<Image>()[1].enabled);
        }
    }
}
