/*
 * Places a Canvas straight in front of RenderCamera, 1 to 5 units away, sized to the camera's
 * pixel viewport and turned to match the camera. It then scales the canvas so one canvas unit
 * covers about one screen pixel at that distance. Scales come from a static table keyed by
 * distance; a distance missing from the table is computed from the field of view and then cached.
 * The scale is applied 0.1 seconds after Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Canvas))]
public class KOFUGUIAdapt : MonoBehaviour {

    /// <summary>
    /// Static, so the first scale stored for a distance is used by every canvas at that distance,
    /// whatever its camera or DeviceAdjustScale.
    /// </summary>
    private static Dictionary<UIDistacne, float> mScales = new Dictionary<UIDistacne, float>();

    private void InitScaleData()
    {
        AddScale(UIDistacne.One, 0.00251624f);
        AddScale(UIDistacne.Two, 0.005032479f);
        AddScale(UIDistacne.Three, 0.007548719f);
        AddScale(UIDistacne.Four, 0.01006496f);
        AddScale(UIDistacne.Five, 0.0125812f);
    }

    public enum UIDistacne
    {
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5
    }

    public Camera RenderCamera;
    public UIDistacne PlaneDistance = UIDistacne.One;
    public float DeviceAdjustScale = 1.3f;

    private RectTransform mCacheRectTransform;

    private void Awake()
    {
        mCacheRectTransform = transform.GetComponent<RectTransform>();

        if (RenderCamera == null)
        {
            Debug.LogWarning("The RenderCamera is null");
            return;
        }
        //设置UGUI在摄像机正前方放置的距离
        mCacheRectTransform.position = RenderCamera.transform.position + RenderCamera.transform.forward.normalized * (int)PlaneDistance;
        mCacheRectTransform.rotation = RenderCamera.transform.rotation;
        // Size in pixels of the camera's viewport; for example, a 1920x1080 screen with a rect
        // width of 0.5 gives 960x1080.
        mCacheRectTransform.sizeDelta = new Vector2(Screen.width * RenderCamera.rect.width, Screen.height * RenderCamera.rect.height);

        // Invoke finds the method by its name string, so renaming SetTransformScale breaks this
        // without any compile error.
        Invoke("SetTransformScale", 0.1f);

    }

    private void SetTransformScale()
    {
        float scale = GetScale(PlaneDistance);
        mCacheRectTransform.localScale = new Vector3(scale, scale, scale);
    }

    private void AddScale(UIDistacne planeDistance, float defaultValue)
    {
        if (mScales == null)
        {
            return;
        }
        // An existing entry is overwritten, so the last value added for a distance is the one
        // kept.
        if (!mScales.ContainsKey(planeDistance))
        {
            mScales.Add(planeDistance, defaultValue);
        }
        else {
            mScales[planeDistance] = defaultValue;
        }
    }

    private float GetScale(UIDistacne planeDistance)
    {
        float scale = 0;
        if (mScales == null)
        {
            return ComputeScale();
        }

        if (mScales.ContainsKey(planeDistance))
        {
            scale = mScales[planeDistance];
        }
        else {
            scale = ComputeScale();
            AddScale(planeDistance, scale);
        }

        return scale;
    }

    private float ComputeScale()
    {
        if (RenderCamera == null)
        {
            Debug.LogWarning("The RenderCamera is null");
            return 1;
        }

        // The visible height at distance d is 2·d·tan(fov/2), and dividing it by the pixel height
        // gives world units per pixel; with fov 60, d 1 and height 1080 this is about 0.00107, or
        // about 0.00139 after the 1.3 factor.
        float scale = 2 * (int)PlaneDistance * Mathf.Tan(RenderCamera.fieldOfView * 0.5f * Mathf.Deg2Rad)
            / (Screen.height * RenderCamera.rect.height);
        scale *= DeviceAdjustScale;

        return scale;
    }


}
