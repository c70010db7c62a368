using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The Cardboard demo level (scene 6) through the host's commands: the player walks; enemies
    // listen, chase and attack; either ending fades and goes back to the logo.
    [Collection("Engine")]
    public class DemoLevelTests : IDisposable
    {
        private readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "demo-level-tests-" + Guid.NewGuid().ToString("N") + ".txt");
        private readonly GameHost m_Host;

        public DemoLevelTests()
        {
            m_Host = new GameHost("--demo", "--prefs", m_Prefs);
            Assert.Contains("-- scene 6 CardboardDemo --", m_Host.Start());
        }

        public void Dispose()
        {
            GameHost.Reset();
            File.Delete(m_Prefs);
        }

        private static GameObject Ending(string name)
        {
            return GameObject.Find(DemoScene.PlayerName + "/Main Camera/" + name);
        }

        [Fact]
        public void ReachingGameSuccessWinsAndGoesBackToTheLogo()
        {
            string walked = m_Host.Run("walk 0 40");
            Assert.Contains("the player can't move", walked);
            Assert.NotNull(Ending("Win"));
            Assert.Null(Ending("GameOver"));
            Vector3 stopped = GameObject.Find(DemoScene.PlayerName).transform.position;
            Assert.True(Vector3.Distance(stopped, GameObject.Find("GameSuccess").transform.position) < 4f);

            SpriteRenderer win = Ending("Win").GetComponent<SpriteRenderer>();
            m_Host.Run("wait 1");
            Assert.InRange(win.color.a, 0.3f, 0.7f);
            string back = m_Host.Run("wait 4.5");
            Assert.Contains("-- scene 0 Logo --", back);
            Assert.Equal(0, Application.loadedLevel);
        }

        [Fact]
        public void AnEnemyThatReachesThePlayerEndsTheGame()
        {
            Assert.Contains("player at (0, 10)", m_Host.Run("walk 0 10"));
            Enermy[] enemies = UnityEngine.Object.FindObjectsOfType<Enermy>();
            Assert.Equal(3, enemies.Length);
            // Only the enemy within sensitiveDis hears the player.
            m_Host.Run("wait 1");
            Assert.Equal(1, enemies[0].state);
            Assert.Equal(0, enemies[1].state);
            Assert.Equal(0, enemies[2].state);

            Assert.Contains("catch", m_Host.Run("wait 2.5"));
            Assert.Equal(2, enemies[0].state);
            Assert.Contains("Attack", m_Host.Run("wait 4.5"));
            Assert.Equal(3, enemies[0].state);
            Assert.Null(Ending("GameOver"));

            m_Host.Run("wait 2.5");
            Assert.NotNull(Ending("GameOver"));
            Assert.Null(Ending("Win"));
            Assert.Contains("the player can't move", m_Host.Run("walk 0 30"));

            Assert.Contains("-- scene 0 Logo --", m_Host.Run("wait 5.5"));
        }
    }
}
