/*
 * Flying grenade-throwing phase. Enter starts the fly animation and damage counting. Execute first
 * climbs to the height of the first FlyPoints child, then cycles through those points, and each
 * arrival (ToFlyPointOver) triggers a throw animation. Enough accumulated damage, or no life left,
 * makes the boss fall down, but only while it hovers: the tweens set and clear isMoveOnTheSky
 * around each move.
 */
using UnityEngine;
using PathologicalGames;

public class JuJiShouFlyDiuShouLei : State<JuJiShouAI> {

	float m_timer;
	
	float UpTime = 2;
	
	/// <summary>
	/// Index of the FlyPoints child currently targeted. It wraps back to 0 after the last child.
	/// </summary>
	int index;
	
	/// <summary>
	/// Phase counter: 0 before the climb, 1 once the climb has started, and 2 after the first move
	/// to a point has been issued.
	/// </summary>
	int i;

	public override void Enter (JuJiShouAI entity) {
		Target.m_animator.SetBool("ShouldFly", true);
		
		i = 0;

		index = 0;

		Target.m_isShouldAddHitDamage = true;
		
		Target.m_HitBackDamageTimer = 0;

	}

	public override void Execute (JuJiShouAI entity) {
		
		if (Target.m_HitBackDamageTimer >= Target.JujiShouFallDownDamage || Target.life <= 0) {

			if (!Target.isMoveOnTheSky) {

				Target.m_animator.SetBool("FallDown", true);

				Target.m_HitBackDamageTimer = 0;

				Target.m_isShouldAddHitDamage = false;

				Target.GetFSM().ChangeState(Target.GetState(JuJiShouAI.BossState.JuJiShouFallDown));
					
			}
			
		}
		
		Target.m_asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
		
		Target.transform.LookAt(Target.m_player);
		
		if (!Target.isUp) {			
			
			// Starts the climb once the Fly animation has fully begun. i makes this a one-time
			// tween, and the state returns early here until IsUpOver sets isUp.
			if (Target.m_asi.fullPathHash == Animator.StringToHash("Base Layer.Fly") && !Target.m_animator.IsInTransition(0) && i == 0) {
				
				i ++;
				
				iTween.MoveTo(Target.gameObject, iTween.Hash("y", Target.FlyPoints.GetChild(0).position.y,
				                                                   "time", UpTime,
				                                                   "delay", 0.5f,
				                                                   "easetype", iTween.EaseType.linear,
				                                                   "oncomplete", "IsUpOver",
				                                                   "onstart", "CanYingBegin"
				                                                   ));			            
			}

			return;
		}
		
		if (Target.m_asi.fullPathHash == Animator.StringToHash("Base Layer.DiuShouLei") && !Target.m_animator.IsInTransition(0)) {

			Target.m_animator.SetBool("ShouldDiuShouLei", false);

		}
								
				
		if (i == 1) {
			
			// If the boss is already within 30 units of the current point, it aims at the next
			// one, so the first move is not a near-zero trip.
			if (Vector3.Distance(Target.FlyPoints.GetChild(index).position, Target.transform.position) < 30) {
				
				index ++;
				
				if (index >= Target.FlyPoints.childCount) {
					
					index = 0;
				}
				
			} 
			
			Target.CanYing.isStart = true;
			
			iTween.MoveTo(Target.gameObject, iTween.Hash("position", Target.FlyPoints.GetChild(index).position,
			                                                   "time", UpTime,
			                                                   "delay", 0.5f,
			                                                   "easetype", iTween.EaseType.linear,
			                                                   "oncomplete", "ToFlyPointOver"));

			i ++;
			
			// Starting the timer at -UpTime adds the 2 s flight to the wait. The next move
			// therefore comes UpTime + JuJiShouDiuShouLeiRate = 5 s later by default.
			m_timer = -UpTime;
			
			Target.m_isShouldAddHitDamage = true;
		
			Target.m_HitBackDamageTimer = 0;
			
		}

		else {
			
			m_timer += Time.deltaTime;
			
			if(m_timer >= Target.JuJiShouDiuShouLeiRate) {
				
				m_timer = -UpTime;
				
				index ++;
				
				// With three fly points, index goes 0, 1, 2, 0.
				if (index >= Target.FlyPoints.childCount) {
					
					index = 0;
				}
				
				Target.CanYing.isStart = true;
				
				iTween.MoveTo(Target.gameObject, iTween.Hash("position", Target.FlyPoints.GetChild(index).position,
				                                                   "time", UpTime,
				                                                   "easetype", iTween.EaseType.linear,
				                                                   "onstart", "MoveBegin",  
				                                                   "oncomplete", "ToFlyPointOver"));


			}	
		}

	}

	/// <summary>
	/// Restores the flags so that a later entry climbs again and starts with isMoveOnTheSky true.
	/// </summary>
	public override void Exit (JuJiShouAI entity) {
		
		Target.isUp = false;
		
		Target.m_animator.SetBool("ShouldFly", false);
		
		Target.m_animator.SetBool("ShouldDiuShouLei", false);
								  
		Target.isMoveOnTheSky = true;					  
								  
		                                                   
	}
	
	
	
}
