/*
 * Static helpers that set one axis of a GameObject's RectTransform anchoredPosition and keep the
 * other axis. The item buttons use SetRectTransformY to fix their height. A lazily created
 * Instance also exists, but the static helpers do not use it.
 */
using UnityEngine;

namespace Assets.TORDEZO.VelnoTo
{
    public class YLCommonUtil
    {
        private static YLCommonUtil _instance;
        public static YLCommonUtil Instance {
            get {
                if (_instance == null) {
                    _instance = new YLCommonUtil ();
                }
                return _instance;
            }
        }

        public static void SetRectTransformX (float fSetXValue, GameObject goSet)
        {
            RectTransform rtfSet = goSet.GetComponent<RectTransform> ();
            rtfSet.anchoredPosition = new Vector2 (fSetXValue, rtfSet.anchoredPosition.y);
        }

        public static void SetRectTransformY (float fSetYValue, GameObject goSet)
        {
            RectTransform rtfSet = goSet.GetComponent<RectTransform> ();
            // anchoredPosition is measured from the anchors, so -235 puts the pivot 235 units
            // below the anchor reference.
            rtfSet.anchoredPosition = new Vector2 (rtfSet.anchoredPosition.x, fSetYValue);
        }
    }
}
