/*
 * Runs a hover-then-click confirm flow. ReceiveSelected and ReceiveExit track whether an object is
 * hovered. An OnSingleClick notification then confirms it once: it plays GunClip, sets SelectOK
 * and tweens the object's x rotation to 80 with iTween. When the tween finishes, EndRotate sets
 * isEnd, and Update then calls sfi.EndScene(1).
 */
using UnityEngine;

namespace Assets.TORDEZO.VelnoTo
{
	public class SceneManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so it holds the most recently awakened SceneManager.
		/// </summary>
		public static SceneManager Instance;

		public UISceneFadeInOut sfi;

		public AudioClip GunClip;

		/// <summary>
		/// 用来保存开始按钮处被选中的游戏物件
		/// </summary>
		private GameObject SelectedGamObject;
		private bool isSelected;
		public bool SelectOK;
		private bool isExe;

		public float RotateTime;

		private bool isEnd;

		void Awake(){
			Instance = this;

			sfi.gameObject.SetActive (true);
		}

		void Start ()
		{
			
		}

		void OnEnable ()
		{
			NotificationCenter.Instance.AddEventHandler (EventEnums.OnSingleClick, OnSingleClick);
		}

		void OnDisable ()
		{
			NotificationCenter.Instance.RemoveEventHandler (EventEnums.OnSingleClick, OnSingleClick);
		}

		private void OnSingleClick (object sender, System.EventArgs e)
		{
			HandleClick ();
		}

		void HandleClick(){
			// A click with nothing hovered does nothing.
			if (!isSelected) {
				return;
			}
			// isExe is set after the first accepted click, so only one click is accepted.
			if (isExe) {
				return;
			}
			if (GunClip != null) {
				AudioSource.PlayClipAtPoint (GunClip, Camera.main.transform.position);
			}

			SelectOK = true;

			// iTween calls EndRotate on this object when the rotation finishes after RotateTime
			// seconds, and that is what lets the scene end.
			iTween.RotateTo (SelectedGamObject, iTween.Hash (
				"x", 80, 
				"time", RotateTime, 
				"easetype", iTween.EaseType.linear, 
				"oncomplete", "EndRotate", 
				"oncompletetarget", this.gameObject
			));

			isExe = true;
		}

		void EndRotate(){
			isEnd = true;
		}
		

		// Update is called once per frame
		void Update ()
		{
			EndScene ();
		}

		void EndScene(){
			// Once isEnd is set, this branch runs on each following frame.
			if (isEnd) {
				sfi.isAsync = false;
				sfi.EndScene (1);
			}
		}

		/// <summary>
		/// 用来接受被选中的游戏物件
		/// </summary>
		public void ReceiveSelected(GameObject go){
			// After a confirmed click, later hovers cannot replace the object being rotated.
			if (SelectOK) {
				return;
			}
			isSelected = true;
			SelectedGamObject = go;
		}

		public void ReceiveExit(){
			this.isSelected = false;
		}
	}
}
