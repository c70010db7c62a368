/*
 * A pooled airship shell that steers toward one of two fixed points: where the player stood when
 * it was fired, or a random point on a half-circle around the player. Initial resets the per-shot
 * state and calls ExtraInitial to choose the target. Move steers toward that point after the base
 * movement, and a shell aimed away from the player dies when it comes near the ground. Dead
 * returns the shell to the enemy pool once, spawns a pooled blast, and collapses the trail, which
 * OnEnable restores shortly after the shell is reused.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class XCAirShipBullet : XCEnemyBulletBase 
{
    private Vector3 m_lockPosition;
    private bool isLockPlayer = false;
    public int Attack;
    protected bool isDead;

    public float RotateSpeed = 10f;

    public TrailRenderer tr;
    protected float trTime;

    protected SpawnPool bulletPool;
    protected string PoolName = "EnemyPool";
    protected SpawnPool FxPool;

    void Start()
    {
        bulletPool = PoolManager.Pools[PoolName];
        FxPool = PoolManager.Pools["FX"];
        if (tr == null)
        {
            tr = GetComponent<TrailRenderer>();
        }
        if (tr != null)
        {
            trTime = tr.time;
        }
    }

    //实例初始化函数
    protected override void ExtraInitial()
    {
        Vector3 playerPos = m_Player.transform.position;
        float random = UnityEngine.Random.Range(1f, 100f);
        // A roll from 1 to 100 at or below AttackToPlayerRate×100 locks onto the player, so a rate
        // of 0.3 locks on in roughly 30% of shots.
        if (random <= AttackToPlayerRate * 100)
        {
            m_lockPosition = playerPos;
            isLockPlayer = true;
        }
        else
        {
            float r = UnityEngine.Random.Range(0f, 10f);
            int side = UnityEngine.Random.Range(0, 2);
            // r in 0–10 and z = ±√(100 − r²) put the miss point on a radius-10 half-circle on the
            // player's +x side, 3 units lower. For example, r = 6 gives z = ±8.
            float z = Mathf.Sqrt(100 - r * r);
            if (side == 0)
            {
                z = -z;
            }
            m_lockPosition = new Vector3(playerPos.x + r, playerPos.y - 3f, playerPos.z + z);
        }
    }

    protected override void ExtraUpdateAction()
    {
        if (isLockPlayer == true)
        {
            return;
        }
        // Only shells aimed away from the player look for Ground colliders within 2.7 units.
        Collider[] hitColliders = Physics.OverlapSphere(transform.position,2.7f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i].gameObject.CompareTag("Ground"))
            {
                 this.Dead();
            }
        }
    }

    protected override void Move()
    {
        base.Move();

        float rotateSpeed = RotateSpeed;
        // Below 7 on m_MaxLiveTimer the turn rate becomes 100. The blend factor then exceeds 1 at
        // normal frame rates, and since Lerp clamps it, the shell faces its target at once.
        if (m_MaxLiveTimer < 7f)
        {
            rotateSpeed = 100f;
        }
        Quaternion fromRotation = transform.rotation;
        transform.LookAt(m_lockPosition);
        Quaternion lookRotation = transform.rotation;
        // The blend factor is deltaTime times the turn rate, so at 10 and 60 fps it is about 0.17
        // per frame.
        transform.rotation = Quaternion.Lerp(fromRotation, lookRotation, Time.deltaTime * rotateSpeed);
    }

    public virtual void OnEnable()
    {
        if (tr != null)
        {
            StartCoroutine(OpenTrailRenderer());
        }
    }

    public override void Dead()
    {
        if (tr != null)
        {
            // The trail is collapsed before the isDead check, so even a repeated call clears it.
            tr.time = 0;
        }
        if (isDead == true)
        {
            return;
        }
        bulletPool.Despawn(this.transform);
        if (BoomEffect != null)
        {
            Transform effect = FxPool.Spawn(BoomEffect.name);
            effect.position = this.transform.position;
        }
        isDead = true;
    }

    /// <summary>
    /// isDead is cleared here, so a reused shell can be despawned again.
    /// </summary>
    public void Initial(int att, int damage, float AttackPlayerRate)
    {
        EnemyAttack = att;
        Damage = damage;
        AttackToPlayerRate = AttackPlayerRate;
        m_MaxLiveTimer = MaxLiveTime;
        isLockPlayer = false;
        isDead = false;
        ExtraInitial();
    }

    IEnumerator OpenTrailRenderer()
    {
        // The trail length saved in Start is restored 0.02 s after enabling, undoing the zero set
        // by Dead.
        yield return new WaitForSeconds(0.02f);
        tr.time = trTime;
    }
}
