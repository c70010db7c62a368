using System;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    // The parts the two menu scenes (mode select, chapter select) are made of: the Cardboard camera
    // rig, the gaze event system, world-space canvases, images and gaze targets.
    public static class ModeUi
    {
        // KOFUGUIAdapt's scale for a canvas one unit in front of the camera.
        public const float CanvasScale = 0.00251624f;

        // CardboardMain (HeadsetInput) / Head / Main Camera (tag MainCamera). Returns the camera.
        public static Camera CameraRig()
        {
            GameObject rig = new GameObject("CardboardMain");
            rig.AddComponent<HeadsetInput>();
            GameObject head = StageObjects.Child("Head", rig.transform, Vector3.zero);
            GameObject cameraObject = StageObjects.Child("Main Camera", head.transform, Vector3.zero);
            cameraObject.tag = "MainCamera";
            Camera camera = cameraObject.AddComponent<Camera>();
            cameraObject.AddComponent<AudioListener>();
            return camera;
        }

        // The EventSystem with the Cardboard gaze input module.
        public static void EventSystem()
        {
            GameObject go = new GameObject("EventSystem");
            go.AddComponent<EventSystem>();
            go.AddComponent<GazeInputModule>();
        }

        // The screen fader in front of the camera, switched off in the scene (the menu manager
        // switches it on in Awake).
        public static UISceneFadeInOut Fader(Camera camera)
        {
            GameObject go = StageObjects.Child("SceneFade", camera.transform, Vector3.zero);
            go.AddComponent<RectTransform>();
            go.transform.localPosition = new Vector3(0f, 0f, 0.3f);
            go.transform.localScale = Vector3.one * 0.001f;
            Canvas canvas = go.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.WorldSpace;
            canvas.overrideSorting = true;
            canvas.sortingOrder = 100;
            go.AddComponent<CanvasGroup>();
            Image(go.transform, "Black", 0f, 0f, 4000f, 4000f, null).color = new Color(0f, 0f, 0f, 1f);
            UISceneFadeInOut fader = go.AddComponent<UISceneFadeInOut>();
            go.SetActive(false);
            return fader;
        }

        // A world-space canvas that KOFUGUIAdapt puts one unit in front of the camera.
        public static GameObject Canvas(string name, Camera camera)
        {
            GameObject go = new GameObject(name);
            RectTransform rect = go.AddComponent<RectTransform>();
            rect.position = new Vector3(0f, 0f, 1f);
            rect.localScale = Vector3.one * CanvasScale;
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            go.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            go.AddComponent<GraphicRaycaster>();
            KOFUGUIAdapt adapt = go.AddComponent<KOFUGUIAdapt>();
            adapt.RenderCamera = camera;
            adapt.PlaneDistance = KOFUGUIAdapt.UIDistacne.One;
            return go;
        }

        // A UI object at an anchored position, with a size.
        public static GameObject Rect(Transform parent, string name, float x, float y, float width, float height)
        {
            GameObject go = StageObjects.Child(name, parent, Vector3.zero);
            RectTransform rect = go.AddComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(x, y);
            rect.sizeDelta = new Vector2(width, height);
            return go;
        }

        public static Image Image(Transform parent, string name, float x, float y, float width, float height, Sprite sprite)
        {
            Image image = Rect(parent, name, x, y, width, height).AddComponent<Image>();
            image.sprite = sprite;
            return image;
        }

        public static Text Text(Transform parent, string name, float x, float y, float width, float height, string text)
        {
            Text label = Rect(parent, name, x, y, width, height).AddComponent<Text>();
            label.text = text;
            return label;
        }

        // What the object's EventTrigger calls on pointer enter and exit; the collider is the
        // object's rectangle, so the gaze ray can hit it.
        public static GazeTarget Gaze(GameObject go, Action enter, Action exit)
        {
            RectTransform rect = go.GetComponent<RectTransform>();
            StageObjects.Box(go, Vector3.zero, new Vector3(rect.sizeDelta.x, rect.sizeDelta.y, 10f), false);
            GazeTarget target = go.AddComponent<GazeTarget>();
            target.OnEnter = enter;
            target.OnExit = exit;
            return target;
        }

        // For `status`: the gaze targets grown by the gaze or turned by a click (the image that
        // shows it: the item itself, or its "BG"), or null when none is.
        public static string Items()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GazeTarget target in UnityEngine.Object.FindObjectsOfType<GazeTarget>())
            {
                Transform shown = target.transform.Find("BG");
                if (shown == null)
                {
                    shown = target.transform;
                }
                float scale = shown.localScale.x;
                float turn = shown.localEulerAngles.x;
                if (Mathf.Abs(scale - 1f) > 0.001f || turn > 0.5f)
                {
                    sb.Append(" " + target.name + " x" + GameHost.F(scale) + (turn > 0.5f ? " turned " + GameHost.F(turn) : ""));
                }
            }
            return sb.Length == 0 ? null : "items:" + sb;
        }

        // The gunshot every menu click plays (art and sound are blank placeholders).
        public static AudioClip GunClip()
        {
            return new AudioClip("GunShot", 0.3f);
        }

        // The grey UI material of locked buttons.
        public static Material Gray()
        {
            Material gray = new Material(Shader.Find("UI/Gray"));
            gray.name = "Gray";
            return gray;
        }
    }
}
