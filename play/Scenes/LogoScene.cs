using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // Build index 0, the logo: the language and analytics managers (both kept across scenes by
    // their own code), the headset's camera rig, and the guide screen over a fader. By default
    // the guide is UIGuidSec (company logo, then the bobbing finger); with UseGuide it is UIGuid
    // (the hint bobbed by iTween, NoCan shown at the first touch). A click after the logo goes on
    // to the mode screen.
    public static class LogoScene
    {
        // The start option --guide: scene 0 shows the UIGuid guide screen.
        public static bool UseGuide;

        public static void Build()
        {
            GameHost.AddStatus(Status);

            new GameObject("LanguageManager").AddComponent<LanguageManager>();
            new GameObject("TakingGameInitial").AddComponent<TakingGameInitial>();

            GameObject rig = new GameObject("Camera Rig");
            rig.AddComponent<HeadsetInput>();
            GameObject head = StageObjects.Child("Main Camera", rig.transform, Vector3.zero);
            head.tag = "MainCamera";
            head.AddComponent<Camera>();

            GameObject canvasObject = new GameObject("Canvas");
            canvasObject.transform.position = new Vector3(0, 0, 10);
            Canvas canvas = canvasObject.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;

            CanvasGroup companyLogo = null;
            if (!UseGuide)
            {
                GameObject logo = StageObjects.Image("CompanyLogo", canvasObject.transform, Vector3.zero, new Sprite("company_logo")).gameObject;
                companyLogo = logo.AddComponent<CanvasGroup>();
            }

            GameObject guide = StageObjects.Child("Guide", canvasObject.transform, new Vector3(0, -100, 0));
            Image finger = StageObjects.Image("Finger", guide.transform, new Vector3(0, -40, 0), new Sprite("finger"));
            Image arrow = StageObjects.Image("Arrow", guide.transform, new Vector3(0, 40, 0), new Sprite("arrow"));

            // The hint in the player's language: an image and a title.
            SpriteSwitchByLanguage tip = StageObjects.Image("Tip", guide.transform, new Vector3(0, 120, 0), null).gameObject.AddComponent<SpriteSwitchByLanguage>();
            tip.EnglisSprite = new Sprite("tip_en");
            tip.ChineseSprite = new Sprite("tip_cn");
            GameObject title = StageObjects.Child("Title", guide.transform, new Vector3(0, 200, 0));
            TitleSwitchByLanguage titles = title.AddComponent<TitleSwitchByLanguage>();
            titles.EnlgishTitle = StageObjects.Text("English", title.transform, Vector3.zero, "Pull the trigger to start").gameObject;
            titles.ChineseTitle = StageObjects.Text("Chinese", title.transform, Vector3.zero, "扣动扳机开始").gameObject;

            GameObject fade = StageObjects.Image("Fade", canvasObject.transform, Vector3.zero, null).gameObject;
            fade.GetComponent<Image>().color = new Color(0, 0, 0, 1);
            fade.AddComponent<CanvasGroup>();
            UISceneFadeInOut fader = fade.AddComponent<UISceneFadeInOut>();

            if (UseGuide)
            {
                // NoCan: the hint that the screen is not to be touched, shown at the first touch.
                GameObject noCan = StageObjects.Image("NoCan", guide.transform, new Vector3(0, 0, 0), new Sprite("no_touch")).gameObject;
                noCan.SetActive(false);
                UIGuid guid = guide.AddComponent<UIGuid>();
                guid.NoCan = noCan;
                guid.sfi = fader;
            }
            else
            {
                UIGuidSec guidSec = guide.AddComponent<UIGuidSec>();
                guidSec.sfi = fader;
                guidSec.CompanyLogo = companyLogo;
                guidSec.Finger = finger;
                guidSec.Arrow = arrow;
            }
        }

        // `status` on the logo: the company logo's alpha, the height of the hint (it bobs) and the
        // fader's alpha.
        private static string Status()
        {
            GameObject guide = GameObject.Find("Canvas/Guide");
            if (Application.loadedLevel != Scenes.Logo || guide == null)
            {
                return null;
            }
            GameObject logo = GameObject.Find("Canvas/CompanyLogo");
            Transform hint = logo != null ? guide.transform.Find("Finger") : guide.transform;
            return (logo != null ? "logo " + GameHost.F(logo.GetComponent<CanvasGroup>().alpha) + " | " : "")
                + "hint y " + GameHost.F(hint.localPosition.y)
                + " | fade " + GameHost.F(GameObject.Find("Canvas/Fade").GetComponent<CanvasGroup>().alpha);
        }
    }
}
