/*
 * Shows one tip image matching the hover state and language. Awake shrinks every image in _imgsSet
 * by _fReduceFactor, hides them all and shows the move-crosshair tip. While enabled, it listens to
 * SelectModeManager's start-item enter and leave actions. Enter swaps to the press-earphone tip,
 * and leave swaps back; each handler first hides every image in _imgsSet.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.TORDEZO.VelnoTo
{
	public class TipNoviceManager : MonoBehaviour
	{
		/// <summary>
		/// Scales both width and height once, in Awake: a 200×100 image with 0.5 becomes 100×50.
		/// </summary>
		public float _fReduceFactor;

		public Image _imgZhMoveCrossHair;
		public Image _imgZhPressEarphone;

		public Image _imgEnMoveCrossHair;
		public Image _imgEnPressEarphone;


		public Image[] _imgsSet;

		void Awake ()
		{
			InitUi ();
		}

		void InitUi(){
			for (int i = 0; i < _imgsSet.Length; i++) {
				HandleEachImage (_imgsSet [i]);
			}
			// Only images listed in _imgsSet are hidden, so a named tip image is hidden only if it
			// is also in that array.
			ResetImages ();
			// When SimpleChinese is false, the English images are shown.
			if (LanguageManager.instance.SimpleChinese) {
				_imgZhMoveCrossHair.gameObject.SetActive (true);
			} else {
				_imgEnMoveCrossHair.gameObject.SetActive (true);
			}
		}

		void ResetImages ()
		{
			for (int i = 0; i < _imgsSet.Length; i++) {
				_imgsSet [i].gameObject.SetActive (false);
			}
		}


		void HandleEachImage (Image img)
		{
			RectTransform rect = img.GetComponent<RectTransform> ();
			float fNewWidth = rect.sizeDelta.x * _fReduceFactor;
			float fNewHeight = rect.sizeDelta.y * _fReduceFactor;
			rect.sizeDelta = new Vector2 (fNewWidth, fNewHeight);
		}

		void OnEnable ()
		{
			// Subscribing here and unsubscribing in OnDisable leaves one handler per enable cycle.
			SelectModeManager.Instance._actEnterStartGameItem += HandleEnterStartGameItem;
			SelectModeManager.Instance._actLeaveStartGameItem += HandleLeaveStartGameItem;
		}

		void OnDisable ()
		{
			SelectModeManager.Instance._actEnterStartGameItem -= HandleEnterStartGameItem;
			SelectModeManager.Instance._actLeaveStartGameItem -= HandleLeaveStartGameItem;
		}

		void HandleLeaveStartGameItem ()
		{
			ResetImages ();
			if (LanguageManager.instance.SimpleChinese) {
				_imgZhMoveCrossHair.gameObject.SetActive (true);
			} else {
				_imgEnMoveCrossHair.gameObject.SetActive (true);
			}
		}

		void HandleEnterStartGameItem ()
		{
			ResetImages ();
			if (LanguageManager.instance.SimpleChinese) {
				_imgZhPressEarphone.gameObject.SetActive (true);
			} else {
				_imgEnPressEarphone.gameObject.SetActive (true);
			}
		}


	}
}
