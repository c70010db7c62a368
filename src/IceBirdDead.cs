/*
 * Death state in which the animator decides what happens each frame. While the Dead clip plays,
 * the boss dashes once along a path past the player toward a high point set by its yaw. During
 * DeadUp it rises once and then starts DeadDash. Otherwise it chases the player, unless it came
 * straight from AttackToShotIceCone. Enough hit-back damage in this phase triggers the DeadBack
 * animation, and reaching that clip moves the FSM to DeadBack.
 */
using UnityEngine;

public class IceBirdDead : State<IceBirdAI>
{
    private AnimatorStateInfo asi;
    private int i;
    private int j;


    public override void Enter(IceBirdAI entity)
    {
        Target.isDamageToPlayer = true;
        Target.m_animator.SetBool("Dead", true);
    }


    public override void Execute(IceBirdAI entity)
    {
        // Hit-back damage is counted only after DeadFuChong turns counting on; at the threshold,
        // counting stops, the tally is cleared and contact damage is switched off.
        if (Target.m_hitBackDamage >= Target.DeadBackDamage)
        {
            Target.isShouldAddHitDamage = false;
            Target.m_hitBackDamage = 0;
            Target.isDamageToPlayer = false;
            Target.m_animator.SetBool("DeadBack", true);
        }
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.DeadBack"))
        {
            Target.isGoDie = true;
            Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.DeadBack));
        }
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.Dead"))
        {
            DeadFuChong();
        }
        else if (asi.fullPathHash == Animator.StringToHash("Base Layer.DeadUp"))
        {
            DeadUP();
        }
        else if (Target.GetFSM().GetPreviousState() != Target.GetState(IceBirdAI.BossState.AttackToShotIceCone))
        {
            Target.transform.Translate(0f, 0f, Target.ForwardToPlayerSpeed * Time.deltaTime);
            Vector3 oldEulerAngles = Target.transform.eulerAngles;
            Target.transform.LookAt(Target.m_player);
            Vector3 lookEulerAngles = Target.transform.eulerAngles;
            Target.transform.eulerAngles = oldEulerAngles;
            Target.transform.eulerAngles = Vector3.Lerp(Target.transform.eulerAngles, lookEulerAngles, Target.ForwardToPlayerRotateSpeed * Time.deltaTime);
        }
    }


    public override void Exit(IceBirdAI entity)
    {
        // i and j guard DeadUP and DeadFuChong so that each tween starts only once per visit.
        i = 0;
        j = 0;
    }


    private void DeadUP()
    {
        if (i > 0)
        {
            return;
        }
        i++;
        iTween.MoveBy(Target.gameObject, iTween.Hash(
            "y", Target.DeadUpDistance,
            "time", Target.UpTime,
            "easetype", iTween.EaseType.linear,
            "oncomplete", "EndDeadUP"));
    }


    private void DeadFuChong()
    {
        if (j > 0)
        {
            return;
        }
        Target.isGoDie = true;
        Target.isShouldAddHitDamage = true;
        j++;
        // The transform is moved and rotated only to compute the two points, and it is restored
        // below within the same frame.
        Transform transform = Target.transform;
        Vector3 position = transform.position;
        Vector3 eulerAngles = transform.eulerAngles;
        Target.path = new Vector3[2];
        transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
        // First point: 10 units ahead of the player along the boss's yaw-only facing.
        transform.position = Target.m_player.position;
        transform.Translate(0f, 0f, 10f);
        Target.path[0] = transform.position;
        transform.position = Vector3.zero;
        // Second point: (0, 386, 390) from the origin in that yaw frame, which is (0, 386, 390) at
        // yaw 0 and (390, 386, 0) at yaw 90.
        transform.Translate(0f, 386f, 390f);
        Target.path[1] = transform.position;
        transform.position = position;
        transform.eulerAngles = eulerAngles;
        iTween.MoveTo(Target.gameObject, iTween.Hash(
            "path", Target.path,
            "speed", Target.ReturnFenBianAttackMoveSpeed,
            "easetype", iTween.EaseType.linear,
            "movetopath", true,
            "orienttopath", true));
    }
}
