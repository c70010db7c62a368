/*
 * While HP is above 0, checks whether accumulated break-down damage has reached
 * Target.BreakDownDamage. If it has, it resets the counter and sets the hurt-wing animator bool.
 * It then switches to HurtRightWing or HurtLeftWing based on the last hurt position, stops damage
 * accumulation and stops any iTween. Each live call then fades the Shihu images.
 */
using UnityEngine;
using UnityEngine.UI;


public class IceBirdGlobal : State<IceBirdAI>
{
    public IceBirdGlobal()
    { }
    public override void Execute(IceBirdAI entity)
    {
        if (Target.HP <= 0)
        {
            return;
        }
        // A HurtPosition other than Right or Left still resets the counter but changes no state.
        if (Target.m_breakDownDamage >= Target.BreakDownDamage)
        {
            Target.m_breakDownDamage = 0;
            if (Target.lastHurtPosition == IceBirdAI.HurtPosition.Right)
            {
                Target.m_animator.SetBool("HurtRightWing", true);
                Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.HurtRightWing));
                Target.isShouldAddDamage = false;
                if (Target.GetComponent<iTween>() != null)
                {
                    iTween.Stop(Target.gameObject);
                }
            }
            if (Target.lastHurtPosition == IceBirdAI.HurtPosition.Left)
            {
                Target.m_animator.SetBool("HurtLeftWing", true);
                Target.GetFSM().ChangeState(Target.GetState(IceBirdAI.BossState.HurtLeftWing));
                Target.isShouldAddDamage = false;
                if (Target.GetComponent<iTween>() != null)
                {
                    iTween.Stop(Target.gameObject);
                }
            }
        }
        ShiHuShuaiJian();
    }

    /// <summary>
    /// 冰雹会逐渐消失.
    /// </summary>
    private void ShiHuShuaiJian()
    {
        if (Target.isShiHuActive == false)
        {
            return;
        }
        // The fade rate is per second, scaled by frame time. Shihu2 fades first until its alpha
        // reaches 0.1, then Shihu1 fades. When Shihu1 drops below 0.1, both are deactivated and
        // the flag is cleared.
        float fade = Target.ShiHuFallDownSpeed * Time.deltaTime;
        if (Target.Shihu2.color.a > 0.1f)
        {
            Target.Shihu2.color = new Color(Target.Shihu2.color.r, Target.Shihu2.color.g, Target.Shihu2.color.b, Target.Shihu2.color.a - fade);
        }
        else
        {
            Target.Shihu1.color = new Color(Target.Shihu1.color.r, Target.Shihu1.color.g, Target.Shihu1.color.b, Target.Shihu1.color.a - fade);
        }
        if (Target.Shihu1.color.a < 0.1f)
        {
            Target.Shihu1.gameObject.SetActive(false);
            Target.Shihu2.gameObject.SetActive(false);
            Target.isShiHuActive = false;
        }
    }
}
