/*
 * A pooled grenade that flies straight along its facing while spinning its child body mesh.
 * Initial aims it at the player with a small random offset. It can be shot down through
 * ApplyDamage or can explode on touching the player. Either way it spawns a pooled explosion
 * effect and returns itself to the enemy pool.
 */
using UnityEngine;
using PathologicalGames;

public class JuJiShouSingleShouLei : MonoBehaviour
{
    private SpawnPool m_enemyPool;
    public float MoveSpeed = 20f;
    public float RotateSpeed = 20f;
    private float m_timer;

    [HideInInspector]public float HP = 50f;

    private Transform m_player;
    [HideInInspector]
    public int damage;
    private JuJiShouAI m_boss;

    private Transform body;

    private SpawnPool m_fxPool;
    //爆炸效果
    public GameObject DeadEffect;

    void Awake()
    {
        m_player = GameObject.FindGameObjectWithTag("Player").transform;
        // Only the first child is spun, so the root's travel direction stays fixed.
        body = transform.GetChild(0).transform;
    }

    void Start()
    {
        m_fxPool = PoolManager.Pools["FX"];

        if (m_boss == null)
        {
            GameObject boss = GameObject.FindGameObjectWithTag("Boss");
            if (boss != null)
            {
                m_boss = boss.GetComponent<JuJiShouAI>();
            }
        }

        m_enemyPool = PoolManager.Pools["EnemyPool"];
    }

    void Update()
    {
        body.Rotate(Time.deltaTime * RotateSpeed, 0, 0,Space.Self);
        transform.Translate(0, 0, MoveSpeed * Time.deltaTime, Space.Self);
    }

    public void Initial(float moveSpeed, int ShouLeiHP, int shouLeiDamage, float rotateSpeed)
    {
        HP = ShouLeiHP;
        m_timer = 0f;
        damage = shouLeiDamage;
        MoveSpeed = moveSpeed;
        RotateSpeed = rotateSpeed;
        // Each axis picks independently from the three offsets, giving nine possible aim points
        // within 0.1 units of the player.
        float[] offsets = {0.1f,-0.1f,0 };
        Vector3 aimPoint = m_player.position + new Vector3(offsets[Random.Range(0,3)], offsets[Random.Range(0, 3)], 0f);

        transform.LookAt(aimPoint);
    }

    public void ApplyDamage(int damage)
    {
        // Once HP is below zero, further hits are ignored.
        if(this.HP < 0f)
        {
            return ;
        }
            
        HP -= damage;

        if (HP <= 0f)
        {
            Dead();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The player's damage call takes both the grenade's damage and the boss's att, so the
            // boss must have been found in Start.
            other.GetComponent<XCPlayerController>().ApplyDamage(damage,m_boss.att);
            Dead();
        }
    }

    public void Dead()
    {
        Transform effect = PoolsManagerHelper.InstaniateFromPoolsManager(m_fxPool, DeadEffect);
        effect.position = this.transform.position;
        m_enemyPool.Despawn(transform);
    }
}
