/*
 * Circles the player around the world up axis at flyAroundSpeed degrees per second for AroundTime
 * seconds, so a speed of 20 over 7 seconds sweeps 140 degrees. It then goes to Dead if HP is gone,
 * and to AttackToShotIceCone otherwise.
 */
using UnityEngine;

public class IceBirdFlyAround : State<IceBirdAI>
{
    private float m_timer;

    public override void Enter(IceBirdAI entity)
    {
        m_timer = 0f;
        if (Target.HP > 0f)
        {
            // Break-down damage starts counting from here while the boss is alive.
            Target.isShouldAddDamage = true;
        }
    }


    public override void Execute(IceBirdAI entity)
    {
        m_timer += Time.deltaTime;
        if (Target.RandomTurn == 1)
        {
            Target.transform.RotateAround(Target.m_player.position, Vector3.up, Target.flyAroundSpeed * Time.deltaTime);
        }
        else
        {
            Target.transform.RotateAround(Target.m_player.position, Vector3.up, -Target.flyAroundSpeed * Time.deltaTime);
        }
        if (m_timer >= Target.AroundTime)
        {
            if (Target.HP <= 0f)
            {
                Target.m_animator.SetBool("Dead", true);
                Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.Dead));
            }
            else
            {
                Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.AttackToShotIceCone));
            }
        }
    }
}
