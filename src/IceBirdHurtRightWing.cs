/*
 * Mirror of the left-wing hurt state for the right wing. Within CanLianJiTime seconds of entry,
 * each HP change while the last hurt position is Right restarts HurtRightWing, adds a hit and
 * increments m_HurtToChangeStateCount.
 */
using UnityEngine;

public class IceBirdHurtRightWing : State<IceBirdAI>
{
    private AnimatorStateInfo asi;
    private float lastHP;
    private float m_timer;

    public IceBirdHurtRightWing()
    { }
    public override void Enter(IceBirdAI entity)
    {
        m_timer = 0;
        lastHP = Target.HP;
        // 连击计数--复位
        Target.m_HurtToChangeStateCount = 0;
    }

    public override void Execute(IceBirdAI entity)
    {
        m_timer += Time.deltaTime;
        if (m_timer >= Target.CanLianJiTime)
        {
            return;
        }
        // The bool is cleared only after the animator reports the HurtRightWing state, so the
        // request stays set until then.
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.HurtRightWing"))
        {
            Target.m_animator.SetBool("HurtRightWing", false);
        }

        if (lastHP != Target.HP && Target.lastHurtPosition == IceBirdAI.HurtPosition.Right)
        {
            lastHP = Target.HP;
            GameManager.instance.AddHit();
            Target.m_animator.Play(Animator.StringToHash("Base Layer.HurtRightWing"), 0, 0f);
            Target.m_HurtToChangeStateCount++;
        }
    }

}
