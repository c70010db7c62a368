/*
 * Handles bullet hits while the attack detector sad is switched off. It spawns a spark and the
 * BossInvicinble sound at the bullet, applies armour-reduced damage through ApplyDamage and
 * consumes the bullet. While sad is enabled it returns early and leaves the bullet alone.
 */
using UnityEngine;
using PathologicalGames;

public class SandWormSparkEffect : MonoBehaviour {
    
    public SandWormAttackDetect sad;

    private SpawnPool m_fxPool;
    private SpawnPool m_audioPool;

    public SandWormBossAI swba;
    private int m_PlayerAttack;
    void Start()
    {
        m_fxPool = PoolManager.Pools["FX"];
        m_audioPool = PoolManager.Pools["Audio"];

        m_PlayerAttack = int.Parse(LoadXmlInitialManager.instance.att);
    }


    void OnTriggerEnter(Collider other)
    {
        if (sad.enabled == true)
        {
            return;
        }
        if (other.gameObject.tag == "Bullet")
        {
            m_fxPool = PoolManager.Pools["FX"];
            m_audioPool = PoolManager.Pools["Audio"];

            Transform fxTF = m_fxPool.Spawn("Effect_sprak");
            m_audioPool.Spawn("BossInvicinble");

            fxTF.position = other.gameObject.transform.position;

            XcPlayerBulletBase bullet = other.GetComponent<XcPlayerBulletBase>();
            swba.ApplyDamage(m_PlayerAttack, bullet.Damage, bullet.Penetrate);
            bullet.Dead();
        }
        

    }
}
