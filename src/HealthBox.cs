/*
 * Heals the player by Health when shot, then explodes.
 */
using UnityEngine;

public class HealthBox : ItemBase {

	public int Health = 25;

	public override void Function (){

		m_Player.GetComponent<XCPlayerController>().AddHealth(Health);

		base.Function ();
	}
}
