/*
 * Switches the player's attack style to Grapeshot, restarts its timer, then explodes.
 */
using UnityEngine;

public class GrapeShot : ItemBase {

	public override void Function (){

		GameManager.instance.PlayerAttackStyle = XCPlayerController.AttackStyle.Grapeshot;
		GameManager.instance.m_GrapeShotTimer = GameManager.instance.GrapeShotTime;
		base.Function ();
	}
}
