/*
 * Death state. After 1.2 s it lobs the boss once to DeadPoint, with i keeping the jump from
 * repeating. While IsDeadDash is set, it moves the boss forward each frame. It ends the fight once
 * the Run animation is playing and the hit damage since DeadDash reaches HitBackDeadDashDamage.
 */
using UnityEngine;

public class JuJiShouDead : State<JuJiShouAI> {

	private float m_timer = 1.2f;
	
	private int i = 0;

	public override void Enter (JuJiShouAI entity) {
		
		m_timer = 1.2f;
		
		i = 0;
	}

	public override void Execute (JuJiShouAI entity) {
		
		if (Target.IsDeadDash) {
			
			Target.m_asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
			
			if (Target.m_asi.fullPathHash == Animator.StringToHash("Base Layer.Run") && Target.m_HitBackDamageTimer >= Target.HitBackDeadDashDamage) {

				Target.Complete();

				Target.gameObject.SetActive(false);

			}


			Target.transform.Translate(0, 0, Target.MoveSpeed * Time.deltaTime);
		}
		
		m_timer -= Time.deltaTime;
		
		if (m_timer > 0 || i > 0) {
			return;
		}
		
		Target.CanYing.isStart = true;
		
		Target.m_animator.Play(Animator.StringToHash("Base Layer.Pose"), 0, 0);
		
		Target.JumpContainer.transform.position = Target.transform.position;
		
		Target.transform.SetParent(Target.JumpContainer.transform);

		Target.JumpToSomePosition(Target.DeadPoint.position, Target.PoseLobTime, Target.lobHeight, "DeadJumpOver");
		
		i ++;
		
	}

}
