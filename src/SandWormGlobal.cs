using UnityEngine;

/// <summary>
/// Set as the machine's global state in Start; whenever it runs, it sets Dead while life is zero or
/// below.
/// </summary>
public class SandWormGlobal : State<SandWormBossAI>
{
    public override void Execute(SandWormBossAI entity)
    {
        if (Target.life <= 0)
        {
            Target.m_animator.SetBool("Dead", true);
        }
    }
}
