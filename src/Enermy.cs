/*
 * Moves an enemy through states kept in state and copied to the animator's "state" integer: 0
 * listen, 1 pre-catch, 2 chase, 3 attack, 4 hit, 5 dead. Each start method sets the audio, the
 * animation and the state, then starts a coroutine that polls every frame. The coroutine stops
 * once state no longer matches, so a stale coroutine ends on its next check. The player object is
 * shared statically by all enemies and found by name. An attack still in state 3 after 2.2 seconds
 * ends the game as a loss through the player's EndGameTest.
 */
using UnityEngine;
using System.Collections;

public class Enermy : MonoBehaviour {
	/// <summary>
	/// Static, so the first enemy to start finds the player and later enemies reuse it.
	/// </summary>
	public static GameObject player;
	NavMeshAgent navAgent;
	Animator anim;
	AudioSource  audio;
	public AudioClip audio_eat;
	public AudioClip audio_stand;
	public AudioClip audio_walk;
	public AudioClip audio_attack;
	public AudioClip audio_beattack;
	public AudioClip audio_die;

	public int state;

	public float sensitiveDis = 20;
	public float attackDis = 3;
	public float rotateSpeed = 120;
	public float walkSpeed = 6;
	/// <summary>
	/// Hits left; beAttack takes one per hit, and isDied treats zero or less as dead.
	/// </summary>
	public int blood = 2;
	// Use this for initialization
	IEnumerator Start () {
		anim = GetComponent<Animator> ();
		navAgent = GetComponent<NavMeshAgent> ();
		audio = GetComponent<AudioSource> ();
		initPlayer ();

		startListen ();

		yield return 1;
	}

 

	// Update is called once per frame
	void Update () {
	
	}

	void initPlayer(){
		if (player == null) {
			player = GameObject.Find ("NON VR PLAYER");

			if(player == null){
				player = GameObject.Find ("VR Player for Google Cardboard");
			}
		}
		
	}

	void startListen(){
		// A dead enemy never returns to listening, even if a chase coroutine calls this.
		if(isDied()){
			return;
		}
		playAudio (0);
		anim.SetInteger ("state", 0);
		state = 0;
		navAgent.Stop ();
		StartCoroutine (listen ());
	}

	void startPreCatch(){
		playAudio (1);
		anim.SetInteger ("state", 1);
		state = 1;
		StartCoroutine (precatach ());

	}

	void startCatch(){
		Debug.Log ("catch");
		playAudio (2);
		anim.SetInteger ("state", 2);
		state = 2;
		StartCoroutine (catach ());
	}

	void startAttack(){
		Debug.Log ("Attack");
		navAgent.Stop ();
		playAudio (3);
		anim.SetInteger ("state", 3);
		state = 3;
		StartCoroutine (attack ());
	}

	public void beAttack(){
		Debug.Log ("beAttack1");

		// Hits on a dead enemy are ignored, so this method never takes blood below zero.
		if (blood <= 0 ) {
			return;
		}	
		Debug.Log ("beAttack");
		playAudio (4);
		navAgent.Stop ();
		anim.SetInteger ("state", 4);
		state = 4;
		blood -- ;
		StartCoroutine (dealBeAttack ());
	}

	public bool isDied(){
		return blood <= 0;
	}

	IEnumerator dealBeAttack(){
		yield return new WaitForSeconds (1.2f);

		if (blood <= 0) {
			dealDeath ();
		} else {
			startCatch ();
		}
	}

	void dealAttack(){
		player.GetComponent<EndGameTest> ().onEndGame (false);
	}

	IEnumerator attack(){
		yield return new WaitForSeconds (2.2f);
		// If the enemy was hit during the wait, state is 4 and the attack does not land.
		if (state == 3) {
			dealAttack ();
		}


		
	}

	IEnumerator precatach(){

		float time = 0;
		while (state == 1) {
			// After 3 seconds of pre-catch, the enemy chases if the player is still within
			// sensitiveDis and otherwise goes back to listening.
			if(time >= 3){
				if(distanceTest(sensitiveDis)){
					startCatch();
				}
				else{
					startListen();
				}
				yield break;
			}
			time+=Time.deltaTime;
			yield return 1;
		}
	}
	IEnumerator catach(){
		navAgent.Resume ();
		Vector3 prePosition = player.transform.position;
		navAgent.SetDestination (prePosition);
		yield return 1;
		while(state == 2) {


			if(!distanceTest(sensitiveDis))
			{
				startListen();
				yield break;
			}

			// The destination is re-sent only when the player has moved, so a path is not
			// requested every frame.
			if (prePosition != player.transform.position)
			{
				prePosition = player.transform.position;
				navAgent.SetDestination(prePosition);
			} 

			if(distanceTest(attackDis))
			{
				startAttack();
				yield break;
			}
			yield return 1;
		}

	}

	IEnumerator listen(){
		yield return 1;
		while (state == 0) {

			if(distanceTest(sensitiveDis))
			{
				startPreCatch();
				yield break;
			}
			yield return 1;
		}
	}

	bool distanceTest(float range){
		if (player == null) {
			return false;
		}
		Vector3 enermyPos = transform.position;
		// Heights are zeroed so only horizontal distance counts; for example, an enemy at (0,5,0)
		// and a player at (3,0,4) are 5 apart.
		enermyPos.y = 0;
		Vector3 playerPos = player.transform.position;
		playerPos.y = 0;
		if(Vector3.Distance(enermyPos,playerPos) < range){
			return true;
		}
		return false;
	}

	void playAudio(int index){
		// Looping clips (0 eat, 2 walk, 5 die once) replace the current clip, while one-shots (1
		// stand, 3 attack, 4 hit) play over it.
		switch (index) {
			case 0:{
				audio.clip = audio_eat;
				audio.loop = true;
				audio.Play();
				break;
			}
			case 1:{
				audio.PlayOneShot(audio_stand);
				break;
			}
			case 2:{
				audio.clip = audio_walk;
				audio.loop = true;
				audio.Play();
				break;
			}
			case 3:{
				audio.PlayOneShot(audio_attack);
				break;
			}
			case 4:{
				audio.PlayOneShot(audio_beattack);
				break;
			}
			case 5:{
				audio.clip = audio_die;
				audio.loop = false;
				audio.Play();
				break;
			}
		}
		
	}

	public void dealDeath(){
		playAudio (5);
		anim.SetInteger ("state", 5);
		state = 5;
		// Moving the enemy to the Ignore Raycast layer and disabling its agent and collider stop
		// it from being hit or moving after death.
		transform.gameObject.layer = LayerMask.NameToLayer ("Ignore Raycast");
		GetComponent<NavMeshAgent> ().enabled = false;
		GetComponent<CapsuleCollider> ().enabled = false;
	}
}
