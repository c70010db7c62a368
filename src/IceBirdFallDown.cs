/*
 * Drops the boss straight down at FallDownSpeed until it has fallen FallDownHeight; for example,
 * 20 units per second over 30 units takes 1.5 seconds. It then picks FuChongAttack if
 * m_HurtToChangeStateCount has reached HurtToChangeStateCount, and FenBianAttack otherwise.
 */
using UnityEngine;

public class IceBirdFallDown : State<IceBirdAI>
{
    private float totalDistance;


    public override void Execute(IceBirdAI entity)
    {
        if (totalDistance >= Target.FallDownHeight)
        {
            if (Target.m_HurtToChangeStateCount >= Target.HurtToChangeStateCount)
            {
                Target.m_animator.SetBool("FallDownOver", true);
                Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.FuChongAttack));
            }
            else
            {
                Target.m_animator.SetBool("FallDownOver", true);
                Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.FenBianAttack));
            }
        }
        else
        {
            float fallDistance = Target.FallDownSpeed * Time.deltaTime;
            Target.transform.Translate(0f, -fallDistance, 0f, Space.World);
            totalDistance += fallDistance;
        }
    }


    public override void Exit(IceBirdAI entity)
    {
        // Reset on leaving so that the next fall is measured from zero.
        totalDistance = 0f;
    }
}
