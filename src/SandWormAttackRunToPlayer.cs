/*
 * Charge state. Enter builds a randomised path from the boss through an attack point to the
 * player's spot and past it, moves along it over AttackToPlayerUseTime and arms the detector.
 * Execute reacts to the first hit or contact, and EndRunAttack on the boss runs when the path
 * finishes.
 */
using UnityEngine;

public class SandWormAttackRunToPlayer : State<SandWormBossAI>
{
    private Vector3 rootPosition;
    private AnimatorStateInfo asi;

    /// <summary>
    /// Number of randomised waypoints placed between the start point and the fixed end points.
    /// </summary>
    private int pointCount = 3;
    /// <summary>
    /// Each middle waypoint is shifted on x by up to this many units either way.
    /// </summary>
    private float pointDeviation = 20f;

    public override void Enter(SandWormBossAI entity)
    {
        GenerateRandomPath();
        iTween.MoveTo(Target.gameObject,
                iTween.Hash("path", Target.path, "time", Target.AttackToPlayerUseTime,
                    "easetype", iTween.EaseType.linear, "movetopath", false,
                    "orienttopath", true,
                    "oncomplete", "EndRunAttack"));
        Target.attackDetecter.enabled = true;
        Target.attackDetecter.isPlayer = false;
        Target.attackDetecter.isAttacked = false;
    }

    public override void Execute(SandWormBossAI entity)
    {
        if (Target.attackDetecter.enabled == true)
        {
            if (Target.attackDetecter.isAttacked == true)
            {
                Target.attackDetecter.enabled = false;
                Target.attackDetecter.isAttacked = false;
                Target.m_animator.SetBool("IsAttacked", true);
                Target.FlyBlood(Target.attackDetecter.otherTransform);
                // A bullet hit pauses the path tween and counts the hit. RunHurtEnd later resumes
                // the tween, or, once DownGroundTIme hits are reached, stops it and sets
                // ShouldDown.
                iTween.Pause(Target.gameObject);
                Target.m_attackTimer++;
            }
            else if (Target.attackDetecter.isPlayer == true)
            {
                // Player contact deals HorizontalAttackDamage once, because switching the detector
                // off stops the damage from repeating on later frames.
                Target.m_player.GetComponent<XCPlayerController>().ApplyDamage(Target.HorizontalAttackDamage, Target.att);
                GameManager.instance.isShouldShakeScreen = true;
                Target.attackDetecter.enabled = false;
                Target.attackDetecter.isPlayer = false;
            }
        }
    }

    private void GenerateRandomPath()
    {
        rootPosition = Target.transform.position;
        
            // With pointCount 3 the path has 7 points: the start, three random points, the attack
            // point, the player's x and z at that attack point's height, and that last point moved
            // 30 units back on z.
            Target.path = new Vector3[pointCount + 4];
            Target.path[0] = rootPosition;
            var randomIndex = Random.Range(0, Target.AttackPoint.Length);
            Target.path[pointCount + 1] = Target.AttackPoint[randomIndex].position;
            Target.path[pointCount + 2] = new Vector3(Target.m_player.position.x, Target.AttackPoint[randomIndex].position.y,
                Target.m_player.position.z);
            Target.path[pointCount + 3] = Target.path[pointCount + 2] + new Vector3(0, 0, -30);

        // Each step is a seventh of the offset to the player, so the random points cover only the
        // first 3/7 of the way before the path jumps to the attack point; a player 70 units away
        // on z gives z steps of 10, 20 and 30.
        float DistanceX = (Target.m_player.position.x - Target.transform.position.x) / (pointCount + 4);
        float DistanceZ = (Target.m_player.position.z - Target.transform.position.z) / (pointCount + 4);

        for (int i = 1; i < pointCount + 1; i++)
        {
            float tempDeviation = Random.Range(-pointDeviation, pointDeviation);
           
            // Only x gets the random shift, and every middle point keeps the start height.
            float x = rootPosition.x + tempDeviation + DistanceX*i;
            float z = rootPosition.z + DistanceZ * i;
            Target.path[i] = new Vector3(x, rootPosition.y, z);
            
        }
    }
}
