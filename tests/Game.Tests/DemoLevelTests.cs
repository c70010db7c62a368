using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The Cardboard demo level (scene 7) through the host's commands: the player walks; enemies
    // listen, chase and attack; either ending fades and goes back to the logo.
    [Collection("Engine")]
    public class DemoLevelTests : GameFixture
    {
        public DemoLevelTests()
        {
            m_Host = new GameHost("--demo", "--prefs", m_Prefs);
            Assert.Contains("-- scene 7 CardboardDemo --", m_Host.Start());
        }

        private static GameObject Ending(string name)
        {
            return GameObject.Find(DemoScene.PlayerName + "/Main Camera/" + name);
        }

        // Job 23: reaching GameSuccess wins; the ending fades and scene 0 is loaded again.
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

        // Job 23, the other ending: enemies listen, chase and attack; caught, the player loses.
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

        // Job 23: a click with the gaze on an enemy hurts it, a second kills it; a click on the
        // dead one (the gaze passes through it) changes nothing.
        [Fact]
        public void TwoGazeClicksKillTheEnemyTheGazeRestsOn()
        {
            m_Host.Run("walk 0 10");
            Enermy enemy = UnityEngine.Object.FindObjectsOfType<Enermy>()[0];
            m_Host.Run("look Enermy");
            m_Host.Run("wait 0.5");
            m_Host.Run("click");
            Assert.Equal(4, enemy.state);
            m_Host.Run("wait 1.3");
            Assert.Equal(2, enemy.state);

            m_Host.Run("click");
            m_Host.Run("wait 1.3");
            Assert.Equal(5, enemy.state);
            m_Host.Run("click");
            Assert.Equal(0, enemy.blood);
            Assert.Null(m_Host.Gaze.Hit);
        }
    }
}
