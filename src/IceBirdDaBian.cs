/*
 * Pooled projectile thrown by the boss. Initial resets it and aims it at the player, the boss's
 * coroutine sets isRun to launch it, and Update then flies it forward at a speed that rises in
 * steps while it spins. It leaves through Dead, either when damage drains its HP or when it
 * touches the player, in which case it also hurts the player and starts the boss's Shihu overlay.
 */
using PathologicalGames;
using UnityEngine;

public class IceBirdDaBian : MonoBehaviour
{
    private SpawnPool m_enemyPool;
    private SpawnPool m_FxPool;
    [HideInInspector]
    public bool isRun;
    [HideInInspector]
    public float Acceleration;
    [HideInInspector]
    public float HP = 50f;
    private float m_timer;
    private float m_velocity;
    private float m_rotateSpeed;
    private float m_HP;
    private Transform m_player;
    [HideInInspector]
    public int damage;
    private IceBirdAI m_boss;


    private void Awake()
    {
        m_player = GameObject.FindGameObjectWithTag("Player").transform;
        GameObject boss = GameObject.FindGameObjectWithTag("Boss");
        if (boss != null)
        {
            m_boss = boss.GetComponent<IceBirdAI>();
        }
    }


    private void Start()
    {
        m_enemyPool = PoolManager.Pools["EnemyPool"];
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


    private void Update()
    {
        if (isRun)
        {
            m_timer += Time.deltaTime;
            // Speed rises in steps once per full second: with Acceleration 5 it flies at 5, then
            // 10, then 15 units per second.
            if (m_timer >= 1f)
            {
                m_timer = 0f;
                m_velocity += Acceleration;
            }
            transform.Translate(0f, 0f, m_velocity * Time.deltaTime);
        }
        // The spin is applied even before launch.
        transform.Rotate(0f, 0f, Time.deltaTime * m_rotateSpeed);
    }


    /// <summary>
    /// Resets every field that a reused pool instance would carry over; the second argument fills
    /// HP.
    /// </summary>
    public void Initial(float aspeed, int IceConeHP, int dg, float rspeed)
    {
        isRun = false;
        HP = IceConeHP;
        Acceleration = aspeed;
        m_timer = 0f;
        m_velocity = Acceleration;
        damage = dg;
        m_rotateSpeed = rspeed;
        float[] aim = new float[3]
        {
            0.1f,
            -0.1f,
            0f
        };
        // The x and y offsets are each picked independently from 0.1, -0.1 or 0.
        Vector3 aimPosition = m_player.position + new Vector3(aim[UnityEngine.Random.Range(0, 3)], aim[UnityEngine.Random.Range(0, 3)], 0f);
        transform.LookAt(aimPosition);
    }


    public void ApplyDamage(int damage)
    {
        // Once HP is zero or less Dead has already run from the check below, and further hits are
        // ignored.
        if (HP <= 0f)
        {
            return;
        }
        HP -= damage;
        if (HP <= 0f)
        {
            Dead();
        }
    }


    private void Dead()
    {
        Transform effect = m_FxPool.Spawn("Effect_feces");
        effect.position = transform.position;
        m_boss.PlayDaBianAudio(1f);
        m_enemyPool.Despawn(transform);
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.GetComponent<XCPlayerController>().ApplyDamage(damage, m_boss.att);
            m_boss.ShiHuBegin();
            Dead();
        }
    }
}
