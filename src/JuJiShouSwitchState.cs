/*
 * A decision state that waits half a second and then picks the next state. If the boss's life
 * fraction is zero or less it sends the boss to Dead; otherwise it picks the next attack with a
 * roll from 0 to 11.
 */
using UnityEngine;

public class JuJiShouSwitchState : State<JuJiShouAI>
{
    private float m_timer = 0.5f;

    public override void Enter(JuJiShouAI entity)
    {
        m_timer = 0.5f;
    }
    public override void Execute(JuJiShouAI entity)
    {
        m_timer -= Time.deltaTime;
        if(m_timer <= 0)
        {
            // Integer Random.Range excludes the upper bound. A roll of 0–7 (8 in 12) picks
            // ZhenDiZhuanYi, 8–9 (2 in 12) picks FlyDiuShouLei, and 10–11 (2 in 12) picks the
            // normal grenade phase.
            int roll = Random.Range(0, 12);
            if (Target.GetHPRate() <= 0)
            {
                Target.GetFSM().ChangeState(Target.GetState(JuJiShouAI.BossState.Dead));
            }
            else
            {
                if (roll < 8)
                {
                    Target.GetFSM().ChangeState(Target.GetState(JuJiShouAI.BossState.ZhenDiZhuanYi));
                }
                else if (roll < 10)
                {
                    Target.GetFSM().ChangeState(Target.GetState(JuJiShouAI.BossState.FlyDiuShouLei));
                }
                else
                {
                    Target.GetFSM().ChangeState(Target.GetState(JuJiShouAI.BossState.JuJiShouNormalDiuShouLei));
                }
            }
        }
    }

    public override void Exit(JuJiShouAI entity)
    {
        // Leaving always clears the BeginAttack and GuiDiBreak animator flags.
        Target.m_animator.SetBool("BeginAttack", false);
        Target.m_animator.SetBool("GuiDiBreak", false);
    }
}
