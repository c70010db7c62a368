/*
 * A game-mode button for the select screen that zooms while hovered and tells SelectModeManager
 * which mode is hovered. Awake pins its anchored Y to -235, and Start caches its RectTransform and
 * shows the label image for the current language. The public pointer handlers start coroutines
 * that wait 0.1 s and then scale the item by _fZoomIn, reporting either ReceiveSelected(gm, …) or
 * ReceiveExit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Assets.TORDEZO.VelnoTo
{
    public class LeaveGameItem :MonoBehaviour
    {
        public SelectModeManager.GameMode gm;

        private RectTransform _rtfSet;

        public Image _imgChinese;
        public Image _imgEnglish;

        /// <summary>
        /// Enter multiplies the scale and exit divides it, so each matched enter/exit pair returns
        /// the item to its size: 1 → 1.3 → 1.
        /// </summary>
        public float _fZoomIn = 1.3f;

        void Awake(){
            SetUiPosition ();
        }
        void SetUiPosition(){
            float fSetY = -235f;
            YLCommonUtil.SetRectTransformY (fSetY, gameObject);
        }

        void InitLanguage(){
            // With no LanguageManager, both label images keep whatever active state the scene gave
            // them.
            if (LanguageManager.instance == null) {
                return;
            }

            if (LanguageManager.instance.English) {
                _imgEnglish.gameObject.SetActive (true);
                _imgChinese.gameObject.SetActive (false);
            } else {
                _imgEnglish.gameObject.SetActive (false);
                _imgChinese.gameObject.SetActive (true);
            }
        }
        void Start(){
            // The coroutines scale this cached transform.
            _rtfSet = this.gameObject.GetComponent<RectTransform> ();

            InitLanguage ();
        }

        public void WhenPointEnter(){
            StartCoroutine (DoPointEnter());
        }
        public void WhenPointExit(){
            StartCoroutine (DoExitPointer ());
        }

        IEnumerator DoPointEnter(){
            // The 0.1 s delay runs before both the zoom and the report to SelectModeManager.
            yield return new WaitForSeconds (0.1f);

            this._rtfSet.localScale *= _fZoomIn;
            SelectModeManager.Instance.ReceiveSelected (gm,this._rtfSet.gameObject);
        }

        IEnumerator DoExitPointer(){
            yield return new WaitForSeconds (0.1f);

            this._rtfSet.localScale /= _fZoomIn;
            SelectModeManager.Instance.ReceiveExit ();
        }
    }
}
