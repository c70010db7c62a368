/*
 * An explosive bullet that falls with growing gravity. Each frame Move steps it forward, drops it
 * by the current gravity and raycasts ahead and downward; a forward hit takes precedence over the
 * downward one. Hitting an Enemy or the Ground ends it. Dead then damages every Enemy-tagged
 * collider within Radius by ExplosionDamage before despawning, with the same isDead guard and
 * trail handling as the base.
 */
using UnityEngine;

public class XcPlayerExplosionBullet : XcPlayerBulletBase {

    /// <summary>
    /// Gravity grows by ReduceSpeed each frame, not each second, until it reaches GravityMax: 10
    /// reaches 30 after 10 frames in steps of 2.
    /// </summary>
    public float Radius = 10.0f;
    public int ExplosionDamage = 6;
    public float Gravity = 10;
    public float ReduceSpeed = 2.0f;
    public float GravityMax = 30;
    private float oriGravity;
    private Vector3 newPostion;
    public float GroundDistance;
    /// <summary>
    /// Measures how far one forward step changes height at the current orientation by moving,
    /// reading y and moving back. The result depends on Time.deltaTime in that frame: a step that
    /// rises by 0.5 sets GroundDistance to 0.5. It also records the starting gravity.
    /// </summary>
    protected override void ExtraInitial()
    {
        oriGravity = Gravity;
        Vector3 oriPos = transform.position;
        transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
        GroundDistance = transform.position.y - oriPos.y;
        transform.position = oriPos;
    }
    public override void Dead()
    {
        
        if (isDead == true)
        {
            return;
        }
        if (tr != null)
        {
            tr.time = 0f;
        }
        // Move has already snapped the bullet to the hit point, so the blast centres on the
        // impact.
        Collider[] colliders = Physics.OverlapSphere(transform.position, Radius);
        for (int i = 0; i < colliders.Length; i++)
        {
            GameObject enemy = colliders[i].gameObject;
            if (enemy.tag == "Enemy")
            {
                // Ordinary enemies and boss parts alike (see Hurt); one also hit directly receives both
                // Damage and ExplosionDamage.
                Hurt(enemy, ExplosionDamage);
            }
        }
        
        bulletPool.Despawn(gameObject.transform);
        m_MaxLiveTimer = MaxLiveTime;
        if (BoomEffect != null)
        {
            Instantiate(BoomEffect, transform.position, Quaternion.identity);
        }
        isDead = true;
    }
    protected override void Move()
    {

        float deltaMoveSpeed = Time.deltaTime * MoveSpeed;
        // Downward distance applied this frame; it also lengthens the downward ray.
        float deltaGravity = Time.deltaTime * Gravity;
        //发射一条射线
        RaycastHit raycastHit = new RaycastHit();
        RaycastHit downRaycastHit = new RaycastHit();
        bool isRayCast = false;
        bool isDownRayCast = false;
        if (isRayCastDetection)
        {
            isRayCast = Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out raycastHit, deltaMoveSpeed);
            // The downward ray reaches GroundDistance plus this frame's drop, so ground the bullet
            // is about to fall through is caught.
            isDownRayCast = Physics.Raycast(transform.position, -Vector3.up, out downRaycastHit, GroundDistance + deltaGravity);
        }

        transform.Translate(Vector3.forward * deltaMoveSpeed);
        newPostion = transform.position;
        // The drop is applied in world space after the local forward step.
        transform.position = new Vector3(newPostion.x, newPostion.y - deltaGravity, newPostion.z);
        if (Gravity < GravityMax)
        {
            Gravity += ReduceSpeed;
        }
        if (isRayCast)
        {
            GameObject CollisionObject = raycastHit.collider.gameObject;
            if (CollisionObject.CompareTag("Enemy"))
            {
                Hurt(CollisionObject, Damage);
                transform.position = raycastHit.point;
                Dead();
            }
            if (CollisionObject.CompareTag("Ground"))
            {
                transform.position = raycastHit.point;
                Dead();
            }
        }
        else if (isDownRayCast)
        {
            GameObject CollisionObject = downRaycastHit.collider.gameObject;
            if (CollisionObject.CompareTag("Enemy"))
            {
                Hurt(CollisionObject, Damage);
                transform.position = downRaycastHit.point;
                Dead();
            }
            if (CollisionObject.CompareTag("Ground"))
            {
                transform.position = downRaycastHit.point;
                Dead();
            }
        }
        
    }
    /// <summary>
    /// As XcPlayerBulletBase's hit: an ordinary enemy takes the damage with Penetrate, anything else
    /// (a boss part) the one-argument ApplyDamage message.
    /// </summary>
    private void Hurt(GameObject enemy, int damage)
    {
        XCBaseEnemyController bec = enemy.GetComponent<XCBaseEnemyController>();
        if (bec == null)
            enemy.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        else
            bec.ApplyDamage(damage, Penetrate);
    }
    /// <summary>
    /// After the base clears isDead and schedules the trail, sets Gravity back to the value
    /// ExtraInitial recorded.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        Gravity = oriGravity;

    }
}
