/*
 * Switches the player's attack style to BoomShot, restarts its timer, then explodes.
 */
using UnityEngine;

public class BoomShot : ItemBase {
	
	public override void Function (){

		GameManager.instance.PlayerAttackStyle = XCPlayerController.AttackStyle.BoomShot;
		GameManager.instance.m_BooomShotTimer = GameManager.instance.BoomShotTime;
		base.Function ();
	}
}
