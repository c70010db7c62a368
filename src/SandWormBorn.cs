/*
 * Waits until the animator settles in the Run or RunAttack state, not mid-transition, and then
 * moves the state machine to the matching chase state, so the animator decides which chase comes
 * first.
 */
using UnityEngine;

public class SandWormBorn : State<SandWormBossAI>
{
    private AnimatorStateInfo asi;

    public override void Execute(SandWormBossAI entity)
    {
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.Run") && !Target.m_animator.IsInTransition(0))
        {
            Target.GetFSM().ChangeState(Target.GetState(SandWormBossAI.BossState.RunToPlayer));
        }
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.RunAttack") && !Target.m_animator.IsInTransition(0))
        {
            Target.GetFSM().ChangeState(Target.GetState(SandWormBossAI.BossState.AttackRunToPlayer));
        }
    }
}
