using System;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The mode screen (scene 1), its quit box and the chapter screen (scene 2) with its unlock
    // panel, played through the host's commands, and every screen's language from the logo on.
    [Collection("Engine")]
    public class MenuTests : GameFixture
    {
        // The logo (scene 0) with Language.xml naming that language.
        private void Logo(string language)
        {
            m_Host = new GameHost("--prefs", m_Prefs, "--language", language);
            m_Host.Start();
        }

        // From the logo to the mode screen, as the player gets there: wait for the logo, click.
        private void ModeScreen(string language = "English")
        {
            Logo(language);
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

        // Job 2: Language.xml picks the language; the logo's hint and title, the mode screen, its quit
        // box and the chapter screen show its images.
        [Theory]
        [InlineData("English", "EN", "CN", "tip_en")]
        [InlineData("SimpleChinese", "CN", "EN", "tip_cn")]
        public void EveryScreenFromTheLogoOnShowsTheLanguageOfLanguageXml(string language, string shown, string hidden, string tip)
        {
            Logo(language);
            Run("wait 0.1");
            Assert.Equal(language == "English", LanguageManager.instance.English);
            Assert.Equal(language == "SimpleChinese", LanguageManager.instance.SimpleChinese);
            Assert.Equal(tip, GameObject.Find("Canvas/Guide/Tip").GetComponent<Image>().sprite.name);
            Assert.Equal(language == "English", GameObject.Find("Canvas/Guide/Title/English") != null);
            Assert.Equal(language == "SimpleChinese", GameObject.Find("Canvas/Guide/Title/Chinese") != null);

            Run("wait 4.4");
            Run("click");
            WaitForScene(Scenes.SelectMode);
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

        // Job 4: gaze grows an item and swaps the hints; the sound buttons set AudioDataSingleton;
        // Start turns and loads the chapter screen.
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
            Press("AudioMode");
            Assert.Contains("Mute", StatusLine("sound"));
            Assert.True(AudioListener.pause);
            Press("AudioMode");
            Assert.Contains("SpeakerPlay", StatusLine("sound"));
            Press("AddVolume", 10);
            Press("ReduceVolume");
            Assert.StartsWith("sound volume 9/10", StatusLine("sound"));
            Assert.Equal(0.9f, AudioListener.volume, 3);

            Press("StartGameItem");
            Run("wait 0.5");
            Assert.InRange(start.eulerAngles.x, 20f, 60f);
            Assert.Contains("-- scene 2 SelectChapter --", Run("wait 3"));
        }

        // Rule: the volume stays within 0..10.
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

        // Job 5: Cancel closes the quit box and the game goes on; Confirm quits.
        [Fact]
        public void QuitBoxCancelClosesItAndConfirmQuits()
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
            Press("ConfirmEN");
            Assert.True(m_Host.Quit);
        }

        // Job 6: the stages open from the saved progress; an open one saves its ids and loads its
        // chapter.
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

        // Rule: a locked stage ignores the click.
        [Fact]
        public void LockedStageIgnoresTheClick()
        {
            ChapterScreen();
            Press("Stage12");
            Run("wait 3");
            Assert.Equal(Scenes.SelectChapter, Application.loadedLevel);
            Assert.DoesNotContain("NowStageID", StatusLine("saved"));
        }

        // Job 7: the unlock panel unlocks and locks all or one stage and begins the game.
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
