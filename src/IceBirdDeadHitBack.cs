/*
 * Knock-back after death: Enter cancels any running tween and starts two simultaneous tweens that
 * push the boss back by HitBackDistance and up by HitBackHeight over HitBackTime; afterwards,
 * while the DeadRotate clip plays, the boss drops at FallDownSpeed in world space.
 */
using UnityEngine;

public class IceBirdDeadHitBack : State<IceBirdAI>
{
    private AnimatorStateInfo asi;


    public override void Enter(IceBirdAI entity)
    {
        if (Target.GetComponent<iTween>() != null)
        {
            iTween.Stop(Target.gameObject);
        }
        iTween.MoveBy(Target.gameObject, iTween.Hash(
            "z", -Target.HitBackDistance,
            "time", Target.HitBackTime,
            "easeType", iTween.EaseType.easeOutCubic));
        iTween.MoveBy(Target.gameObject, iTween.Hash(
            "y", Target.HitBackHeight,
            "time", Target.HitBackTime,
            "easeType", iTween.EaseType.easeOutCubic));
    }


    public override void Execute(IceBirdAI entity)
    {
        asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.DeadRotate"))
        {
            Target.transform.Translate(0f, -Target.FallDownSpeed * Time.deltaTime, 0f, Space.World);
        }
    }
}
