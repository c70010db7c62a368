using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The shipped data read through the project's own loaders, in a stage scene cut down to them.
    [Collection("Engine")]
    public class DataTests
    {
        private const int SceneIndex = 40;

        private static ItemGenerator s_Items;

        private static List<string> s_Log;

        // A stage's loading objects: the player (GameManager looks it up), GameManager, which wakes
        // before LoadXmlInitialManager, and the stage's ItemGenerator.
        private static void LoadStage(int chapter, int stage)
        {
            EngineHost.Reset();
            PlayerPrefs.SetInt(KeyManager.NowChapterID, chapter);
            PlayerPrefs.SetInt(KeyManager.NowStageID, stage);
            EngineHost.RegisterScene(SceneIndex, "DataStage", () =>
            {
                new GameObject("Player").tag = "Player";
                new GameObject("GameManager").AddComponent<GameManager>();
                new GameObject("LoadXml").AddComponent<LoadXmlInitialManager>();
                s_Items = new GameObject("ItemGenerator").AddComponent<ItemGenerator>();
            });
            s_Log = new List<string>();
            EngineHost.Output = s_Log.Add;
            try
            {
                EngineHost.LoadScene(SceneIndex);
                for (int i = 0; i < 10 && !GameManager.instance.isLoadDataOK; i++)
                {
                    EngineHost.Frame();
                }
            }
            finally
            {
                EngineHost.Output = Console.WriteLine;
            }
        }

        [Fact]
        public void StageLoaderFillsEveryTable()
        {
            LoadStage(1, 3);

            LoadXmlInitialManager data = LoadXmlInitialManager.instance;
            Assert.True(GameManager.instance.isLoadDataOK);
            Assert.Equal("201", data.boss);
            Assert.Equal("30", data.att);
            Assert.NotEmpty(data.EnemyRushDataList);
            foreach (LoadXmlInitialManager.RushData rush in data.EnemyRushDataList)
            {
                LoadXmlInitialManager.MonsterData monster = data.allMonsterData[rush.monsid];
                Assert.StartsWith("XCPrefab/Enemy/", data.allCreatureData[monster.creature].files);
                Assert.True(data.allSkillData.ContainsKey(monster.skillid));
                Assert.Equal(0, int.Parse(rush.monsnum) % int.Parse(rush.timenum));
            }
            Assert.True(data.allMonsterData["201"].arm > 0);
            Assert.Equal("20", data.allWeaponData["1"].hurt);
        }

        [Fact]
        public void ItemGeneratorReadsItsStageFile()
        {
            LoadStage(2, 3);

            // Nothing logged: every field the reader reflects over has its element in the file.
            Assert.Equal(new[] { "-- scene 40 DataStage --" }, s_Log);
            Assert.Equal(2, s_Items.ChapterID);
            Assert.Equal(3, s_Items.StageID);
            Assert.Equal("S1", s_Items.UniqueID);
            Assert.True(s_Items.isHealthBox && s_Items.isLightingBoom && s_Items.isTimeFreeze);
            Assert.Equal(5, s_Items.HealthBoxGeneratorTime);
            Assert.Equal(1f, s_Items.HealthBoxRate);
            Assert.Equal(20f, s_Items.HeightToGround);
        }
    }
}
