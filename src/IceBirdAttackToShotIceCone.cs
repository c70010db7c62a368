/*
 * Boss state that closes in on the player and, once within AttackMinDistance, stops moving and
 * fires an ice-cone volley every ShotIceConeRate seconds; it hands over to Dead when HP runs out.
 */
using UnityEngine;

public class IceBirdAttackToShotIceCone : State<IceBirdAI>
{
    private float distance;

    private float m_fireTimer;

    public override void Enter(IceBirdAI entity)
    {
        m_fireTimer = 0f;
    }


    public override void Execute(IceBirdAI entity)
    {
        if (Target.HP <= 0f)
        {
            Target.m_animator.SetBool("Dead", true);
            Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.Dead));
            return;
        }
        distance = Vector3.Distance(Target.transform.position, Target.m_player.position);
        if (distance <= Target.AttackMinDistance)
        {
            Fire();
            return;
        }
        // Moves forward and turns part of the way toward the player. LookAt finds the target
        // facing, the old angles are restored, and the lerp covers
        // ForwardToPlayerRotateSpeed·deltaTime of the gap, about 0.16 at a speed of 10 and 60 fps.
        Target.transform.Translate(0f, 0f, Target.ForwardToPlayerSpeed * Time.deltaTime);
        Vector3 oldEulerAngles = Target.transform.eulerAngles;
        Target.transform.LookAt(Target.m_player);
        Vector3 lookEulerAngles = Target.transform.eulerAngles;
        Target.transform.eulerAngles = oldEulerAngles;
        Target.transform.eulerAngles = Vector3.Lerp(Target.transform.eulerAngles, lookEulerAngles, Target.ForwardToPlayerRotateSpeed * Time.deltaTime);
    }


    public override void Exit(IceBirdAI entity)
    {
        Target.m_animator.SetBool("ShouldShotIceCone", false);
    }


    private void Fire()
    {
        Target.m_animator.SetBool("ShouldShotIceCone", true);
        // The timer advances only on in-range frames and keeps its value while the boss is out of
        // range.
        m_fireTimer += Time.deltaTime;
        if (m_fireTimer > Target.ShotIceConeRate)
        {
            m_fireTimer = 0f;
            Target.ShotIceCone();
        }
    }
}
