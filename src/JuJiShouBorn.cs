/*
 * Intro state. Enter builds a path from the DengChangRunPath children in order and runs the boss
 * along it with iTween, facing along the path. Once DengChangRunComplete sets DengChangRunOver,
 * Execute eases the boss toward the player while moving it forward until
 * TurnToPlayerBeforePoseTime runs out. It then starts a vertical lob that ends in PosOver, and
 * until then the boss keeps drifting forward at PoseSpeed.
 */
using UnityEngine;

public class JuJiShouBorn : State<JuJiShouAI> {

	bool ShouldPose;

	public override void Enter (JuJiShouAI entity) {
		GenerateDengChangPath();
		
		iTween.MoveTo(Target.gameObject, iTween.Hash("path", Target.path,
		                                            "time", Target.JuJiShouDengChangRunTime,
		                                            "easetype", iTween.EaseType.linear,
		                                            "movetopath", false,
		                                            "orienttopath", true,
		                                            "oncomplete", "DengChangRunComplete"
		                                            ));
	}

	public override void Execute (JuJiShouAI entity) {
		
		if (Target.DengChangRunOver) {
			
			Target.TurnToPlayerBeforePoseTime -= Time.deltaTime;

			// LookAt is used only to compute the target rotation. The old rotation is then
			// restored, and Lerp turns the boss a fraction RotateSpeed × deltaTime of the way, for
			// example 20 × 0.016 = 0.32 per frame.
			Quaternion lastRotation = Target.transform.rotation;

			Target.transform.LookAt(Target.ShouldLookPlayerPosition);

			Quaternion lookRotation = Target.transform.rotation;

			Target.transform.rotation = lastRotation;

			Target.transform.rotation = Quaternion.Lerp(Target.transform.rotation, lookRotation, Target.RotateSpeed * Time.deltaTime);
			
			Target.transform.Translate(0, 0, Target.MoveSpeed * Time.deltaTime);					
			
			if (Target.TurnToPlayerBeforePoseTime <= 0) {
				
				// Clearing the flag makes this block run only once. TurnToPlayerBeforePoseTime is
				// never reset.
				Target.DengChangRunOver = false;				
				
				ShouldPose = true;
				
				Target.m_animator.SetBool("Pose", true);

				iTween.MoveBy(Target.gameObject, iTween.Hash("y", Target.lobHeight,
			                                                "time", Target.PoseLobTime / 2,
			                                                "easeType", iTween.EaseType.easeOutQuad));
		
				iTween.MoveBy(Target.gameObject, iTween.Hash("y", -Target.lobHeight,
			                                                "time", Target.PoseLobTime / 2,
			                                                "delay", Target.PoseLobTime / 2,
			                                                "easeType", iTween.EaseType.easeInCubic,
			                                                "oncomplete", "PosOver"
			                                                ));

			}
			
			
		}
		else if (ShouldPose) {
			
			Target.transform.Translate(0, 0, Target.PoseSpeed * Time.deltaTime);
			
		}
		
	}
	
	private void GenerateDengChangPath () {
		Target.path = new Vector3[Target.DengChangRunPath.childCount];
		
		for (int i = 0; i < Target.DengChangRunPath.childCount; i ++) {
			Target.path[i] = Target.DengChangRunPath.GetChild(i).transform.position;
		}
		
	}

}
