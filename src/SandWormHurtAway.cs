/*
 * Retreat state that follows Hurt. Enter builds a randomised path to one HurtAwayPoint and moves
 * along it over HurtAwayTime, ending in HurtAwayPlayerEnd on the boss. Execute watches the
 * animator and leaves for RunToPlayer or AttackRunToPlayer once Run or RunAttack is reached
 * without a transition in progress.
 */
using UnityEngine;

public class SandWormHurtAway : State<SandWormBossAI>
{
    private Vector3 rootPosition;


    private int pointCount = 3;
    private float pointDeviation = 20f;
    

    
    public override void Enter(SandWormBossAI entity)
    {
        GenerateRandomPath();
        iTween.MoveTo(Target.gameObject,
                    iTween.Hash("path", Target.path, "time", Target.HurtAwayTime,
                        "easetype", iTween.EaseType.linear, "movetopath", false,
                        "orienttopath", true,
                        "oncomplete", "HurtAwayPlayerEnd"));
    }

    public override void Execute(SandWormBossAI entity)
    {
        AnimatorStateInfo asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.Run") && !Target.m_animator.IsInTransition(0))
        {
            Target.GetFSM().ChangeState(Target.GetState(SandWormBossAI.BossState.RunToPlayer));
        }
        if (asi.fullPathHash == Animator.StringToHash("Base Layer.RunAttack") && !Target.m_animator.IsInTransition(0))
        {
            Target.GetFSM().ChangeState(Target.GetState(SandWormBossAI.BossState.AttackRunToPlayer));
            // These resets run after ChangeState, and so after the new state's Enter, and they
            // clear the flags left by the previous charge.
            Target.m_animator.SetBool("AttackSuccess", false);
            Target.m_animator.SetBool("ShouldDown", false);
            Target.m_animator.SetBool("IsAttacked", false);
            Target.attackDetecter.enabled = true;
        }
    }

    private void GenerateRandomPath()
    {
        rootPosition = Target.transform.position;
       
        
            // With pointCount 3 the path has 6 points: the start, three random points, a point 15
            // units before the chosen point on z, and the point itself, so the worm arrives moving
            // toward +z.
            Target.path = new Vector3[pointCount + 3];
            Target.path[0] = rootPosition;

            // randomIndex is declared in the method's scope despite the indent, so the distance
            // lines below use the same chosen point.
            var randomIndex = Random.Range(0, Target.HurtAwayPoint.Length);
            Target.path[pointCount + 1] = Target.HurtAwayPoint[randomIndex].position+new Vector3(0, 0, -15);
            Target.path[pointCount + 2] = Target.HurtAwayPoint[randomIndex].position;


        // Each step is a sixth of the offset to the chosen point, so 60 units on x gives steps of
        // 10, 20 and 30, each plus that point's random x shift.
        float DistanceX = (Target.HurtAwayPoint[randomIndex].position.x - Target.transform.position.x) / (pointCount + 3);
        float DistanceZ = (Target.HurtAwayPoint[randomIndex].position.z - Target.transform.position.z) / (pointCount + 3);

        for (int i = 1; i < pointCount + 1; i++)
        {
            float tempDeviation = Random.Range(-pointDeviation, pointDeviation);

            float x = rootPosition.x + tempDeviation + DistanceX * i;
            float z = rootPosition.z + DistanceZ * i;
            Target.path[i] = new Vector3(x, rootPosition.y, z);

        }
    }
}
