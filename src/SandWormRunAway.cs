/*
 * Retreat along one of two hand-placed paths, chosen with equal chance. The move lasts RunAwayTime
 * and ends in EndRunAway, which returns the boss to RunToPlayer. Each frame the state stops the
 * tween if life has run out.
 */
using UnityEngine;

public class SandWormRunAway : State<SandWormBossAI>
{
    public override void Enter(SandWormBossAI entity)
    {
        BeginGoToPath();
    }

    public override void Execute(SandWormBossAI entity)
    {
        if (Target.life <= 0)
        {
            if (Target.GetComponent<iTween>() != null)
            {
                iTween.Stop(Target.gameObject);
            }
        }
    }

    
    void BeginGoToPath()
    {
        var randomBase = Random.Range(0, 2);
        if (randomBase == 0)
        {
            // Setting movetopath to true makes iTween first travel to the path's start; the
            // generated paths in the other states begin at the worm's own position instead.
            iTween.MoveTo(Target.gameObject,
                iTween.Hash("path", Target.RunAwayPath1, "time", Target.RunAwayTime,
                    "easetype", iTween.EaseType.linear, "movetopath", true,
                    "orienttopath", true,
                    "oncomplete", "EndRunAway"));
        }
        else
        {
            iTween.MoveTo(Target.gameObject,
                iTween.Hash("path", Target.RunAwayPath2, "time", Target.RunAwayTime,
                    "easetype", iTween.EaseType.linear, "movetopath", true,
                    "orienttopath", true,
                    "oncomplete", "EndRunAway"));
        }
    }
}
