/*
 * A relocation state. After a 1.2 s wait it picks a random sniper point other than the last one,
 * plays the pose animation, and lob-jumps the boss there, passing ChangeStateToGuiDiSheJi as the
 * completion callback.
 */
using UnityEngine;
using PathologicalGames;

public class JuJiShouZhenDiZhuanYi : State<JuJiShouAI>
{
    private float m_timer = 1.2f;
    private int i = 0;
    
    public override void Enter(JuJiShouAI entity)
    {
        m_timer = 1.2f;
        i = 0;
    }

    public override void Execute(JuJiShouAI entity)
    {
        m_timer -= Time.deltaTime;

        // i guards the jump so it starts only once per entry into the state.
        if (m_timer > 0 || i > 0)
        {
            return;
        }

        int pointIndex = Random.Range(0, Target.JuJiPoints.childCount);
        Vector3 pos = Target.JuJiPoints.GetChild(pointIndex).position;
        // Rerolling excludes the previously used point, so consecutive jumps land in different
        // places.
        while (pos == Target.LastJuJiPosition)
        {
            pointIndex = Random.Range(0, Target.JuJiPoints.childCount);
            pos = Target.JuJiPoints.GetChild(pointIndex).position;
        }
        Target.CanYing.isStart = true;
        Target.m_animator.Play(Animator.StringToHash("Base Layer.Pose"),0,0f);
        Target.LastJuJiPosition = pos;
        // The jump container is placed at the boss's position before the boss is parented under
        // it.
        Target.JumpContainer.transform.position = Target.transform.position;
        Target.transform.SetParent(Target.JumpContainer.transform);
        Target.JumpToSomePosition(pos,Target.PoseLobTime,Target.lobHeight,"ChangeStateToGuiDiSheJi");
        i++;
    }
}
