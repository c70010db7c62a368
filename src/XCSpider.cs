/*
 * Ground enemy that walks toward the player and starts its attack animation once within
 * AttackRange. When the Animator reaches its Dead state, the spider kills itself and damages the
 * player with its skill damage.
 */
using UnityEngine;

public class XCSpider : XCGroundEnemyBase {
	public float AttackRange = 10f;
	public int damage = 25;


	protected override void ExtraInitial()
	{
		base.ExtraInitial ();
		transform.LookAt (m_Player.transform);
	}
	
	protected override void Move()
	{
		base.Move ();

		if(Ani.GetBool("ShouldAttack"))
		{
			return;
		}


		float distance = Vector3.Distance(m_Player.transform.position , transform.position);
		if(distance <= AttackRange)
		{
			Ani.SetBool("ShouldAttack" , true);
		}
	}

	protected override void Fire()
	{
		// Runs every physics step while attcd is above zero, since it never advances m_attcdTimer.
		// The zero MoveSpeed set here is undone by Initial or a lure.
		AnimatorStateInfo AniStateInfo = Ani.GetCurrentAnimatorStateInfo(0);
		if( AniStateInfo .fullPathHash == Animator.StringToHash("Base Layer.Attack") && !Ani.IsInTransition(0))
		{
			MoveSpeed = 0;
		}
		if(AniStateInfo .fullPathHash == Animator.StringToHash("Base Layer.Dead") && !Ani.IsInTransition(0))
		{
			isSuicide = true;
			Dead();
			m_Player.GetComponent<XCPlayerController>().ApplyDamage(damage , Attack);


		}
	}

	protected override void ChangeAniStateInAllureEffect()
	{
		Ani.SetBool("IsAllure" , true);
		MoveSpeed = m_oriSpeed;
	}

	public override void Initial(string MonsterID)
	{
		base.Initial (MonsterID);
		AttackRange = AttackDistance;
		damage = hurt;
	}


}
