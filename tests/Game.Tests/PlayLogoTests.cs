using System;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Scene 0 through the host's commands: the logo and its guide screens, and the analytics
    // session. (The hint's language is in MenuTests, with every other screen's.)
    [Collection("Engine")]
    public class PlayLogoTests : GameFixture
    {
        private GameHost Logo(params string[] options)
        {
            string[] args = new string[options.Length + 2];
            options.CopyTo(args, 0);
            args[options.Length] = "--prefs";
            args[options.Length + 1] = m_Prefs;
            GameHost host = m_Host = new GameHost(args);
            Assert.Contains("-- scene 0 Logo --", host.Start());
            return host;
        }

        // Job 1: the logo shows and fades, the hint bobs; a click then fades out to the mode screen.
        [Fact]
        public void TheLogoFadesAndAClickLoadsTheModeScreen()
        {
            GameHost host = Logo();
            CanvasGroup logo = GameObject.Find("Canvas/CompanyLogo").GetComponent<CanvasGroup>();
            GameObject finger = GameObject.Find("Canvas/Guide/Finger");

            host.Run("wait 2");
            Assert.Equal(1f, logo.alpha);
            host.Run("wait 2");
            Assert.True(logo.alpha <= 0f);
            UIMovePing bob = finger.GetComponent<UIMovePing>();
            Assert.NotNull(bob);
            Vector3 before = finger.GetComponent<RectTransform>().anchoredPosition3D;
            host.Run("wait 0.5");
            Assert.NotEqual(before, finger.GetComponent<RectTransform>().anchoredPosition3D);

            host.Run("click");
            Assert.Equal(0, Application.loadedLevel);
            string output = host.Run("wait 1.5");
            Assert.Contains("-- scene 1 SelectMode --", output);
            Assert.Equal(1, Application.loadedLevel);
            Assert.Contains("scene 1 SelectMode", host.Run("status"));
        }

        // Rule: clicks are ignored until the logo has faded.
        [Fact]
        public void AClickBeforeTheLogoHasFadedIsIgnored()
        {
            GameHost host = Logo();
            host.Run("wait 1");
            host.Run("click");
            string output = host.Run("wait 4");
            Assert.DoesNotContain("-- scene 1", output);
            Assert.Equal(0, Application.loadedLevel);

            host.Run("click");
            Assert.Contains("-- scene 1 SelectMode --", host.Run("wait 1.5"));
        }

        // Job 1 (UIGuid): the guide screen bobs, shows NoCan at a touch and goes on at a click.
        [Fact]
        public void TheUIGuidScreenShowsNoCanAtATouchAndAClickGoesOn()
        {
            GameHost host = Logo("--guide");
            Assert.NotNull(GameObject.Find("Canvas/Guide").GetComponent<UIGuid>());
            Assert.Null(GameObject.Find("Canvas/CompanyLogo"));
            host.Run("wait 0.5");
            Vector3 bobbing = GameObject.Find("Canvas/Guide").transform.position;
            host.Run("wait 0.5");
            Assert.NotEqual(bobbing, GameObject.Find("Canvas/Guide").transform.position);
            Assert.Null(GameObject.Find("Canvas/Guide/NoCan"));

            host.Run("touch 1");
            host.Run("wait 0.1");
            Assert.NotNull(GameObject.Find("Canvas/Guide/NoCan"));

            host.Run("click");
            Assert.Contains("-- scene 1 SelectMode --", host.Run("wait 1.5"));
        }

        // Rule: a macOS player reads Language.xml, ChanelID.xml and a stage's item settings from the
        // streaming assets, as every player but the iPhone's does.
        [Fact]
        public void AMacPlayerReadsItsDataFromTheStreamingAssets()
        {
            GameHost host = m_Host = new GameHost("--prefs", m_Prefs, "--language", "SimpleChinese");
            EngineHost.Platform = RuntimePlatform.OSXPlayer;
            Assert.Contains("channel Default", host.Start() + host.Run("wait 0.1"));
            Assert.True(LanguageManager.instance.SimpleChinese);

            StageFixture.StartStage(host, 1, 2);
            Assert.Equal(5, StageScene.Parts.Items.HealthBoxGeneratorTime);
        }

        // Job 3: the session starts with the channel, ends at a pause and starts again at resume.
        [Fact]
        public void AnalyticsStartWithTheChannelAndFollowPauseAndResume()
        {
            GameHost host = Logo();
            string start = host.Run("wait 0.1");
            Assert.Contains("TalkingData: OnStart app YOUR_TALKINGDATA_APP_ID, channel Default", start);
            Assert.Contains("TalkingData: SetAccountType ANONYMOUS", start);

            Assert.Contains("TalkingData: OnEnd", host.Run("pause"));
            string resumed = host.Run("resume");
            Assert.Contains("TalkingData: OnStart app YOUR_TALKINGDATA_APP_ID, channel Default", resumed);
            Assert.Contains("TalkingData: SetAccount local-device-0001", resumed);

            // The analytics object outlives the logo.
            host.Run("wait 4");
            host.Run("click");
            host.Run("wait 1.5");
            Assert.Equal(1, Application.loadedLevel);
            Assert.Contains("TalkingData: OnEnd", host.Run("pause"));
        }
    }
}
