/*
 * Stunned state after a kick fly. Enter resets a timer, and Execute counts up; after HurtStayTime
 * seconds it either sets DownGround or, if life is gone, stops any tween and sets Dead. Exit
 * clears the kick-fly and hurt flags and disarms the detector, so the next state starts with those
 * cleared.
 */
using UnityEngine;


public class SandWormHurt : State<SandWormBossAI>
{
    private float m_timer;

    public override void Enter(SandWormBossAI entity)
    {
        m_timer = 0;
    }


    public override void Execute(SandWormBossAI entity)
    {
        m_timer += Time.deltaTime;
        if (m_timer >= Target.HurtStayTime && Target.life > 0)
        {
            Target.m_animator.SetBool("DownGround", true);
        }
        else if (m_timer >= Target.HurtStayTime && Target.life <= 0)
        {
            if (Target.GetComponent<iTween>() != null)
            {
                iTween.Stop(Target.gameObject);
            }
            Target.m_animator.SetBool("Dead", true);
        }
    }

    public override void Exit(SandWormBossAI entity)
    {
        Target.m_animator.SetBool("DownGround", false);
        Target.m_animator.SetBool("KickFly", false);
        Target.isAttackedByPlayerWhenFly = false;
        Target.attackDetecter.isAttacked = false;
        Target.attackDetecter.enabled = false;
    }
}
