/*
 * State for the boss's airborne grenade phase. The boss rises to the first fly point, then moves
 * between fly points in child order with iTween, firing single grenades on a timer while the
 * boss's grenade flag is set. The counter i sequences the phase: 0 waits for the Fly animation to
 * start the climb, 1 issues the first move, and higher values run the timed move cycle. Enough
 * accumulated hit damage, or zero life, sends the boss to the fall-down state once it is not
 * mid-move. Exit resets the flight flags and animator bools.
 */
using UnityEngine;

public class JuJiShouNormalDiuShouLei :State<JuJiShouAI>
{
    private float m_timer;

    private float UpTime = 2f;
    private int index;
    private int i;
    private float m_fireTimer;
    
    public override void Enter(JuJiShouAI entity)
    {
        Target.m_animator.SetBool("ShouldFly", true);
        i = 0;
        index = 0;
        // Hit damage starts accumulating from zero on entry, and the fall-down check compares it
        // against JujiShouFallDownDamage.
        Target.m_isShouldAddHitDamage = true;
        Target.m_HitBackDamageTimer = 0f;
        m_fireTimer = 0f;
    }

    public override void Execute(JuJiShouAI entity)
    {
        // The state change waits until isMoveOnTheSky is false, and the rest of this method still
        // runs in the same frame.
        if (Target.m_HitBackDamageTimer >= Target.JujiShouFallDownDamage || Target.life <= 0f)
        {
            if (!Target.isMoveOnTheSky)
            {
                Target.m_animator.SetBool("FallDown", true);
                Target.m_HitBackDamageTimer = 0f;
                Target.m_isShouldAddHitDamage = false;
                Target.GetFSM().ChangeState(Target.GetState(JuJiShouAI.BossState.JuJiShouFallDown));
            }
        }
        Target.m_asi = Target.m_animator.GetCurrentAnimatorStateInfo(0);
        Target.transform.LookAt(Target.m_player);
        if (Target.isUp == false)
        {
            // The climb starts only once, when the base layer is fully in Fly and not blending
            // into it. iTween calls CanYingBegin at the start and IsUpOver at the end on the boss
            // object.
            if(Target.m_asi.fullPathHash == Animator.StringToHash("Base Layer.Fly") && !Target.m_animator.IsInTransition(0)&& i == 0)
            {
                i ++;
                iTween.MoveTo(Target.gameObject, iTween.Hash("y", Target.FlyPoints.GetChild(0).position.y, "time", UpTime, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "IsUpOver", "onstart" ,"CanYingBegin"));
            }
            return;
        }

        // The first move skips ahead one point if the boss is already within 30 units of the
        // current one, wrapping past the last child back to 0.
        if(i == 1)
        {
            if (Vector3.Distance(Target.FlyPoints.GetChild(index).position, Target.transform.position) < 30f)
            {
                index++;
                if (index >= Target.FlyPoints.childCount)
                {
                   index = 0;
                }
            }
            Target.CanYing.isStart = true;
            iTween.MoveTo(Target.gameObject, iTween.Hash("position", Target.FlyPoints.GetChild(index).position, "time", UpTime, "delay", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "oncomplete", "NormalToFlyPointOver"));
            i++;
            // Setting m_timer to -UpTime makes the next move wait UpTime plus
            // JuJiShouDiuShouLeiRate. With UpTime 2 and a rate of 3, the next move comes 5 s
            // later.
            m_timer = -UpTime;
            Target.m_isShouldAddHitDamage = true;
            Target.m_HitBackDamageTimer = 0f;
        }
        else
        {
            m_timer += Time.deltaTime;
            if (m_timer >= Target.JuJiShouDiuShouLeiRate)
            {
                m_timer = -UpTime;
                // Later moves always advance one fly point and wrap to the first after the last.
                index++;
                if (index >= Target.FlyPoints.childCount)
                {
                    index = 0;
                }
                Target.CanYing.isStart = true;
                m_fireTimer = 0f;
                iTween.MoveTo(Target.gameObject, iTween.Hash("position", Target.FlyPoints.GetChild(index).position, "time", UpTime, "easetype", iTween.EaseType.easeOutExpo, "onstart", "MoveBeginSec", "oncomplete", "NormalToFlyPointOver"));
            }
        }

        // Grenades fire every JuJiShouNormalDiuShouLeiRate seconds while the flag is set.
        // m_fireTimer resets on each move, so the first grenade after a move waits a full
        // interval.
        if (Target.m_isShouldDiuShouLei)
        {
            m_fireTimer += Time.deltaTime;
            if (m_fireTimer >= Target.JuJiShouNormalDiuShouLeiRate)
            {
                m_fireTimer = 0;
                Target.GenerateSingleShouLei();
            }
        }
    }

    public override void Exit(JuJiShouAI entity)
    {
        Target.isUp = false;
        Target.m_animator.SetBool("ShouldOnTheSky", false);
        Target.m_animator.SetBool("ShouldFly", false);
        Target.m_isShouldDiuShouLei = false;
        Target.isMoveOnTheSky = true;
    }
}
