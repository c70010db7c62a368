/*
 * Drives the ice bird boss. Start registers one state object for each BossState in a dictionary,
 * makes Born the current state and Global the global state, and Update then ticks the state
 * machine every frame. The state classes read and write this component's public fields. They call
 * its helpers to spawn pooled ice cones and thrown projectiles, play clips and change state, and
 * iTween oncomplete messages such as EndDengChang, EndFenBianAttack and EndDeadUP arrive back here
 * by name. Bullet hits come in through ApplyDamage or ApplyPenetrateDoubleDamage, which lower HP,
 * copy it into the inherited life and feed the break-down and hit-back damage tallies that some
 * states test against thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using PathologicalGames;

public class IceBirdAI : BossStateInitial
{
    /// <summary>
    /// Keys for DBoss; Start registers a state object for every one of these members, so GetState
    /// finds an entry for each of them.
    /// </summary>
    public enum BossState
    {
        Global = 0,
        Born,
        Turn,
        FlyAround,
        AttackToShotIceCone,
        HurtRightWing,
        HurtLeftWing,
        FallDown,
        FenBianAttack,
        FuChongAttack,
        FuChongHitBack,
        Dead,
        DeadBack
    }


    /// <summary>
    /// Set on each hit collider in the inspector and stored as lastHurtPosition on every hit.
    /// </summary>
    public enum HurtPosition
    {
        Right = 0,
        Left,
        Tail
    }


    /// <summary>
    /// Holds one shared instance per key, so fields kept inside a state, such as timers and
    /// once-only counters, keep their values between visits unless that state resets them in Enter
    /// or Exit.
    /// </summary>
    private Dictionary<BossState, State<IceBirdAI>> DBoss;

    private StateMachine<IceBirdAI> StateMachine;

    [HideInInspector]
    public Animator m_animator;
    [HideInInspector]
    public Transform m_player;
    public Transform DengChangPath;
    [HideInInspector]
    public Vector3[] path;

    public float HP = 2500f;
    public float DengChangTime = 10f;
    public int DashDamage = 25;
    public int DeadDashDamage = 10;

    public float iceConeVertical = 10f;
    public float iceConeHorizontal = 10f;
    public int iceConeCount = 5;
    public float IceConeAcceleration = 5f;

    private SpawnPool m_enemyPool;
    public GameObject iceCone;
    public Transform iceConeCenterPostion;
    public float IceConeRotateSpeed = 20f;
    public float IceConeRunDelayTime = 2f;
    public int IceConeHP = 50;
    public int IceConeDamage = 20;
    public float flyAroundSpeed = 20f;
    public float flyRotateSpeed = 20f;
    [HideInInspector]
    public int RandomTurn = 1;
    public float AroundTime = 7f;
    public float ForwardToPlayerSpeed = 20f;
    public float ForwardToPlayerRotateSpeed = 10f;
    public float AttackMinDistance = 90f;
    public float ShotIceConeRate = 1.5f;
    private Vector3 lastIceConePosition;
    private float m_IceConeDelayTimer;
    [HideInInspector]
    public int m_breakDownDamage;
    [HideInInspector]
    public int m_hitBackDamage;
    [HideInInspector]
    public bool isShouldAddDamage;
    [HideInInspector]
    public bool isShouldAddHitDamage;

    public int BreakDownDamage = 300;
    public int HitBackDamage = 100;
    public float CanLianJiTime = 3f;
    public float FallDownSpeed = 20f;
    public float FallDownHeight = 30f;
    [HideInInspector]
    public int m_HurtToChangeStateCount;
    public int HurtToChangeStateCount = 5;
    public float ReturnFenBianAttackMoveSpeed = 200f;
    public float RotateMoveSpeed = 80f;
    /// <summary>
    /// Gates contact damage in IceBirdAttackDetecter, which clears it after one hit so that a dash
    /// hurts the player only once.
    /// </summary>
    public bool isDamageToPlayer;
    public float HitBackDistance = 30f;
    public float HitBackHeight = 30f;
    public float HitBackTime = 1f;
    [HideInInspector]
    public bool isGoDie;
    public float DeadUpDistance = 50f;
    public float UpTime = 2f;
    public int DeadBackDamage = 300;

    //Fen Bian
    public Image Shihu1;
    public Image Shihu2;
    public float ShiHuFallDownSpeed = 1f;
    public float ShiHuAddSpeed = 2f;
    [HideInInspector]
    public bool isShiHuActive;
    public GameObject DaBian;
    public float FenBianAcceleration = 5f;
    public int FenBianDamage = 5;
    public float FenBianCount = 3f;
    public float FenBianRate = 1f;
    public int FenBianHp = 50;
    public Transform FenBianPoint;
    public float FenBianRotateSpeed = 50f;
    //Sound
    public AudioClip BornPaoXiaoAudio;
    public AudioClip FenBianToFaceAudio;
    public AudioClip ZheYiAudio;
    public AudioClip DeadToGroundAudio;
    public GameObject BoomDeadEffectFront;
    public GameObject BoomDeadEffectBack;
    public AudioClip BoomDeadAudio;

    [HideInInspector]
    public HurtPosition lastHurtPosition;


    public StateMachine<IceBirdAI> GetFSM()
    {
        return StateMachine;
    }


    public State<IceBirdAI> GetState(BossState state)
    {
        // Indexes the dictionary directly, so it must not be called before Start has filled DBoss.
        return DBoss[state];
    }


    private void Start()
    {
        // The dictionary is filled before the two Set calls below because they look up their
        // states through GetState.
        DBoss = new Dictionary<BossState, State<IceBirdAI>>();
        StateMachine = new StateMachine<IceBirdAI>(this);
        DBoss.Add(BossState.Global, new IceBirdGlobal());
        DBoss.Add(BossState.Born, new IceBirdBorn());
        DBoss.Add(BossState.FlyAround, new IceBirdFlyAround());
        DBoss.Add(BossState.AttackToShotIceCone, new IceBirdAttackToShotIceCone());
        DBoss.Add(BossState.Turn, new IceBirdTurn());
        DBoss.Add(BossState.HurtRightWing, new IceBirdHurtRightWing());
        DBoss.Add(BossState.HurtLeftWing, new IceBirdHurtLeftWing());
        DBoss.Add(BossState.FallDown, new IceBirdFallDown());
        DBoss.Add(BossState.FenBianAttack, new IceBirdFenBianAttack());
        DBoss.Add(BossState.FuChongAttack, new IceBirdFuChongAttack());
        DBoss.Add(BossState.FuChongHitBack, new IceBirdFuChongHitBack());
        DBoss.Add(BossState.Dead, new IceBirdDead());
        DBoss.Add(BossState.DeadBack, new IceBirdDeadHitBack());
        StateMachine.SetCurrentState(GetState(BossState.Born));
        StateMachine.SetGlobalState(GetState(BossState.Global));

        m_animator = GetComponent<Animator>();
        lastIceConePosition = new Vector3(0f, 0f, 0f);
        m_enemyPool = PoolManager.Pools["EnemyPool"];
        m_player = GameObject.FindGameObjectWithTag("Player").transform;
        // Replaces the inspector HP with the inherited life value.
        HP = life;
    }


    private void Update()
    {
        StateMachine.SMUpdate();
    }


    /// <summary>
    /// Spawns iceConeCount pooled cones at random points inside a rectangle of ±iceConeHorizontal
    /// by ±iceConeVertical around iceConeCenterPostion, all at its z, and releases them one after
    /// another. With five cones and IceConeRunDelayTime 2, the cones start moving 0, 2, 4, 6 and 8
    /// seconds after the call.
    /// </summary>
    public void ShotIceCone()
    {
        // Reset for each volley so that the first cone of every volley is released without delay.
        m_IceConeDelayTimer = 0f;
        for (int i = 0; i < iceConeCount; i++)
        {
            float coneX = iceConeCenterPostion.position.x + UnityEngine.Random.Range(-iceConeHorizontal, iceConeHorizontal);
            float coneY = iceConeCenterPostion.position.y + UnityEngine.Random.Range(-iceConeVertical, iceConeVertical);
            Vector3 conePosition = new Vector3(coneX, coneY, iceConeCenterPostion.position.z);
            // Rerolls while the point exactly equals the previous cone's point, so two consecutive
            // cones never share a position.
            while (conePosition == lastIceConePosition)
            {
                coneX = iceConeCenterPostion.position.x + UnityEngine.Random.Range(-iceConeHorizontal, iceConeHorizontal);
                coneY = iceConeCenterPostion.position.y + UnityEngine.Random.Range(-iceConeVertical, iceConeVertical);
                conePosition = new Vector3(coneX, coneY, iceConeCenterPostion.position.z);
            }
            lastIceConePosition = conePosition;
            Transform coneTransform = m_enemyPool.Spawn(iceCone.name);
            coneTransform.position = conePosition;
            IceBirdIceCone cone = coneTransform.GetComponent<IceBirdIceCone>();
            cone.Initial(IceConeAcceleration, IceConeHP, IceConeDamage, IceConeRotateSpeed);
            // Each cone gets its own coroutine on the boss, so all of the delays count from this
            // call at the same time.
            StartCoroutine(OneByOneShot(m_IceConeDelayTimer, cone));
            m_IceConeDelayTimer += IceConeRunDelayTime;
        }
    }


    /// <summary>
    /// Throws one pooled projectile from FenBianPoint and releases it through the same
    /// delayed-start coroutine pattern, here with a delay of zero.
    /// </summary>
    public void ThorwFenBian()
    {
        Transform daBianTransform = m_enemyPool.Spawn(DaBian.name);
        daBianTransform.position = FenBianPoint.position;
        IceBirdDaBian daBian = daBianTransform.GetComponent<IceBirdDaBian>();
        daBian.Initial(FenBianAcceleration, FenBianHp, FenBianDamage, FenBianRotateSpeed);
        StartCoroutine(OneByOneShotFenBian(0f, daBian));
    }


    /// <summary>
    /// Holds a projectile in place until the delay has passed, then sets isRun so that it starts to
    /// move.
    /// </summary>
    private IEnumerator OneByOneShot(float time, IceBirdIceCone ibi)
    {
        yield return new WaitForSeconds(time);
        ibi.isRun = true;
    }


    private IEnumerator OneByOneShotFenBian(float time, IceBirdDaBian ibd)
    {
        yield return new WaitForSeconds(time);
        ibd.isRun = true;
    }


    /// <summary>
    /// Editor gizmo preview of the most recently built path.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (path != null)
        {
            iTween.DrawPath(path);
        }
    }


    /// <summary>
    /// Named as the oncomplete message of Born's path tween; it ends the entry flight by switching
    /// to Turn.
    /// </summary>
    private void EndDengChang()
    {
        StateMachine.ChangeState(GetState(BossState.Turn));
    }


    public void EndTurn()
    {
        StateMachine.ChangeState(GetState(BossState.FlyAround));
    }


    /// <summary>
    /// Also clears FuChongToRun, the flag that the detector sets one second after a dash hits the
    /// player.
    /// </summary>
    private void EndFuChongAttack()
    {
        StateMachine.ChangeState(GetState(BossState.Turn));
        m_animator.SetBool("FuChongToRun", false);
    }


    private void EndFenBianAttack()
    {
        StateMachine.ChangeState(GetState(BossState.Turn));
    }


    /// <summary>
    /// Dead's rise tween calls this by name when it finishes; the DeadDash flag then drives the
    /// animator.
    /// </summary>
    private void EndDeadUP()
    {
        m_animator.SetBool("DeadDash", true);
    }


    public void ChangStateToFallDown()
    {
        StateMachine.ChangeState(GetState(BossState.FallDown));
    }


    private void AniToSpeed(float value)
    {
        m_animator.speed = value;
    }


    /// <summary>
    /// Shows two Image overlays while keeping their colours, with Shihu1 fully opaque and Shihu2 at
    /// 0.1 alpha; IceBirdDaBian calls this when it hits the player.
    /// </summary>
    public void ShiHuBegin()
    {
        Shihu1.gameObject.SetActive(true);
        Shihu2.gameObject.SetActive(true);
        Color shihu1Color = Shihu1.color;
        Color shihu2Color = Shihu2.color;
        Shihu1.color = new Color(shihu1Color.r, shihu1Color.g, shihu1Color.b, 1f);
        Shihu2.color = new Color(shihu2Color.r, shihu2Color.g, shihu2Color.b, 0.1f);
        isShiHuActive = true;
    }


    public void Complete()
    {
        GameManager.instance.bossIsKilled = true;
    }


    /// <summary>
    /// This clip player and the three below it play at the player's position rather than the
    /// boss's.
    /// </summary>
    public void DengChangAudio(float vol)
    {
        AudioSource.PlayClipAtPoint(BornPaoXiaoAudio, m_player.position, vol);
    }


    public void PlayDaBianAudio(float vol)
    {
        AudioSource.PlayClipAtPoint(FenBianToFaceAudio, m_player.position, vol);
    }


    public void PlayDeadAudio(float vol)
    {
        AudioSource.PlayClipAtPoint(DeadToGroundAudio, m_player.position, vol);
    }


    public void PlayZheYiAudio(float vol)
    {
        AudioSource.PlayClipAtPoint(ZheYiAudio, m_player.position, vol);
    }


    /// <summary>
    /// Integer formula attack²/(attack+def)+weapon, with the division truncated. With attack 100,
    /// def 100 and weapon 20, 10000/200 gives 50, and adding 20 gives 70.
    /// </summary>
    private int CaculateDamage(int playerAttack, int weapondamage)
    {
        return playerAttack * playerAttack / (playerAttack + def) + weapondamage;
    }


    /// <summary>
    /// Every hit lowers arm by its penetration, and arm stays lowered. Continuing the 70-damage
    /// example, a hit that leaves arm at 5 removes 7 HP, while one that takes arm to 0 or below
    /// removes the full 70.
    /// </summary>
    public void ApplyDamage(int PlayerAttack, int WeaponDamage, int Pentrate, HurtPosition hurtposition)
    {
        int damage = CaculateDamage(PlayerAttack, WeaponDamage);
        arm -= Pentrate;
        if (arm > 0)
        {
            HP -= damage * 0.1f;
        }
        else
        {
            HP -= damage;
        }
        life = HP;
        lastHurtPosition = hurtposition;
        // Both tallies add the full calculated damage, not the armour-reduced amount.
        if (isShouldAddDamage)
        {
            m_breakDownDamage += damage;
        }
        if (isShouldAddHitDamage)
        {
            m_hitBackDamage += damage;
        }
    }

    /// <summary>
    /// Used while a wing-hurt state is current. It ignores arm, leaves arm and both damage tallies
    /// untouched, and removes twice the calculated damage, which is 140 in the earlier example.
    /// </summary>
    public void ApplyPenetrateDoubleDamage(int PlayerAttack, int WeaponDamage, HurtPosition hurtposition)
    {
        HP -= CaculateDamage(PlayerAttack, WeaponDamage) * 2f;
        life = HP;
        lastHurtPosition = hurtposition;
    }
}
