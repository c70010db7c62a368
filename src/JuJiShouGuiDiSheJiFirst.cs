/*
 * Kneeling shot phase. Enter starts the attack animation and damage counting. Execute acts only
 * once, and i blocks any further checks. If hit damage reaches JiTuiSheJizBreakDamage or life is
 * gone, it breaks to SwitchState. Otherwise it fires after GuiDiShotRate seconds by setting
 * GuiDiShot.
 */
using UnityEngine;

public class JuJiShouGuiDiSheJiFirst : State<JuJiShouAI> {

	private float m_timer = 0;

	private int i = 0;

	public override void Enter (JuJiShouAI entity) {
		Target.m_animator.SetBool("Pose", false);

		Target.m_animator.SetBool("BeginAttack", true);

		m_timer = 0;

		i = 0;

		Target.m_isShouldAddHitDamage = true;
	}

	public override void Execute (JuJiShouAI entity) {

		if (i > 0) {
			return;
		}

		m_timer += Time.deltaTime;

		if (Target.m_HitBackDamageTimer >= Target.JiTuiSheJizBreakDamage || Target.life <= 0) {

			Target.m_animator.SetBool("GuiDiBreak", true);

			m_timer = 0;

			i ++;

			Target.m_HitBackDamageTimer = 0;

			Target.m_isShouldAddHitDamage = false;

			Target.GetFSM().ChangeState(Target.GetState(JuJiShouAI.BossState.SwitchState));

			return;

		}

		if (m_timer >= Target.GuiDiShotRate) {

			Target.m_animator.SetBool("GuiDiShot", true);

			m_timer = 0;

			i ++;
		}

	}
}
