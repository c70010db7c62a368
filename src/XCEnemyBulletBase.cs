/*
 * An enemy bullet that calls XCPlayerController.ApplyDamage directly with Damage and EnemyAttack,
 * then destroys itself.
 */
using UnityEngine;

public class XCEnemyBulletBase : XCBulletBase {

	public int EnemyAttack;
	public float AttackToPlayerRate = 0.1f;

	protected override void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag == "Player") 
		{
			collider.GetComponent<XCPlayerController> ().ApplyDamage (Damage, EnemyAttack);
			Dead ();
		}
	}

}
