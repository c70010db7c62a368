/*
 * An enemy airship that flies straight ahead and turns a cannon part toward the player every
 * frame. It fires pooled bullets from the cannon when close enough to a reference point derived
 * from the player. Two seconds after initialization, CalibrationTarget fixes that point from the
 * ship's heading, keeping the ship's own x or z so the distance ignores sideways offset. Fire
 * refreshes that distance each time it runs. After the first shot, RotateBack turns the ship
 * toward the point whenever the distance exceeds RangeDistance, changing only its yaw.
 */
using UnityEngine;
using System.Collections;

public class XCAirShipController : XCBaseEnemyController 
{
    public GameObject Bullet;
    public float CannoRotateSpeed = 40f;
    public Transform Canno;
    public float LiveTime = 50f;

    //checkout if the airship has fire
    protected bool isFireOnce;

    public float RangeDistance = 100f;
    protected Vector3 m_distanceTargetTransformPosition;
    protected float Horizontaldistance;
    protected bool isRotateToPlayer = false;

    protected override void ExtraInitial()
    {
        if (Canno == null)
        {
            // Falls back to a child named polySurface1 when no cannon is assigned.
            Canno = this.transform.Find("polySurface1");
        }

        StartCoroutine(CalibrationTarget());
    }
    
    protected override void ExtraUpdateAction ()
    {
        RotateBack();

        RotateToPlayer();
    }

    //转向玩家
    private void RotateToPlayer()
    {
        if (Canno == null)
        {
            Debug.LogError("Canno Is Null!~~!~!!~");
            return;
        }

        Quaternion oriRqtion = Canno.transform.rotation;
        Canno.transform.LookAt(m_Player.transform);
        Quaternion targetRqtion = Canno.transform.rotation;
        // The cannon eases toward the player by Time.deltaTime × CannoRotateSpeed per frame. Its x
        // rotation is then zeroed, so it turns only in yaw and roll.
        Canno.transform.rotation = Quaternion.Lerp(oriRqtion, targetRqtion ,Time.deltaTime * CannoRotateSpeed);
        Vector3 cannoEuler = Canno.transform.eulerAngles;
        Canno.transform.eulerAngles = new Vector3(0, cannoEuler.y, cannoEuler.z);
    }

    protected void RotateBack()
    {
        if (isFireOnce == false)
        {
            return;
        }

        // Horizontaldistance is the value stored by the latest Fire call.
        if (Horizontaldistance > RangeDistance)
        {
            isRotateToPlayer = true;
        }

        if (isRotateToPlayer == false)
        {
            return;
        }

        Quaternion oriRotation = transform.rotation;
        Vector3 eular = transform.eulerAngles;
        transform.LookAt(m_distanceTargetTransformPosition);
        Vector3 targetEuler = transform.eulerAngles;

        Quaternion targetRotation = transform.rotation;
        transform.rotation = Quaternion.Lerp(oriRotation, targetRotation, Time.deltaTime * RotateSpeed);
        // Pitch and roll are restored from before the turn, so only yaw changes.
        transform.eulerAngles = new Vector3(eular.x, transform.eulerAngles.y, eular.z);

        // The turn ends when yaw is within 1 degree of the target and then snaps exactly. The
        // comparison is a plain difference, so 359.5 against 0.2 does not count as close.
        if (Mathf.Abs(transform.eulerAngles.y - targetEuler.y) < 1f)
        {
            isRotateToPlayer = false;
            transform.eulerAngles = new Vector3(eular.x, targetEuler.y, eular.z);
        }
    }

    private void TimeToDead()
    {
        // Counts LiveTime down by frame time and destroys the ship when it reaches zero.
        LiveTime -= Time.deltaTime;
        if (LiveTime <= 0f)
        {
            Destroy(this.gameObject);
        }
    }
    
    protected override void Move()
    {
        this.transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed);
    }

    protected override void Fire()
    {
        Horizontaldistance = Vector3.Distance(this.transform.position, m_distanceTargetTransformPosition);
        // Fire returns early when the ship is beyond AttackDistance, or until m_fireTimer reaches
        // frequency.
        if (Horizontaldistance > AttackDistance)
        {
            return;
        }

        if (m_fireTimer < frequency)
        {
            return;
        }

        if (isFireOnce == false)
        {
            isFireOnce = true;
        }
        
        m_fireTimer = 0;

        if (Bullet == null)
        {
            Debug.LogError("The Bullet is Null!~");
            return;
        }
        // The bullet is spawned by prefab name from the enemy pool and placed at the cannon with
        // the cannon's rotation. It is then initialized with the ship's attack, hurt and hit rate.
        Transform bullet = m_EnemyPool.Spawn(Bullet.name);
        bullet.position = Canno.transform.position;
        bullet.rotation = Canno.transform.rotation;
        bullet.GetComponent<XCAirShipBullet>().Initial(Attack,hurt,HitRate);

        m_attcdTimer++;
    }

    IEnumerator CalibrationTarget()
    {
        yield return new WaitForSeconds(2f);

        // eulerAngles.y is already 0–360. Headings within 45° of 0 or 180 keep the ship's x, and
        // the rest keep its z. A yaw of 180 gives the point (ship x, player y, player z).
        float AnchorEuler = Mathf.Abs(this.transform.eulerAngles.y % 360f);

        if (AnchorEuler <= 45f || (AnchorEuler <= 225f && AnchorEuler > 135f) || AnchorEuler > 315f)
        {
            m_distanceTargetTransformPosition = new Vector3(this.transform.position.x, m_Player.transform.position.y, m_Player.transform.position.z);
        }
        else
        {
            m_distanceTargetTransformPosition = new Vector3(m_Player.transform.position.x, m_Player.transform.position.y, this.transform.position.z);
        }
    }

    public override void Initial(string MonterID)
    {
        base.Initial(MonterID);
        // isFireOnce is reset after the base initialization, so a reused ship does not steer back
        // until it fires again.
        isFireOnce = false;
    }
}
