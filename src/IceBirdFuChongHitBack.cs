/*
 * Handles the knock-back after a FuChong attack is interrupted. Enter stops any running iTween and
 * starts two eased MoveBy tweens that push the boss back along z and up by configured amounts.
 * When the animator returns to Run, it builds a two-point path. After a one-second delay, it moves
 * the boss along that path with the same EndFuChongAttack callback the attack uses.
 */
using UnityEngine;

public class IceBirdFuChongHitBack : State<IceBirdAI>
{
    /// <summary>
    /// Makes the return-path launch happen only once per stay in this state; Exit resets it to 0.
    /// </summary>
    private int i;
    private AnimatorStateInfo asi;
    public IceBirdFuChongHitBack()
    { }
    public override void Enter(IceBirdAI entity)
    {
        if (Target.GetComponent<iTween>() != null)
        {
            iTween.Stop(Target.gameObject);
        }
        // Both tweens use HitBackTime, so the backward and upward moves run together.
        iTween.MoveBy(Target.gameObject, iTween.Hash("z", -Target.HitBackDistance, "time", Target.HitBackTime, "easeType", iTween.EaseType.easeOutCubic));
        iTween.MoveBy(Target.gameObject, iTween.Hash("y", Target.HitBackHeight, "time", Target.HitBackTime, "easeType", iTween.EaseType.easeOutCubic));
    }

    public override void Execute(IceBirdAI entity)
    {
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.Run") && i <= 0)
        {
            i++;
            Target.m_animator.SetBool("HitBack", false);
            Transform t = Target.transform;
            Vector3 oldPosition = t.position;
            Vector3 oldEulerAngles = t.eulerAngles;
            Target.path = new Vector3[2];
            t.eulerAngles = new Vector3(0, t.eulerAngles.y, 0);
            // Unlike the attack, path[0] is taken from the origin. Both points (100 up and 100
            // forward, then 386 up and 390 forward) depend only on the flattened heading.
            t.position = Vector3.zero;
            t.Translate(0, 100, 100);
            Target.path[0] = t.position;
            t.position = Vector3.zero;
            t.Translate(0, 386, 390);
            Target.path[1] = t.position;

            t.position = oldPosition;
            t.eulerAngles = oldEulerAngles;

            iTween.MoveTo(Target.gameObject, iTween.Hash(
                                                "path", Target.path,
                                                "delay", 1f,
                                                "speed", Target.ReturnFenBianAttackMoveSpeed,
                                                "easetype", iTween.EaseType.linear,
                                                "movetopath", true,
                                                "orienttopath", true,
                                                "oncomplete", "EndFuChongAttack"));
        }
    }
    public override void Exit(IceBirdAI entity)
    {
        i = 0; 
    }
}
