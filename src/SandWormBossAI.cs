/*
 * Owns the sand worm boss. Start builds one instance of each state keyed by BossState, starts the
 * machine in Born with Global as its global state and resets the animator flags, and Update ticks
 * the machine every frame. The states and this class steer each other through shared public fields
 * such as path, m_attackTimer, m_isShouldMove and attackDetecter, and through animator bools. The
 * private methods are reached by name, several as iTween oncomplete callbacks, and they switch
 * states or set flags in turn. Damage arrives from the trigger components through ApplyDamage and
 * ApplyPenetrateDoubleDamage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class SandWormBossAI : BossStateInitial
{
    public enum BossState
    {
        Global,
        Born,
        RunToPlayer,
        Attack,
        RunAway,
        Hurt,
        HurtAway,
        AttackRunToPlayer
    }

    /// <summary>
    /// Holds one shared instance per state, so GetState works only after Start has filled the
    /// dictionary.
    /// </summary>
    Dictionary<BossState, State<SandWormBossAI>> DBoss;

    StateMachine<SandWormBossAI> StateMachine;

    [HideInInspector]
    public Animator m_animator;

    public float ToPlayerUseTime = 3.0f;
    public float AttackToPlayerUseTime = 3.0f;

    public Transform[] AttackPoint;

    /// <summary>
    /// Counts bullet hits taken during a charge. RunHurtEnd compares it with DownGroundTIme, and
    /// both RunHurtEnd and EndRunAttack reset it.
    /// </summary>
    [HideInInspector]
    public int m_attackTimer = 0;

    /// <summary>
    /// Waypoints written by the chase states' path builders and drawn in the editor by
    /// OnDrawGizmos.
    /// </summary>
    public Vector3[] path;

    /// <summary>
    /// 沙地出现的间隔
    /// </summary>
    public int DownGroundTIme = 2;

    /// <summary>
    /// 定点攻击的最大次数 
    /// </summary>
    public int Attack1MaxTIme = 7;

    /// <summary>
    /// 沿着x轴摆动的最大次数
    /// </summary>
    public int Attack2MaxTime = 7;

    /// <summary>
    /// 沙虫的血量
    /// </summary>
    public int SandWormHP = 200;

    ///<summary>
    /// 攻击时候的移动距离
    /// </summary>
    public float AttackMoveDistance = 5f;

    /// <summary>
    /// 另外种攻击
    /// </summary>
    public float KickFlyHorizontalSpeed = 20f;
    public float KickFlyHeight = 5f;
    public float KickFlyTime = 3f;

    public float RunAwayTime = 5f;

    public float HurtStayTime = 5f;
    public float HurtAwayTime = 8f;

    [HideInInspector]
    public Transform m_player;

    /// <summary>
    /// Set during a kick fly so SandWormAttack drifts the boss backwards each frame; EndKickFly
    /// clears it.
    /// </summary>
    [HideInInspector]
    public bool m_isShouldMove = false;

    public int HorizontalAttackDamage = 10;
    public int FlyAttackDamage = 50;

    public Transform[] RunAwayPath1;
    public Transform[] RunAwayPath2;

    public Transform[] HurtAwayPoint;

    public SandWormAttackDetect attackDetecter;

    /// <summary>
    /// Set when a bullet lands during the jump attack, so AttackSuccess skips the player damage;
    /// SandWormHurt.Exit clears it.
    /// </summary>
    [HideInInspector]
    public bool isAttackedByPlayerWhenFly = false;


    public GameObject BloodFly;

    public AudioClip BossPaoXiaoAudio;
    public AudioClip BossRunAudio;
    public AudioClip BossDeadAudio;
    public AudioClip BossAttackAudio;

    private AudioSource Audio;

    public GameObject SandOne;
    public GameObject SandTwo;
    public Transform Ground;

    public StateMachine<SandWormBossAI> GetFSM()
    {
        return StateMachine;
    }

    public State<SandWormBossAI> GetState(BossState state)
    {
        return DBoss[state];
    }

    void Start()
    {
        DBoss = new Dictionary<BossState, State<SandWormBossAI>>();
        StateMachine = new StateMachine<SandWormBossAI>(this);

        DBoss.Add(BossState.Global, new SandWormGlobal());
        DBoss.Add(BossState.Born, new SandWormBorn());
        DBoss.Add(BossState.RunToPlayer, new SandWormRunToPlayer());
        DBoss.Add(BossState.Attack, new SandWormAttack());
        DBoss.Add(BossState.RunAway, new SandWormRunAway());
        DBoss.Add(BossState.Hurt, new SandWormHurt());
        DBoss.Add(BossState.HurtAway, new SandWormHurtAway());
        DBoss.Add(BossState.AttackRunToPlayer, new SandWormAttackRunToPlayer());

        // Every state must already be in DBoss before these calls, because they look the states
        // up.
        StateMachine.SetCurrentState(GetState(BossState.Born));
        StateMachine.SetGlobalState(GetState(BossState.Global));

        

        
        m_animator = GetComponent<Animator>();
        // A GameObject tagged Player must exist when Start runs.
        m_player = GameObject.FindWithTag("Player").transform;
        if (attackDetecter == null)
        {
            attackDetecter = transform.FindChild("Bone02").GetComponent<SandWormAttackDetect>();
        }
        // The detector starts off; the charge states, RunHurtEnd and BeginAttackDetect switch it
        // on.
        attackDetecter.enabled = false;

        Audio = GetComponent<AudioSource>();
        Audio.clip = BossRunAudio;

        // UpTwo starts true and UpOne false, the same pair that EndKickFly and RunHurtEnd later
        // choose between at random.
        m_animator.SetBool("UpTwo", true);
        m_animator.SetBool("ShouldAttack", false);
        m_animator.SetBool("KickFly", false);
        m_animator.SetBool("DownGround", false);
        m_animator.SetBool("UpGround", false);
        m_animator.SetBool("IsAttacked", false);
        m_animator.SetBool("UpOne", false);
        m_animator.SetBool("ShouldDown", false);
        m_animator.SetBool("AttackSuccess", false);
        m_animator.SetBool("Dead", false);

        Ground.position-=new Vector3(0,6.7f,0) ;

    }

    void Update()
    {
        StateMachine.SMUpdate();
    }

    void OnDrawGizmos()
    {
        if (path != null)
        iTween.DrawPath(path);
    }

    private void AniToSpeed(float value)
    {
        m_animator.speed = value;
    }

    private void ToPlayerEnd()
    {
        m_animator.SetBool("ShouldAttack", true);
        StateMachine.ChangeState(this.GetState(BossState.Attack));
    }

    private void AttackMove()
    {
        Vector3 CurrentPosition = transform.position;
        // Translates forward by AttackMoveDistance along local z only to find the target, then
        // puts the boss back and tweens there over 0.5 seconds, so the move is gradual instead of
        // an instant jump.
        transform.Translate(0, 0, AttackMoveDistance);

        Vector3 TargetPosition = transform.position;

        




        transform.position = CurrentPosition;//不让画线的时候改变当前位置

        iTween.MoveTo(gameObject, TargetPosition, 0.5f);

        
       
    }

    private void BeginAttackDetect()
    {
        attackDetecter.enabled = true;
    }

    private void EndKickFly()
    {
        // Called by the second kick-fly tween. It stops the drift, picks UpOne or UpTwo with equal
        // chance (Range(0, 2) returns 0 or 1) and enters Hurt.
        int upChoice = UnityEngine.Random.Range(0, 2);
        m_isShouldMove = false;
        if (upChoice == 0)
        {
            m_animator.SetBool("UpOne", true);
            m_animator.SetBool("UpTwo", false);
        }
        else
        {
            m_animator.SetBool("UpOne", false);
            m_animator.SetBool("UpTwo", true);
        }
         
        StateMachine.ChangeState(GetState(BossState.Hurt));
    }

    private void LookAtPlayer()
    {

        Vector3 currentAngle=transform.eulerAngles;
        transform.LookAt(m_player);
        Vector3 targetAngle = transform.eulerAngles;
        // Keeps the current pitch and roll and takes only the yaw from LookAt, so the boss turns
        // toward the player without tilting.
        transform.eulerAngles = new Vector3(currentAngle.x, targetAngle.y, currentAngle.z);
    }

    private void AttackSuccess()
    {
        // Returns early if the player shot the boss during this jump, so a countered jump deals no
        // damage.
        if (isAttackedByPlayerWhenFly == true)
        {
            return;
        }
        m_player.GetComponent<XCPlayerController>().ApplyDamage(FlyAttackDamage, att);
        GameManager.instance.isShouldShakeScreen = true;
        attackDetecter.isAttacked = false;
        attackDetecter.enabled = false;
            
        
    }

    private void ChangeStateToRunAway()
    {
        StateMachine.ChangeState(GetState(BossState.RunAway));
    }

    private void EndRunAway()
    {
        StateMachine.ChangeState(GetState(BossState.RunToPlayer));
    }

    private void ChangeToHurtAwayState()
    {
        StateMachine.ChangeState(GetState(BossState.HurtAway));
    }

    private void HurtAwayPlayerEnd()
    {
        Vector3 currentAngle = transform.eulerAngles;
        transform.LookAt(m_player);
        Vector3 targetAngle = transform.eulerAngles;
        // Same yaw-only turn toward the player as LookAtPlayer.
        transform.eulerAngles = new Vector3(currentAngle.x, targetAngle.y, currentAngle.z);

        m_animator.SetBool("UpGround", true);
        // DeLayAttack clears UpGround again after 2.6 seconds.
        StartCoroutine(DeLayAttack());
    }

    /// <summary>
    /// Ends a hit reaction. If life is gone it returns and leaves the tween paused. Otherwise it
    /// resumes the charge, and once m_attackTimer reaches DownGroundTIme (2 by default) it resets
    /// the count, stops the charge and sets ShouldDown with a random UpOne or UpTwo. Below that
    /// count it re-arms the detector for the next hit.
    /// </summary>
    private void RunHurtEnd()
    {
        m_animator.SetBool("IsAttacked", false);
        if (life <= 0)
        {
            return;
        }
        
        iTween.Resume(gameObject);
        if (m_attackTimer >= DownGroundTIme)
        {
            if (life <= 0)
            {
                m_animator.SetBool("Dead", true);
                if (GetComponent<iTween>() != null)
                {
                    iTween.Stop(gameObject);
                }
                return;
            }
            m_attackTimer = 0;
            if (GetComponent<iTween>() != null)
            {
                iTween.Stop(gameObject);
            }
            int upChoice = UnityEngine.Random.Range(0, 2);
            if (upChoice == 0)
            {
                m_animator.SetBool("UpOne", true);
                m_animator.SetBool("UpTwo", false);
            }
            else
            {
                m_animator.SetBool("UpOne", false);
                m_animator.SetBool("UpTwo", true);
            }
            m_animator.SetBool("ShouldDown", true);
        }
        else
        {
            attackDetecter.enabled = true;
        }
    }
    /// <summary>
    /// Called when the charge path ends; it resets the hit count so the next charge starts from
    /// zero.
    /// </summary>
    private void EndRunAttack()
    {
        m_animator.SetBool("AttackSuccess", true);

        m_attackTimer = 0;
    }

    private void Compelete()
    {
        GameManager.instance.bossIsKilled = true;
    }

    public void FlyBlood(Transform tf)
    {
        Instantiate(BloodFly, tf.position, Quaternion.identity);
    }

    private void ShowSand()
    {
        // The activeSelf check on SandOne stops repeated calls from restarting the looping audio.
        if (SandOne.activeSelf == true)
        {
            return;
        }
        SandOne.SetActive(true);
        SandTwo.SetActive(true);
        Audio.Play();
        
    }

    private void HideSand()
    {
        if (SandOne.activeSelf == false)
        {
            return;
        }
        Audio.Stop();
        SandOne.SetActive(false);
        SandTwo.SetActive(false);
        
    }

    private void PlayOncePaoXiao()
    {
        if (BossPaoXiaoAudio != null)
        {
            AudioSource.PlayClipAtPoint(BossPaoXiaoAudio, Camera.main.transform.position);
        }
    }

    private void PlayOnceDead()
    {
        if (BossDeadAudio != null)
        {
            AudioSource.PlayClipAtPoint(BossDeadAudio, Camera.main.transform.position);
        }
    }

    private void PlayAttackPaoXiao()
    {
        if (BossAttackAudio != null)
        {
            AudioSource.PlayClipAtPoint(BossAttackAudio, Camera.main.transform.position);
        }
    }

    IEnumerator DeLayAttack()
    {
        yield return new WaitForSeconds(2.6f);
        m_animator.SetBool("UpGround", false);
    }

    /// <summary>
    /// Scales the player's attack by attack/(attack+def) and adds the weapon damage; attack 100,
    /// def 100 and weapon damage 10 give 100*100/200 + 10 = 60.
    /// </summary>
    private int CaculateDamage(int playerAttack,int weapondamage)
    {
        return playerAttack * playerAttack / (playerAttack + def)+weapondamage;
    }
    public void ApplyDamage(int PlayerAttack, int WeaponDamage, int Penetrate)
    {
        if (life<=0)
        {
            return;
        }
        // Armour drops by Penetrate on every hit and nothing here restores it, and while it stays
        // above zero only a tenth of the damage lands. With arm 3 and Penetrate 1, the first two
        // hits deal 6 each from the 60 above, and the third brings arm to 0 and deals 60.
        arm -= Penetrate;
        if (arm > 0)
        {
           life -= CaculateDamage(PlayerAttack, WeaponDamage)*0.1f; 
        }
        else
        {
           life -= CaculateDamage(PlayerAttack, WeaponDamage); 
        }
        
    }
    /// <summary>
    /// Skips armour and doubles the damage, so the example above would remove 120 life.
    /// </summary>
    public void ApplyPenetrateDoubleDamage(int PlayerAttack, int WeaponDamage)
    {
        if (life <= 0)
        {
            return;
        }
        life -= CaculateDamage(PlayerAttack, WeaponDamage) * 2f;
    }
}
