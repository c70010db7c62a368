/*
 * Turns the boss 90 degrees of yaw, left or right at random, by PerRotateAdd per Execute call
 * while moving it forward at RotateMoveSpeed. Over the same steps, it spreads out the return of
 * pitch and roll to level. Target.EndTurn is called once the total reaches targetRotate, and Exit
 * snaps pitch and roll to 0.
 */
using UnityEngine;

public class IceBirdTurn : State<IceBirdAI>
{
    private float PerRotateAdd = 3;
    private float targetRotate = 90;
    private float RotateTotal;
    private float needPer;
    private float perX;
    private float perZ;


    private Transform m_self;
    public IceBirdTurn()
    { }
    public override void Enter(IceBirdAI entity)
    {
        Target.RandomTurn = Random.Range(0, 2);
        RotateTotal = 0;
        // With the defaults, 90 / 3 gives 30 steps, so pitch and roll are each corrected by one
        // thirtieth per step.
        needPer = targetRotate / PerRotateAdd;
        // 获取当前欧拉角
        m_self = Target.transform;
        // Euler angles are reported in the range 0 to 360, so above 180 the shorter way to level
        // is upward toward 360. For example, x = 350 gives perX = 10 / 30.
        if (Target.transform.eulerAngles.x > 180)
        {
            perX = (360 - m_self.eulerAngles.x) / needPer;
        }
        else
        {
            perX = (0 - m_self.eulerAngles.x) / needPer;
        }
        if (Target.transform.eulerAngles.z > 180)
        {
            perZ = (360 - m_self.eulerAngles.z) / needPer;
        }
        else
        {
            perZ = (0 - m_self.eulerAngles.z) / needPer;
        }
    }

    public override void Execute(IceBirdAI entity)
    {
        Vector3 oldE = Target.transform.eulerAngles;
        if (Target.RandomTurn == 1)
        {
            Vector3 newE = oldE + new Vector3(perX, PerRotateAdd, perZ);
            m_self.eulerAngles = newE;
        }
        else
        {
            Vector3 newE = oldE + new Vector3(perX, -PerRotateAdd, perZ);
            m_self.eulerAngles = newE;
        }

        RotateTotal += PerRotateAdd;
        if (RotateTotal >= targetRotate)
        {
            Target.EndTurn();
        }
        m_self.Translate(0, 0, Target.RotateMoveSpeed * Time.deltaTime);
    }

    public override void Exit(IceBirdAI entity)
    {
        m_self.eulerAngles = new Vector3(0, m_self.eulerAngles.y, 0);
    }
}
