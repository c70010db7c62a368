/*
 * Suicide flyer: it faces the player at spawn, and touching the player deals its skill damage and
 * removes it without a kill.
 */
using UnityEngine;

public class XCDashship : XCBaseEnemyController {

	protected override void ExtraInitial()
	{
		transform.LookAt (m_Player.transform);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			other.GetComponent<XCPlayerController> ().ApplyDamage (hurt , Attack);
			isSuicide = true;
			Dead ();
		}
	}
}
