/*
 * Runs each frame while the boss is in its attack state. It clears ShouldAttack once the jump
 * attack is playing. When the detector reports a bullet hit, it starts a kick-fly arc and a
 * backwards drift, and the arc ends by calling EndKickFly on the boss.
 */
using UnityEngine;

public class SandWormAttack : State<SandWormBossAI>
{
    private AnimatorStateInfo asi;

    public override void Execute(SandWormBossAI entity)
    {
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        // Clearing ShouldAttack only after the transition into JumpAttack has finished keeps the
        // flag set long enough for the animator to take that transition.
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.JumpAttack") && !Target.m_animator.IsInTransition(0))
        {
            Target.m_animator.SetBool("ShouldAttack", false);
        }

        if (Target.attackDetecter.enabled == true && Target.attackDetecter.isAttacked == true)
        {
            Target.isAttackedByPlayerWhenFly = true;
            // The arc lasts KickFlyTime in total: the first tween rises KickFlyHeight, and the
            // second waits out that half and falls by the same height, so 3 seconds gives 1.5 up
            // and 1.5 down.
            float time = Target.KickFlyTime/2f;
            // Any running tween is stopped first so the arc does not mix with a path move.
            if (Target.GetComponent<iTween>() != null)
            {
                iTween.Stop(Target.gameObject);
            }
            iTween.MoveBy(Target.gameObject, iTween.Hash("y", Target.KickFlyHeight, "time", time, "easeType", iTween.EaseType.easeOutSine));
            iTween.MoveBy(Target.gameObject, iTween.Hash("y", -Target.KickFlyHeight, "time", time,
                "delay",time,"easeType", iTween.EaseType.easeInSine,
                "oncomplete", "EndKickFly"));
            Target.m_animator.SetBool("KickFly", true);
            Target.FlyBlood(Target.attackDetecter.otherTransform);
            Target.m_isShouldMove = true;

            // Switching the detector off makes this branch run once per hit.
            Target.attackDetecter.isAttacked = false;
            Target.attackDetecter.enabled = false;
        }
        if (Target.m_isShouldMove == true)
        {
            Target.transform.Translate(0, 0, -Time.deltaTime * Target.KickFlyHorizontalSpeed);
        }
    }
}
