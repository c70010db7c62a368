/*
 * A start-game mode button that works the same way as LeaveGameItem. Awake fixes its anchored Y at
 * -235, and Start caches the RectTransform and activates the English or Chinese label. The pointer
 * enter and exit handlers each wait 0.1 s through a coroutine. Then they zoom the item up or down
 * by _fZoomIn and call SelectModeManager.Instance with ReceiveSelected(gm, item) or ReceiveExit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


namespace Assets.TORDEZO.VelnoTo
{
	public class StartGameItem : MonoBehaviour
	{
		public SelectModeManager.GameMode gm;

		private RectTransform _rtfSet;

        public Image _imgChinese;
        public Image _imgEnglish;

		/// <summary>
		/// Applied as a multiplier on enter and a divisor on exit, e.g. 1.3 gives a scale of 1.3
		/// while hovered.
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

		// Use this for initialization
		void Start ()
		{
			// DoPointEnter and DoExitPointer depend on this reference.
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
