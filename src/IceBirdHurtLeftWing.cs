/*
 * Left-wing hurt state. For CanLianJiTime seconds after entry, each HP change while the last hurt
 * position is Left restarts the HurtLeftWing animation, adds a hit and raises
 * m_HurtToChangeStateCount, which Enter resets to 0.
 */
using UnityEngine;

public class IceBirdHurtLeftWing : State<IceBirdAI>
{
    private AnimatorStateInfo asi;
    private float lastHP;
    private float m_timer;
    public IceBirdHurtLeftWing()
    { }
    public override void Enter(IceBirdAI entity)
    {
        m_timer = 0;
        lastHP = Target.HP;
        Target.m_HurtToChangeStateCount = 0;
    }

    public override void Execute(IceBirdAI entity)
    {
        m_timer += Time.deltaTime;
        if (m_timer >= Target.CanLianJiTime)
        {
            return;
        }

        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.HurtLeftWing"))
        {
            Target.m_animator.SetBool("HurtLeftWing", false);
        }
        // Comparing against lastHP rather than counting damage events means several hits between
        // two frames count as one.
        if (lastHP != Target.HP && Target.lastHurtPosition == IceBirdAI.HurtPosition.Left)
        {
            lastHP = Target.HP;
            GameManager.instance.AddHit();
            Target.m_animator.Play(Animator.StringToHash("Base Layer.HurtLeftWing"), 0, 0f);
            Target.m_HurtToChangeStateCount++;
        }

    }
}
