/*
 * Each frame, until the game has ended, this looks for a collider named "GameSuccess" within 2
 * units and, if one is found, ends the game as a success. Other scripts call onEndGame(false) to
 * end it as a loss. Ending shows one of two sprite objects and disables the CharacterController.
 * It then fades the sprite in over darkTime seconds, waits out the rest of the matching switch
 * time and reloads scene 0.
 */
using UnityEngine;
using System.Collections;

public class EndGameTest : MonoBehaviour {

	public GameObject endObj;
	public GameObject sucessObj;

	public Light light;
	public float darkTime;
	public float switchTime_sucess;
	public float switchTime_end;

	private bool isEnd;
	private bool isSucess;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		doTest ();
	}

	public void onEndGame(bool sucess){
		 

		// isEnd lets the ending run only once, so later calls, including the per-frame success
		// check, return early.
		if (isEnd) {
			return;
		}
		isEnd = true;

		Vector3 pos = transform.position + transform.forward * 0.3f;

		SpriteRenderer sprite = null;

		if (sucess) {
			sucessObj.SetActive (true);
			sprite = sucessObj.GetComponent<SpriteRenderer> ();
			isSucess = true;
		} else {
			endObj.SetActive (true);
			sprite = endObj.GetComponent<SpriteRenderer> ();
			isSucess = false;
		}

		GetComponent<CharacterController> ().enabled = false;

		StartCoroutine (dark (sprite));
	}

	private IEnumerator dark(SpriteRenderer sprite){
		 
		float alpha = 0.0f;
		sprite.color = new Color (1, 1, 1, alpha);
		// Alpha rises at 1/darkTime per second; for example, darkTime 2 adds 0.5 per second, so
		// the fade takes about 2 seconds.
		float dif = 1 / darkTime;
		yield return 1;
		while (alpha <= 0.98) {
			alpha += dif * Time.deltaTime; 
			sprite.color = new Color (1, 1, 1, alpha);
			yield return 1;
		}

		if (isSucess) {
			// darkTime is subtracted because the fade already used that long, so the reload comes
			// about switchTime_sucess seconds after the ending starts.
			yield return new WaitForSeconds (switchTime_sucess - darkTime);
		} else {
			yield return new WaitForSeconds (switchTime_end - darkTime);
		}
		Application.LoadLevel (0);
	}

	private void doTest(){
		if (isEnd) {
			return;
		}
		Collider[] cols = Physics.OverlapSphere (transform.position, 2.0f);

		if (cols != null) {
			foreach (Collider col  in cols) {
				if(col.gameObject.name.Equals("GameSuccess"))
				{
					onEndGame(true);
				}
			}
		}
	}
}
