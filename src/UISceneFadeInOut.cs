using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen fader on a CanvasGroup, or else an Image, on its own object. It fades in each time it is
/// enabled; EndScene fades out and then loads the scene. Callers call EndScene every frame after
/// their choice, so only the first call counts.
/// </summary>
public class UISceneFadeInOut : MonoBehaviour
{
    public float FadeSpeed = 1f;
    public bool isAsync = true;

    private CanvasGroup m_CanvasGroup;
    private Image m_Image;
    private float m_Alpha;
    private bool m_IsEnding;
    private bool m_IsLoaded;
    private int m_SceneIndex;

    void Awake()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        if (m_CanvasGroup == null)
        {
            m_Image = GetComponent<Image>();
        }
    }

    void OnEnable()
    {
        m_Alpha = 1f;
        SetAlpha();
    }

    void Update()
    {
        if (m_IsEnding)
        {
            m_Alpha += Time.deltaTime * FadeSpeed;
            if (m_Alpha >= 1f)
            {
                m_Alpha = 1f;
                LoadScene();
            }
        }
        else if (m_Alpha > 0f)
        {
            m_Alpha -= Time.deltaTime * FadeSpeed;
            if (m_Alpha < 0f)
            {
                m_Alpha = 0f;
            }
        }
        SetAlpha();
    }

    public void EndScene(int sceneIndex)
    {
        if (m_IsEnding)
        {
            return;
        }
        m_IsEnding = true;
        m_SceneIndex = sceneIndex;
    }

    private void LoadScene()
    {
        if (m_IsLoaded)
        {
            return;
        }
        m_IsLoaded = true;
        if (isAsync)
        {
            Application.LoadLevelAsync(m_SceneIndex);
        }
        else
        {
            Application.LoadLevel(m_SceneIndex);
        }
    }

    private void SetAlpha()
    {
        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.alpha = m_Alpha;
        }
        else if (m_Image != null)
        {
            Color color = m_Image.color;
            m_Image.color = new Color(color.r, color.g, color.b, m_Alpha);
        }
    }
}
