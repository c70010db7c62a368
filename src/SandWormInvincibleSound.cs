/*
 * Trigger on a part of the boss that, for each bullet, plays the BossInvicinble sound and a spark
 * at the bullet. It then passes the bullet's damage and penetration to ApplyDamage, where armour
 * may cut the damage to a tenth, and consumes the bullet.
 */
using UnityEngine;
using PathologicalGames;

public class SandWormInvincibleSound : MonoBehaviour {

    private SpawnPool audioPool;
    private SpawnPool fxPool;

    public SandWormBossAI swba;
    private int m_PlayerAttack;

    // Use this for initialization
    void Start()
    {
        audioPool = PoolManager.Pools["Audio"];
        fxPool = PoolManager.Pools["FX"];

        m_PlayerAttack = int.Parse(LoadXmlInitialManager.instance.att);
    }

    /// <summary>
    /// There is no enabled check here, so bullets are handled even while this component is
    /// disabled.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Bullet")
        {
            audioPool.Spawn("BossInvicinble");

            Transform fxTF = fxPool.Spawn("Effect_sprak");
            fxTF.position = other.gameObject.transform.position;

            XcPlayerBulletBase bullet = other.GetComponent<XcPlayerBulletBase>();
            swba.ApplyDamage(m_PlayerAttack, bullet.Damage, bullet.Penetrate);
            bullet.Dead();

        }

    }
}
