/*
 * Sits on a boss hit collider marked with an AttackPosition and turns trigger contacts into damage
 * in both directions. Player bullets hurt the boss through IceBirdAI. While the boss's
 * isDamageToPlayer flag is set, touching the player either lands a dash hit or, once isGoDie is
 * set, ends the fight with the death explosion. The boss reference is found by tag in Start and
 * looked up again two seconds later if it was missing.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class IceBirdAttackDetecter : MonoBehaviour
{
    private IceBirdAI iba;
    public IceBirdAI.HurtPosition AttackPosition;
    private SpawnPool audioPool;
    private int m_playerATT;


    private void Start()
    {
        GameObject boss = GameObject.FindGameObjectWithTag("Boss");
        if (boss != null)
        {
            iba = boss.GetComponent<IceBirdAI>();
        }
        StartCoroutine(SureGetIBA());
        audioPool = PoolManager.Pools["Audio"];
        // The attack value comes from the loaded config as a string and is parsed once here.
        m_playerATT = int.Parse(LoadXmlInitialManager.instance.att);
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Bullet")
        {
            XcPlayerBulletBase bullet = other.GetComponent<XcPlayerBulletBase>();
            // Bullets deal doubled, armour-ignoring damage while either wing-hurt state is
            // current.
            if (iba.GetFSM().GetCurrentState() == iba.GetState(IceBirdAI.BossState.HurtLeftWing) || iba.GetFSM().GetCurrentState() == iba.GetState(IceBirdAI.BossState.HurtRightWing))
            {
                iba.ApplyPenetrateDoubleDamage(m_playerATT, bullet.Damage, AttackPosition);
            }
            else
            {
                iba.ApplyDamage(m_playerATT, bullet.Damage, bullet.Penetrate, AttackPosition);
            }
            bullet.Dead();
            audioPool.Spawn("IceBirdIsAttackedFanKui");
        }
        if (other.gameObject.tag == "Player" && iba.isDamageToPlayer)
        {
            // Death dash: damages the player, spawns explosions at both positions, hides the boss
            // and reports the kill only if GameManager's HP rate is above zero.
            if (iba.isGoDie)
            {
                iba.m_player.GetComponent<XCPlayerController>().ApplyDamage(iba.DeadDashDamage, iba.att);
                GameManager.instance.isShouldShakeScreen = true;
                iba.isDamageToPlayer = false;
                Instantiate(iba.BoomDeadEffectBack, iba.m_player.position, Quaternion.identity);
                Instantiate(iba.BoomDeadEffectFront, iba.transform.position, Quaternion.identity);
                AudioSource.PlayClipAtPoint(iba.BoomDeadAudio, iba.transform.position);
                iba.gameObject.SetActive(false);
                if (GameManager.instance.GetHpRate() > 0f)
                {
                    iba.Complete();
                }
            }
            else
            {
                iba.m_player.GetComponent<XCPlayerController>().ApplyDamage(iba.DashDamage, iba.att);
                GameManager.instance.isShouldShakeScreen = true;
                // Cleared at once so the same dash cannot hit twice; one second later FuChongToRun
                // is set, and EndFuChongAttack clears it again.
                iba.isDamageToPlayer = false;
                StartCoroutine(StartShanChiBang());
            }
        }
    }


    private IEnumerator SureGetIBA()
    {
        yield return new WaitForSeconds(2f);
        if (iba == null)
        {
            iba = GameObject.FindGameObjectWithTag("Boss").GetComponent<IceBirdAI>();
        }
    }


    private IEnumerator StartShanChiBang()
    {
        yield return new WaitForSeconds(1f);
        iba.m_animator.SetBool("FuChongToRun", true);
    }
}
