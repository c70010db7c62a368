// Stand-in for Unity's UI: canvases, images, texts, sliders, input fields and the event system hold
// their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour, IRectTransformUser
    {
        public RenderMode renderMode;
        public bool overrideSorting;
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour, IRectTransformUser
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Material material;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float m_FillAmount = 1f;

        // Kept in 0..1, as Unity keeps it.
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour, IRectTransformUser
    {
        /// <summary>
        /// A plain field here, not clamped to the slider's minimum and maximum as Unity's value is.
        /// </summary>
        public float value;
    }

    public class InputField : MonoBehaviour, IRectTransformUser
    {
        public string text = "";
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static readonly List<EventSystem> s_Enabled = new List<EventSystem>();

        // The last enabled event system.
        public static EventSystem current
        {
            // This stub has no setter, whereas Unity lets current be set to choose which event
            // system is used.
            get { return s_Enabled.Count > 0 ? s_Enabled[s_Enabled.Count - 1] : null; }
        }

        internal override void OnEngineEnable()
        {
            s_Enabled.Add(this);
        }

        internal override void OnEngineDisable()
        {
            s_Enabled.Remove(this);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal static class SceneManagementNamespace
    {
    }
}
