using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The mode screen (scene 1), its quit box and the chapter screen (scene 2) with its unlock
    // panel, played through the host's commands, in both languages.
    [Collection("Engine")]
    public class MenuTests : IDisposable
    {
        private readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "menu-tests-" + Guid.NewGuid().ToString("N") + ".txt");
        private GameHost m_Host;

        public void Dispose()
        {
            GameHost.Reset();
            File.Delete(m_Prefs);
        }

        private string Run(string command)
        {
            return m_Host.Run(command);
        }

        // From the logo to the mode screen, as the player gets there: wait for the logo, click.
        private void ModeScreen(string language = "English")
        {
            m_Host = new GameHost("--prefs", m_Prefs, "--language", language);
            m_Host.Start();
            Run("wait 4.5");
            Run("click");
            WaitForScene(Scenes.SelectMode);
        }

        private void ChapterScreen()
        {
            m_Host = new GameHost("--prefs", m_Prefs);
            m_Host.Start(Scenes.SelectChapter);
            Run("wait 0.1");
        }

        private void WaitForScene(int scene)
        {
            for (int i = 0; i < 20 && Application.loadedLevel != scene; i++)
            {
                Run("wait 0.25");
            }
            Assert.Equal(scene, Application.loadedLevel);
        }

        // Gaze rests on the object long enough for the EventTrigger's delayed enter, then clicks.
        private void Press(string name, int clicks = 1)
        {
            Run("look " + name);
            Run("wait 0.3");
            for (int i = 0; i < clicks; i++)
            {
                Run("click");
            }
        }

        private bool Shown(string name)
        {
            return !Run("look " + name).Contains("nothing active");
        }

        private string StatusLine(string start)
        {
            foreach (string line in Run("status").Split('\n'))
            {
                if (line.StartsWith(start))
                {
                    return line.Trim();
                }
            }
            return null;
        }

        [Theory]
        [InlineData("English", "EN", "CN")]
        [InlineData("SimpleChinese", "CN", "EN")]
        public void EveryMenuScreenShowsTheLanguageOfLanguageXml(string language, string shown, string hidden)
        {
            ModeScreen(language);
            Assert.True(Shown("Title" + shown) && Shown("Start" + shown) && Shown("Leave" + shown));
            Assert.False(Shown("Title" + hidden) || Shown("Start" + hidden) || Shown("Leave" + hidden));
            Assert.True(Shown(shown == "EN" ? "EnMoveCrossHair" : "ZhMoveCrossHair"));

            Press("LeaveGameItem");
            Run("wait 0.2");
            Assert.True(Shown("Confirm" + shown) && Shown("Cancel" + shown) && Shown("Descripe" + shown));
            Assert.False(Shown("Confirm" + hidden));
            Press("Cancel" + shown);
            Run("wait 0.2");

            Press("StartGameItem");
            WaitForScene(Scenes.SelectChapter);
            Assert.True(Shown("Title" + shown));
            Assert.False(Shown("Title" + hidden));
        }

        [Fact]
        public void ModeScreenGazeGrowsItemsSwapsHintsSetsSoundAndStartLoadsChapterScreen()
        {
            ModeScreen();
            Run("look StartGameItem");
            Run("wait 0.3");
            Transform start = GameObject.Find("StartGameItem").transform;
            Assert.Equal(1.3f, start.localScale.x, 3);
            Assert.True(Shown("EnPressEarphone"));
            Assert.False(Shown("EnMoveCrossHair") || Shown("StartEffect"));

            // The start item reports its exit 0.1 s late: the gaze leaves it for the empty title first.
            Run("look Title");
            Run("wait 0.2");
            Press("AudioMode");
            Assert.Equal(1f, start.localScale.x, 3);
            Assert.True(Shown("EnMoveCrossHair") && Shown("StartEffect"));
            Assert.Contains("EarphonePlay", StatusLine("sound"));
            Press("AddVolume", 10);
            Press("ReduceVolume");
            Assert.StartsWith("sound volume 9/10", StatusLine("sound"));
            Assert.Equal(0.9f, AudioListener.volume, 3);

            Press("StartGameItem");
            Run("wait 0.5");
            Assert.InRange(start.eulerAngles.x, 20f, 60f);
            Assert.Contains("-- scene 2 SelectChapter --", Run("wait 3"));
        }

        [Fact]
        public void VolumeStaysWithinZeroToTen()
        {
            ModeScreen();
            Press("ReduceVolume", 12);
            Assert.StartsWith("sound volume 0/10", StatusLine("sound"));
            Press("AddVolume", 12);
            Assert.StartsWith("sound volume 10/10", StatusLine("sound"));
            Assert.Equal(1f, AudioListener.volume, 3);
        }

        [Fact]
        public void QuitBoxConfirmQuits()
        {
            ModeScreen();
            Press("LeaveGameItem");
            Run("wait 0.2");
            Press("ConfirmEN");
            Assert.True(m_Host.Quit);
        }

        [Fact]
        public void QuitBoxCancelClosesItAndTheGameGoesOn()
        {
            ModeScreen();
            Press("LeaveGameItem");
            Run("wait 0.2");
            Press("CancelEN");
            Run("wait 0.2");
            Assert.False(m_Host.Quit);
            Assert.False(Shown("CancelEN"));

            Press("LeaveGameItem");
            Run("wait 0.2");
            Assert.True(Shown("CancelEN"));
        }

        [Fact]
        public void ChapterScreenOpenStageSavesItAndLoadsItsChapter()
        {
            ChapterScreen();
            Assert.Equal("stages open: 11 | locked: 12 13 21 22 23 31 32 33", StatusLine("stages"));
            Run("unlock 2 1");
            m_Host.Start(Scenes.SelectChapter);
            Run("wait 0.1");
            Assert.Equal("stages open: 11 21 | locked: 12 13 22 23 31 32 33", StatusLine("stages"));

            Press("Stage21");
            WaitForScene(4);
            Assert.Contains("NowChapterID=2 NowStageID=1", StatusLine("saved"));
        }

        [Fact]
        public void LockedStageIgnoresTheClick()
        {
            ChapterScreen();
            Press("Stage12");
            Run("wait 3");
            Assert.Equal(Scenes.SelectChapter, Application.loadedLevel);
            Assert.DoesNotContain("NowStageID", StatusLine("saved"));
        }

        [Fact]
        public void UnlockPanelUnlocksAndLocksStagesAndBeginsTheGame()
        {
            ChapterScreen();
            Run("unlock all");
            Assert.Equal("saved 11 12 13 21 22 23 31 32 33", StatusLine("saved"));
            Run("lock all");
            Assert.Equal("saved -", StatusLine("saved"));
            Run("unlock 3 2");
            Assert.Equal("saved 32", StatusLine("saved"));
            Run("lock 3 2");
            Assert.Equal("saved -", StatusLine("saved"));
            Assert.Contains("-- scene 3 Chapter1 --", Run("begin") + Run("wait 0.1"));
        }
    }
}
