/*
 * After a fall, waits for the Run clip, then flies the boss along a two-point path up to a high
 * point. On the way it throws a projectile every FenBianRate seconds, up to FenBianCount throws,
 * and the path's EndFenBianAttack message returns the boss to Turn.
 */
using UnityEngine;

public class IceBirdFenBianAttack : State<IceBirdAI>
{
    private AnimatorStateInfo asi;
    private int i;
    private float m_timer;
    private float m_counter;


    public override void Enter(IceBirdAI entity)
    {
        m_counter = 0f;
        m_timer = 0f;
    }


    public override void Execute(IceBirdAI entity)
    {
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.HurtToFly"))
        {
            Target.m_animator.SetBool("FallDownOver", false);
        }
        // i makes the path start only once per visit; the transform is moved only to compute the
        // end point and is restored in the same frame.
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.Run") && i <= 0)
        {
            i++;
            Transform transform = Target.transform;
            Vector3 position = transform.position;
            Vector3 eulerAngles = transform.eulerAngles;
            Target.path = new Vector3[2];
            // The start point is fixed at (0, 50, 0); the end point is (0, 386, 390) rotated by
            // the boss's yaw, as in IceBirdDead.
            Target.path[0] = new Vector3(0f, 50f, 0f);
            transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
            transform.position = Vector3.zero;
            transform.Translate(0f, 386f, 390f);
            Target.path[1] = transform.position;
            transform.position = position;
            transform.eulerAngles = eulerAngles;
            iTween.MoveTo(Target.gameObject, iTween.Hash(
                "path", Target.path,
                "speed", Target.ReturnFenBianAttackMoveSpeed,
                "easetype", iTween.EaseType.linear,
                "movetopath", true,
                "orienttopath", true,
                "oncomplete", "EndFenBianAttack"));
        }
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.Run") && i > 0)
        {
            m_timer += Time.deltaTime;
            // With a rate of 1 and a count of 3, throws come about 1, 2 and 3 seconds into Run and
            // then stop.
            if (m_timer >= Target.FenBianRate && m_counter < Target.FenBianCount)
            {
                m_timer = 0f;
                m_counter += 1f;
                Target.ThorwFenBian();
            }
        }
    }


    public override void Exit(IceBirdAI entity)
    {
        i = 0;
    }
}
