/*
 * Approach state. Enter builds a path from the boss through three randomised points to one attack
 * point and moves along it over ToPlayerUseTime, after which ToPlayerEnd on the boss sets
 * ShouldAttack and switches to Attack. Execute only handles death by setting Dead and stopping the
 * move.
 */
using UnityEngine;

public class SandWormRunToPlayer : State<SandWormBossAI>
{
    private Vector3 rootPosition;

    private int pointCount = 3;
    private float pointDeviation = 20f;

    public override void Enter(SandWormBossAI entity)
    {
        GenerateRandomPath();
        iTween.MoveTo(Target.gameObject,
            iTween.Hash("path", Target.path, "time", Target.ToPlayerUseTime,
                "easetype", iTween.EaseType.linear, "movetopath", false,
                "orienttopath", true,
                "oncomplete", "ToPlayerEnd"));
    }

    public override void Execute(SandWormBossAI entity)
    {
        if (Target.life <= 0)
        {
            Target.m_animator.SetBool("Dead", true);
            if (Target.GetComponent<iTween>() != null)
            {
                iTween.Stop(Target.gameObject);
            }
            
        }
    }

    private void GenerateRandomPath()
    {
        rootPosition = Target.transform.position;
        Target.path = new Vector3[pointCount+3];
        Target.path[0] = rootPosition;
        var randomIndex = Random.Range(0, Target.AttackPoint.Length);
        // Subtracting (0, 0, -15) puts this point 15 units past the attack point on z, so the last
        // leg runs toward -z.
        Target.path[pointCount + 1] = Target.AttackPoint[randomIndex].position-new Vector3(0, 0, -15);
        Target.path[pointCount + 2] = Target.AttackPoint[randomIndex].position;

        // Each step is a sixth of the offset to the player, not to the attack point; a player 30
        // units away on x gives 5, 10 and 15, each plus a random shift of up to 20.
        float DistanceX = (Target.m_player.position.x - Target.transform.position.x) / (pointCount + 3);
        float DistanceZ = (Target.m_player.position.z - Target.transform.position.z) / (pointCount + 3);

        for (int i = 1; i < pointCount + 1; i++)
        {
            float tempDeviation = Random.Range(-pointDeviation, pointDeviation);
            
            float x = rootPosition.x + tempDeviation+DistanceX*i;
            float z = rootPosition.z + DistanceZ * i;
            Target.path[i] = new Vector3(x,  rootPosition.y, z);
        }
        

    }
}
