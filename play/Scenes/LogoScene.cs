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
            if (!GameHost.StatusParts.Contains(Status))
            {
                GameHost.StatusParts.Add(Status);
            }

            new GameObject("LanguageManager").AddComponent<LanguageManager>();
            new GameObject("TakingGameInitial").AddComponent<TakingGameInitial>();

            GameObject rig = new GameObject("Camera Rig");
            rig.AddComponent<HeadsetInput>();
            GameObject head = Child(rig, "Main Camera", Vector3.zero);
            head.tag = "MainCamera";
            head.AddComponent<Camera>();

            GameObject canvasObject = new GameObject("Canvas");
            canvasObject.transform.position = new Vector3(0, 0, 10);
            Canvas canvas = canvasObject.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;

            CanvasGroup companyLogo = null;
            if (!UseGuide)
            {
                GameObject logo = Child(canvasObject, "CompanyLogo", Vector3.zero);
                logo.AddComponent<Image>().sprite = new Sprite("company_logo");
                companyLogo = logo.AddComponent<CanvasGroup>();
            }

            GameObject guide = Child(canvasObject, "Guide", new Vector3(0, -100, 0));
            Image finger = Image(guide, "Finger", new Vector3(0, -40, 0), "finger");
            Image arrow = Image(guide, "Arrow", new Vector3(0, 40, 0), "arrow");

            // The hint in the player's language: an image and a title.
            SpriteSwitchByLanguage tip = Image(guide, "Tip", new Vector3(0, 120, 0), null).gameObject.AddComponent<SpriteSwitchByLanguage>();
            tip.EnglisSprite = new Sprite("tip_en");
            tip.ChineseSprite = new Sprite("tip_cn");
            GameObject title = Child(guide, "Title", new Vector3(0, 200, 0));
            TitleSwitchByLanguage titles = title.AddComponent<TitleSwitchByLanguage>();
            titles.EnlgishTitle = Text(title, "English", "Pull the trigger to start");
            titles.ChineseTitle = Text(title, "Chinese", "扣动扳机开始");

            GameObject fade = Child(canvasObject, "Fade", Vector3.zero);
            fade.AddComponent<Image>().color = new Color(0, 0, 0, 1);
            fade.AddComponent<CanvasGroup>();
            UISceneFadeInOut fader = fade.AddComponent<UISceneFadeInOut>();

            if (UseGuide)
            {
                // NoCan: the hint that the screen is not to be touched, shown at the first touch.
                GameObject noCan = Image(guide, "NoCan", new Vector3(0, 0, 0), "no_touch").gameObject;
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
            return (logo != null ? "logo " + F(logo.GetComponent<CanvasGroup>().alpha) + " | " : "")
                + "hint y " + F(hint.localPosition.y)
                + " | fade " + F(GameObject.Find("Canvas/Fade").GetComponent<CanvasGroup>().alpha);
        }

        private static string F(float value)
        {
            return value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
        }

        private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = localPosition;
            return go;
        }

        private static Image Image(GameObject parent, string name, Vector3 localPosition, string sprite)
        {
            Image image = Child(parent, name, localPosition).AddComponent<Image>();
            if (sprite != null)
            {
                image.sprite = new Sprite(sprite);
            }
            return image;
        }

        private static GameObject Text(GameObject parent, string name, string text)
        {
            GameObject go = Child(parent, name, Vector3.zero);
            go.AddComponent<Text>().text = text;
            return go;
        }
    }
}
