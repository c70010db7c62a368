/*
 * Trigger on the boss's attack bone that records what touched it so the boss states can poll it. A
 * bullet sets isAttacked, stores its transform, plays a hit sound and applies double damage, and
 * the player sets isPlayer. The states clear these flags and switch enabled themselves.
 */
using UnityEngine;
using PathologicalGames;

public class SandWormAttackDetect : MonoBehaviour {



    [HideInInspector]
    public bool isAttacked;
    [HideInInspector]
    public bool isPlayer;
    public Transform otherTransform;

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

    void OnTriggerEnter(Collider other)
    {
        // Unity still sends OnTriggerEnter to a disabled behaviour, so this check is what makes
        // enabled turn detection off.
        if (enabled == false)
        {
            return;
        }
        if (other.gameObject.tag == "Bullet")
        {
            isAttacked = true;
            otherTransform = other.gameObject.transform;

            audioPool.Spawn("BossIsAttacked");

            XcPlayerBulletBase bullet = other.GetComponent<XcPlayerBulletBase>();
            swba.ApplyPenetrateDoubleDamage(m_PlayerAttack, bullet.Damage);
            bullet.Dead();

        }
        if (other.gameObject.tag == "Player")
        {
            isPlayer = true;
        }
        
    }
}
