/*
 * A stationary enemy that, every frame, marks each Enemy-tagged collider within AbsorbRadius with
 * itself as Absorber. AddHP raises its own HP.
 */
using UnityEngine;

public class XCZhuangJiaShouGeZhe : XCBaseEnemyController {

	public float AbsorbRadius = 10f;

	public int HpAddVolume = 10;

	protected override void ExtraUpdateAction(){

		// Marks are only set here, never cleared, so an enemy keeps this absorber after leaving
		// the radius.
		Collider[] temp_colliders = Physics.OverlapSphere(this.transform.position,AbsorbRadius);

		for (int i = 0; i < temp_colliders.Length; i++) {
			if (temp_colliders[i].tag == "Enemy")
			{

				temp_colliders[i].GetComponent<XCBaseEnemyController>().Absorber = this;
			}

		}
	}

	public void AddHP(int HPadd){
		HP += HPadd;
	}

	protected override void Move(){}
	
}
