/*
 * A hurt reaction that runs for CanLianJiTime seconds after entry. During that time it clears the
 * HurtRightWing bool once that animation plays, and on each HP change it adds a hit and restarts
 * the HurtRightWing animation.
 */
using UnityEngine;

public class IceBirdHurt : State<IceBirdAI>
{

    private AnimatorStateInfo asi;
    private float lastHP;
    private float m_timer;

    public IceBirdHurt()
    { }
    public override void Enter(IceBirdAI entity)
    {
        m_timer = 0;
        lastHP = Target.HP;
    }

    public override void Execute(IceBirdAI entity)
    {
        m_timer += Time.deltaTime;
        // Once the window ends, further HP changes no longer count as hits.
        if (m_timer >= Target.CanLianJiTime)
        {
            return;
        }
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.HurtRightWing"))
        {
            Target.m_animator.SetBool("HurtRightWing", false);
        }
        if (lastHP != Target.HP)
        {
            lastHP = Target.HP;
            GameManager.instance.AddHit();
            Target.m_animator.Play(Animator.StringToHash("Base Layer.HurtRightWing"), 0, 0f);
        }
    }
}
