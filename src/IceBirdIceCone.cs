/*
 * Ice cone projectile returned to the EnemyPool when it dies. Initial aims it near the player and
 * sets its HP, damage, acceleration and spin. Once isRun is set, it flies forward and speeds up by
 * Acceleration each whole second. It dies when ApplyDamage takes HP to 0 or below, or when it
 * touches the Player; it then spawns a crash sound and an ice effect and despawns.
 */
using UnityEngine;
using PathologicalGames;
public class IceBirdIceCone : MonoBehaviour
{

    private SpawnPool m_enemyPool;
    private SpawnPool m_AudioPool;
    private SpawnPool m_FxPool;
    #region 外部数据
    [HideInInspector]
    public float HP = 50;
    [HideInInspector]
    public bool isRun;
    [HideInInspector]
    public float Acceleration;
    #endregion
    private float m_timer;
    private float m_velocity;
    private float m_rotateSpeed;
    private float m_HP;
    private Transform m_player;
    [HideInInspector]
    public int damage;
    private IceBirdAI m_boss;

    void Awake()
    {
        m_player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Use this for initialization
    void Start()
    {
        m_enemyPool = PoolManager.Pools["EnemyPool"];
        m_AudioPool = PoolManager.Pools["Audio"];
        m_FxPool = PoolManager.Pools["FX"];
        if (m_boss == null)
        {
            GameObject boss = GameObject.FindGameObjectWithTag("Boss");
            if (boss != null)
            {
                m_boss = boss.GetComponent<IceBirdAI>();
            }
        }
    }

    void Update()
    {
        if (isRun)
        {
            m_timer += Time.deltaTime;
            // Velocity steps up once per second instead of rising smoothly. For example,
            // Acceleration 2 gives 2, then 4, then 6 units per second.
            if (m_timer >= 1)
            {
                m_timer = 0;
                m_velocity += Acceleration;
            }
            transform.Translate(0, 0, m_velocity * Time.deltaTime);
        }
        transform.Rotate(0, 0, Time.deltaTime * m_rotateSpeed);
    }

    public void Initial(float aspeed, int IceConeHP, int dg, float rspeed)
    {
        isRun = false;
        HP = IceConeHP;
        Acceleration = aspeed;
        m_timer = 0;
        m_velocity = Acceleration;
        damage = dg;
        m_rotateSpeed = rspeed;

        // 冰锥目标位置以目标为中心的 -0.1到0.1的范围
        float[] aim = { 0.1f, -0.1f, 0f };
        Vector3 AimPosition = m_player.position + new Vector3(aim[Random.Range(0, 3)], aim[Random.Range(0, 3)], 0);
        transform.LookAt(AimPosition);
    }

    public void ApplyDamage(int damage)
    {
        // A cone with HP already at 0 or below ignores further damage, so this path reaches Dead
        // only once per life.
        if (HP <= 0)
        {
            return;
        }
        HP -= damage;
        if (HP <= 0)
        {
            Dead();
        }
    }

    private void Dead()
    {
        m_AudioPool.Spawn("IceConeCrash");
        Transform t = m_FxPool.Spawn("Effect_ice");
        // The effect is placed 10 units ahead along the cone's facing before the cone despawns.
        transform.Translate(0, 0, 10);
        t.position = transform.position;

        m_enemyPool.Despawn(transform);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.GetComponent<XCPlayerController>().ApplyDamage(damage, m_boss.att);
            Dead();
        }
    }
}
