using System;
using System.IO;
using Play;

namespace Game.Tests
{
    // What every test class that runs the game shares: a host (made by the test) over a prefs file
    // of its own, its commands, and the engine's and the game's statics cleared after each test.
    public abstract class GameFixture : IDisposable
    {
        protected readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
        protected GameHost m_Host;

        public void Dispose()
        {
            GameHost.Reset();
            File.Delete(m_Prefs);
        }

        protected string Run(string command)
        {
            return m_Host.Run(command);
        }
    }
}
