using System;
using System.IO;
using System.Xml;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 24: the item settings writer (the editor's context menu on ItemGenerator) as the
    // `writeitems` command, in a working directory of its own (the editor's project folder).
    [Collection("Engine")]
    public class ItemWriterTests : IDisposable
    {
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "item-writer-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string m_OldDir = Directory.GetCurrentDirectory();
        private readonly string m_OldDataPath = EngineHost.DataPath;
        private GameHost m_Host;

        public ItemWriterTests()
        {
            Directory.CreateDirectory(m_Dir);
            Directory.SetCurrentDirectory(m_Dir);
        }

        public void Dispose()
        {
            GameHost.Reset();
            Directory.SetCurrentDirectory(m_OldDir);
            EngineHost.DataPath = m_OldDataPath;
            Directory.Delete(m_Dir, true);
        }

        private void Stage(int chapter, int stage, params string[] options)
        {
            m_Host = new GameHost(options);
            StageFixture.StartStage(m_Host, chapter, stage);
        }

        private static string Setting(XmlDocument doc, string id, string field)
        {
            return doc.SelectSingleNode("Data/" + id + "/" + field).InnerText;
        }

        // Job 24.
        [Fact]
        public void WriterCreatesThenUpdatesTheStageFileWhichTheReaderReadsBack()
        {
            Stage(1, 2, "--editor", "--prefs", "prefs.txt");
            string file = Path.Combine(m_Dir, "Assets", "StreamingAssets", "12.xml");
            // The project has no settings for this stage yet.
            File.Delete(file);

            Assert.Contains("xml create ok!~", m_Host.Run("writeitems HealthBoxGeneratorTime=7"));
            Assert.Contains("xml is Update!~", m_Host.Run("writeitems UniqueID=2 HealthBoxGeneratorTime=9"));
            Assert.Contains("xml is Update!~", m_Host.Run("writeitems UniqueID=1 HealthBoxGeneratorTime=3 isGrapeShot=false"));

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            Assert.Equal("3", Setting(doc, "S1", "HealthBoxGeneratorTime"));
            Assert.Equal("9", Setting(doc, "S2", "HealthBoxGeneratorTime"));
            // As if the last field were added after the file was written.
            XmlNode s1 = doc.SelectSingleNode("Data/S1");
            s1.RemoveChild(s1.LastChild);
            doc.Save(file);

            // The stage again: its ItemGenerator reads the file back.
            m_Host.Start(3);
            ItemGenerator items = StageScene.Parts.Items;
            Assert.Equal(3, items.HealthBoxGeneratorTime);
            Assert.False(items.isGrapeShot);
            Assert.Equal(2, items.StageID);
            Assert.DoesNotContain("Exception", m_Host.Log);
        }
    }
}
