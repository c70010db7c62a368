/*
 * Runs the boss's FuChong attack by polling the animator's base-layer state each frame and
 * steering it with bool parameters. When the FuChong state is reached, it builds a two-point path
 * and starts a linear iTween move along it, which calls EndFuChongAttack when done. Enough
 * hit-back damage interrupts the attack, and entering the HitBack animation hands control to the
 * FuChongHitBack state.
 */
using UnityEngine;

public class IceBirdFuChongAttack : State<IceBirdAI>
{
    private AnimatorStateInfo asi;
    /// <summary>
    /// Guards the one-time FuChong setup. It is 0 on entry, is raised once the path starts, and is
    /// reset by Exit.
    /// </summary>
    private int i;


    public IceBirdFuChongAttack()
    { }
    public override void Enter(IceBirdAI entity)
    {
        Target.isDamageToPlayer = true;
    }

    public override void Execute(IceBirdAI entity)
    {
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.HurtToFly"))
        {
            Target.m_animator.SetBool("FallDownOver",false);

        }
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.Run") && i <= 0)
        {
            Target.m_animator.SetBool("ShouldFuChong", true);
        }
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.FuChong") && i <= 0)
        {
            i++;
            Target.isShouldAddHitDamage = true;
            Target.m_animator.SetBool("ShouldFuChong", false);
            Transform t = Target.transform;
            Vector3 oldPosition = t.position;
            Vector3 oldEulerAngles = t.eulerAngles;
            Target.path = new Vector3[2];
            // Pitch and roll are zeroed so Translate works along the flat heading: path[0] ends 5
            // units up and 10 units forward of the player.
            t.eulerAngles = new Vector3(0, t.eulerAngles.y, 0);
            t.position = Target.m_player.position;
            t.Translate(0, 5, 10);
            Target.path[0] = t.position;
            // Because it starts from the origin, path[1] depends only on heading and not on the
            // boss's position.
            t.position = Vector3.zero;
            t.Translate(0f, 386, 390);
            Target.path[1] = t.position;


            t.position = oldPosition;
            t.eulerAngles = oldEulerAngles;

            iTween.MoveTo(Target.gameObject, iTween.Hash(
                                                "path", Target.path,
                                                "speed", Target.ReturnFenBianAttackMoveSpeed,
                                                "easetype", iTween.EaseType.linear,
                                                "movetopath", true,
                                                "orienttopath", true,
                                                "oncomplete", "EndFuChongAttack"));
        }
        // This check runs every frame, whether or not the path has started.
        if (Target.m_hitBackDamage >= Target.HitBackDamage)
        {
            Target.isShouldAddHitDamage = false;
            Target.m_hitBackDamage = 0;
            Target.isDamageToPlayer = false;
            // 中断攻击
            Target.m_animator.SetBool("HitBack", true);
        }

        if (asi.fullPathHash == Animator.StringToHash("Base Layer.HitBack"))
        {
            Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.FuChongHitBack));
        }

    }

    public override void Exit(IceBirdAI entity)
    {
        i = 0;
    }
}
