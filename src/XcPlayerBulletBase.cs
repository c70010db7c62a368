/*
 * Base behaviour for pooled player bullets. Every frame, Move advances the bullet along its
 * forward axis and, when isRayCastDetection is on, raycasts this frame's step ahead to react to
 * whatever the tag of the hit object calls for. Start selects the weapon row through SetID and
 * reads Damage and Penetrate from LoadXmlInitialManager's weapon table, so the tables must be
 * loaded before any bullet starts. Dead returns the bullet to the PoolName pool and spawns
 * BoomEffect, guarded by isDead, which OnEnable clears on each respawn. The trail's time is zeroed
 * on death and restored shortly after the next enable.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
public class XcPlayerBulletBase : XCBulletBase
{
    protected SpawnPool bulletPool;
    protected SpawnPool fxPool;
    /// <summary>
    /// Stops Dead from despawning the same bullet twice; OnEnable clears it when the pool reuses
    /// the object.
    /// </summary>
    protected bool isDead = false;
    public bool isRayCastDetection = false;
    public TrailRenderer tr;
    /// <summary>
    /// Trail duration captured in Start and restored by OpenTrailRenderer after each respawn.
    /// </summary>
    protected float trTime;
    /// <summary>
    /// Pool that Start looks up for despawning; it must be set before Start runs to take effect.
    /// </summary>
    protected string PoolName = "PlayerBullet";
    /// <summary>
    /// Key into allWeaponData, written by SetID before InitialDamge reads it.
    /// </summary>
    protected string ID = "1";
    void Update()
    {
        Move();
        InversionTimerToDead();
        ExtraUpdateAction();
    }
    /// <summary>
    /// Runs once per object, not once per respawn, so damage is read from the table a single time.
    /// </summary>
    void Start()
    {
        SetID();
        InitialDamge();
        bulletPool = PoolManager.Pools[PoolName];
        fxPool = PoolManager.Pools["FX"];
        if (tr == null)
            tr = GetComponent<TrailRenderer>();
        if (tr != null)
        {
            trTime = tr.time;
        }
    }
    
    /// <summary>
    /// The first enable comes before Start, so the trail is restored only if tr was already
    /// assigned in the inspector.
    /// </summary>
    public virtual void OnEnable()
    {
        isDead = false;
        if (tr != null)
            StartCoroutine(OpenTrailRenderer());
    }
    public override void Dead()
    {
        if ( isDead == true)
        {
            return ;
        }
        if (tr != null) 
        {
            tr.time = 0;
        }
        
        bulletPool.Despawn(gameObject.transform);
        // Restores m_MaxLiveTimer to MaxLiveTime before the object is reused.
        m_MaxLiveTimer = MaxLiveTime;
        if (BoomEffect != null) 
        {
            Instantiate(BoomEffect, transform.position, Quaternion.identity);
        }
        isDead = true;
    }
    protected override void Move()
    {
        
        // The ray covers exactly this frame's step: MoveSpeed 100 at deltaTime 0.02 gives 2 units.
        float deltaMoveSpeed = Time.deltaTime * MoveSpeed;
        //发射一条射线
        RaycastHit raycastHit = new RaycastHit();
        bool isRayCast = false;
         if (isRayCastDetection)
        {
            isRayCast = Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out raycastHit, deltaMoveSpeed);
        }
        // The bullet moves even when the ray hit; each hit branch below then snaps it back to the
        // hit point.
        transform.Translate(Vector3.forward * deltaMoveSpeed);
        if (isRayCast)
        {
            GameObject CollisionObject = raycastHit.collider.gameObject;
            if (CollisionObject.CompareTag("Enemy"))
            {
                XCBaseEnemyController tempBec = CollisionObject.GetComponent<XCBaseEnemyController>();
                // Objects without XCBaseEnemyController receive the one-argument ApplyDamage
                // message, so Penetrate does not reach them.
                if (tempBec == null)
                {
                    CollisionObject.SendMessage("ApplyDamage", Damage, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    tempBec.ApplyDamage(Damage, Penetrate);
                }


                transform.position = raycastHit.point;
                // Objects named with "Tank" must carry XCTank, whose hit effect is spawned from
                // the FX pool.
                if (CollisionObject.name.Contains("Tank"))
                {
                    Transform efftran = fxPool.Spawn(CollisionObject.GetComponent<XCTank>().IsAttackedEffect.name);
                    efftran.position = raycastHit.point;
                }
                Dead();
            }
            if (CollisionObject.CompareTag("SkipNewHand"))
            {
                GameManager.instance.IsShotSkipNewHand = true;
                transform.position = raycastHit.point;
                Dead();
            }
            if (CollisionObject.CompareTag("TimeFreeze"))
            {
                transform.position = raycastHit.point;
                CollisionObject.SendMessage("Function", SendMessageOptions.DontRequireReceiver);
                Dead();
            }
            if (CollisionObject.CompareTag("LigtingBoom"))
            {
                GameManager.instance.IsDevastate = true;
                transform.position = raycastHit.point;
                CollisionObject.SendMessage("Function", SendMessageOptions.DontRequireReceiver);
                Dead();
            }
            if (CollisionObject.CompareTag("GrapeShot"))
            {
                GameManager.instance.PlayerAttackStyle = XCPlayerController.AttackStyle.Grapeshot;
                GameManager.instance.m_GrapeShotTimer = GameManager.instance.GrapeShotTime;
                transform.position = raycastHit.point;
                CollisionObject.SendMessage("Function", SendMessageOptions.DontRequireReceiver);
                Dead();
            }
            if (CollisionObject.CompareTag("BoomShot"))
            {
                GameManager.instance.PlayerAttackStyle = XCPlayerController.AttackStyle.BoomShot;
                GameManager.instance.m_BooomShotTimer = GameManager.instance.BoomShotTime;
                transform.position = raycastHit.point;
                CollisionObject.SendMessage("Function", SendMessageOptions.DontRequireReceiver);
                Dead();
            }
            // After a boss, moves to the next chapter at stage 1 and loads the next scene index
            // (chapter 2 becomes 3); otherwise it increments the stage and reloads the current
            // scene.
            if (CollisionObject.CompareTag("NextChapter"))
            {
                transform.position = raycastHit.point;
                if (GameManager.instance.isBoss)
                {
                    int curLevel = Application.loadedLevel;
                    int nowChapter = PlayerPrefs.GetInt(KeyManager.NowChapterID);
                    PlayerPrefs.SetInt(KeyManager.NowChapterID, nowChapter + 1);
                    PlayerPrefs.SetInt(KeyManager.NowStageID, 1);
                    Application.LoadLevel(++curLevel);
                }
                else
                {
                    int nowStage = PlayerPrefs.GetInt(KeyManager.NowStageID);
                    PlayerPrefs.SetInt(KeyManager.NowStageID, nowStage + 1);
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
            if (CollisionObject.CompareTag("BackToSelect"))
            {
                transform.position = raycastHit.point;

                // Loads scene index 2.
                Application.LoadLevel(2);
            }
            if (CollisionObject.CompareTag("HealthBox"))
            {
                transform.position = raycastHit.point;
                
                CollisionObject.SendMessage("Function", SendMessageOptions.DontRequireReceiver);
                Dead();
            }

            if (CollisionObject.CompareTag("Ground"))
            {
                transform.position = raycastHit.point;
                // The ground-hit effect comes from GroundEffectManager and is spawned by name from
                // the FX pool.
                Transform efftran = fxPool.Spawn(GroundEffectManager.instance.Effect.name);
                efftran.position = raycastHit.point;
                Dead();
            }
        }
    }
    /// <summary>
    /// 由于对解释器对对象池的分析，重启应该在该脚本执行一帧后，时间从设置了0到0.01s(一帧)
    /// 而该脚本之前是把时间设置为0的，所以延时一帧；
    /// </summary>
    /// <returns></returns>
    IEnumerator OpenTrailRenderer()//打开Tr协程
    {
        if (tr == null)
            yield break;
        yield return new WaitForSeconds(0.02f);
        tr.time = trTime;

    }

    /// <summary>
    /// Subclasses override this to point ID at another weapon row.
    /// </summary>
    protected virtual void SetID()
    {
        ID = 1.ToString();
    }
    /// <summary>
    /// Parses the weapon row's strings, so hurt "5" gives Damage 5. A missing ID throws
    /// KeyNotFoundException, and a non-numeric value throws FormatException.
    /// </summary>
    public virtual void InitialDamge()
    {
        Damage = int.Parse(LoadXmlInitialManager.instance.allWeaponData[ID].hurt);
        Penetrate = int.Parse(LoadXmlInitialManager.instance.allWeaponData[ID].penetrate);
    }
}
