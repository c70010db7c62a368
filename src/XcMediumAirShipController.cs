/*
 * A medium airship that keeps rotating back each frame. When within AttackDistance of its target
 * position and its fire timer has reached frequency, it fires one bullet from a randomly chosen
 * fire point. The bullet comes from the enemy pool by prefab name and carries this ship's Attack,
 * hurt and HitRate.
 */
using UnityEngine;

public class XcMediumAirShipController : XCAirShipController {

	public Transform FirePoint1;

	public Transform FirePoint2;

	protected override void ExtraUpdateAction(){
		RotateBack();
	}
	
	protected override void Fire(){

		Horizontaldistance = Vector3.Distance(this.transform.position,m_distanceTargetTransformPosition);
		
		if (Horizontaldistance > AttackDistance)
		{
			return;
		}
		
		if (m_fireTimer < frequency)
		{
			return;
		}

		if (!isFireOnce)
		{
			isFireOnce = true;
		}

		m_fireTimer = 0;
		
		if (Bullet == null)
		{
			Debug.LogError("The Bullet is Null!~");
			return;
		}
		Transform temp_Bullet = m_EnemyPool.Spawn(Bullet.name);
		
		// Each fire point has an even chance.
		int firePointIndex = Random.Range(0,2);
		
		if (firePointIndex == 0)
		{
			temp_Bullet.position = FirePoint1.position;
			temp_Bullet.rotation = FirePoint1.rotation;
		}
		else{
			temp_Bullet.position = FirePoint2.position;
			temp_Bullet.rotation = FirePoint2.rotation;
		}
		temp_Bullet.GetComponent<XCAirShipBullet>().Initial(Attack,hurt,HitRate);
		
		
		
		m_attcdTimer ++;
		
	}

}
