/*
 * Runs one pooled enemy. Initial loads its stats from the monster and skill tables, registers it
 * with GameManager and places its minimap icon. After that, each unpaused frame does one of two
 * things: it turns the enemy toward the global lure target, or it runs movement, the firing cycle,
 * the absorber range check and a subclass hook. Either way it then shifts the icon by the frame's
 * movement. Damage arrives through ApplyDamage or the delayed DelayApplyDamage coroutine. Dead
 * plays effects, scores the kill, unregisters the enemy and despawns it and its icon.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using UnityEngine.UI;
using System;

public class XCBaseEnemyController : MonoBehaviour {


	public float HP = 100f;
    protected UnityEngine.Transform m_Self;                     //位置信息缓存  
    protected UnityEngine.Transform m_PlayerTransform;          //玩家位置信息缓存
	public string skillid = "0";							//技能ID
	public LoadXmlInitialManager.MonsterData MD;
	public float MoveSpeed = 40f;								//移动速度
	public float RotateSpeed = 20f;								//旋转速度
	public float FireRate = 3.5f;								//技能CD
	public int ExplosionDamage = 40;							//爆炸伤害
	public float ExplosionRange = 100f;							//爆炸范围
	public float ExplosionTime = 0.5f;							//爆炸生成CD
	public float AllureAngle = 10f;								//敌机旋转到引力中心附近的角度

	protected float m_MiniMapRate = 0.01f;						//小地图比例
	protected UnityEngine.Vector3 m_EnemyLastWorldPosition = new UnityEngine.Vector3(0,0,0);//敌机最后一帧的坐标

	public int Attack;
	public int Defend;
	public int Arm;
	public float HitRate;
	public float AttackDistance;
	public int hurt ;
	public float frequency ;
	public int attcd ;
	public GameObject DeadEffect;
	public AudioClip[] HitSound;
	public GameObject EnemyIcon;

	protected float FrameTime;									//获取每帧消耗的时间
	protected float m_HP;										//当前血量 = HP
	protected GameObject m_Player;
	protected float m_fireTimer;								//记录技能CD
	protected int m_attcdTimer;									//记录发射数量CD
	protected Vector3 m_MiNiMapDirection;						//小地图敌机方向向量
	protected GameObject m_enemyIcon;							//小地图敌机Icon
	protected float m_oriSpeed;
	protected bool isDead;
	protected bool isSuicide;
	public bool IsDrawGizmos;									//是否绘制编辑器线框
	protected SpawnPool m_EnemyPool;							//敌机对象池
	protected SpawnPool m_FXPool;								//FX对象池
	[HideInInspector]public XCZhuangJiaShouGeZhe Absorber;		//装甲獒格者
	private int m_playerAttack;  							//玩家攻击力

	public AudioClip MainAudioClip;
	protected AudioSource Audio;

    #region Unity Mono
    /// <summary>
    /// Initial depends on m_Player set here. It reads the player's Attack again, so a reused pooled
    /// enemy picks up the current value.
    /// </summary>
    private void Awake()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_HP = HP;
        m_oriSpeed = MoveSpeed;
        m_playerAttack = m_Player.GetComponent<XCPlayerController>().Attack;
        m_Self = transform;
        m_PlayerTransform = m_Player.transform;

        // With a clip set, an AudioSource is added if none exists, or the existing one is reused.
        // Stop then Play restarts a reused source from the start of the clip.
        if (MainAudioClip != null && gameObject.GetComponent<AudioSource>() == null)
        {
            Audio = gameObject.AddComponent<AudioSource>();
            Audio.clip = MainAudioClip;
            Audio.loop = true;
            Audio.Play();
            Audio.maxDistance = 50;
        }
        else if (MainAudioClip != null)
        {
            Audio = gameObject.GetComponent<AudioSource>();
            Audio.clip = MainAudioClip;
            Audio.loop = true;
            Audio.Stop();
            Audio.Play();
            Audio.maxDistance = 50;
        }
    }

    private void Update()
    {

        // This is recorded before any movement so that MiNiMapIconMove, which runs last, sees
        // exactly this frame's displacement.
        m_EnemyLastWorldPosition = transform.position;
        FrameTime = Time.deltaTime;

        //游戏场景暂停
        if (GameManager.instance.TimeFreeze)
		{
			return;
		}

        if (GameManager.instance.isGamePause)
        {
            return;
        }
        //受到引力影响
        if (AllureEffect())
		{
			// While a lure target exists, the enemy only turns and drifts toward it. Normal
			// movement, firing and the absorber check are skipped, but the icon still follows the
			// drift.
			MiNiMapIconMove();
			return;
		}

		Move();
		isShouldFire();
		DetectAbsoberRange();
        ExtraUpdateAction();
		MiNiMapIconMove();
    }
    #endregion

    /// <summary>
    /// 额外初始化
    /// </summary>
    protected virtual void ExtraInitial() { }

	/// <summary>
	/// 额外更新操作
	/// </summary>
	protected virtual void ExtraUpdateAction() { }

	/// <summary>
	/// 移动
	/// </summary>
	protected virtual void Move()
	{
		transform.Translate(Vector3.forward * MoveSpeed * FrameTime , Space.Self);
	}

	/// <summary>
	/// 攻击方法
	/// </summary>
	protected virtual void Fire()
	{
		// The base attack only counts a shot toward the attcd burst limit.
		m_attcdTimer++;
	}

	/// <summary>
	///  判断是否应该发射技能
	/// </summary>
	protected virtual void isShouldFire()
	{
		// This is the burst cycle. While m_attcdTimer is below attcd, Fire is called every frame
		// and is expected to advance that counter. Once attcd is reached, the cycle waits for
		// m_fireTimer to reach FireRate and then resets both. With the base Fire, attcd 3 and
		// FireRate 3.5 give three calls in three frames, then about 3.5 s before the next burst.
		// If attcd is 0, Fire is never called.
		m_fireTimer += FrameTime;
		if (m_attcdTimer < attcd)
		{
			Fire();
		}else if(m_fireTimer >= FireRate)
		{
			m_attcdTimer  = 0;
			m_fireTimer = 0;
		}
	}

	/// <summary>
	/// 初始化小地图
	/// </summary>
	protected virtual void InitialMiNiMap()
	{
		//小地图
		m_enemyIcon = null;
		// Without a MiNiMapBG-tagged object the enemy gets no icon. m_enemyIcon stays null and
		// MiNiMapIconMove skips it.
		GameObject miniMap = GameObject.FindGameObjectWithTag ("MiNiMapBG");
		// 小地图大背景
		if(miniMap == null)
		{
			return;
		}
		Transform miniMapBG = miniMap.transform;
		if (EnemyIcon == null || miniMapBG == null)
		{
			Debug.LogError ("EnemyIcon||MiNiMapBG Is Null!");
			return;
		}
		//2d小地图中敌机位置
		Vector3 distanceVector = transform.position - m_Player.transform.position;
		float distance2D = new Vector3(distanceVector.x, 0, distanceVector.z).magnitude;
		
		
		//在小地图中添加敌机图标
		m_enemyIcon = m_EnemyPool.Spawn(EnemyIcon.name).gameObject;
		m_enemyIcon.transform.SetParent(miniMapBG);
		
		// The horizontal offset from the player maps onto the minimap plane: world x to icon x,
		// world z to icon y, scaled by m_MiniMapRate. For example, an offset of (300, 50, 400) has
		// horizontal length 500 and gives an icon position of (3, 4, 0) at rate 0.01; the height
		// is dropped.
		m_MiNiMapDirection = (new Vector3 (distanceVector.x, distanceVector.z, 0)).normalized * distance2D * m_MiniMapRate;
		
		RectTransform eneyIcon = m_enemyIcon.GetComponent<RectTransform>();
		
		eneyIcon.localPosition = m_MiNiMapDirection;
		eneyIcon.localEulerAngles = new Vector3(0,0,0);
	}

    /// <summary>
    /// 受到引力中心影响。能否跳出或掉落引力中心
    /// </summary>
    /// <returns></returns>
    protected virtual bool AllureEffect()
	{
		if(GameManager.instance.AllureTarget != null && GameManager.instance.AllureTarget != transform)
		{
			Transform allureTarget = GameManager.instance.AllureTarget;//缓存引力中心坐标
			
			// The target rotation is found by looking at the target and then restoring the old
			// rotation. The Lerp then turns by RotateSpeed * FrameTime of the remaining angle,
			// e.g. 20 * 0.016 = 0.32 per frame.
			Quaternion orificialQua = transform.rotation;//缓存引力中心旋转角度
			
			//对准引力中心
			
			transform.LookAt(allureTarget);
			Quaternion shouldLookAtQua = transform.rotation; //记录应该看向引力中心的角度
			Vector3 shouldLookAtEuler = transform.eulerAngles;
			transform.rotation = orificialQua; // 再回归旋转角度
			
			transform.rotation = Quaternion.Lerp(transform.rotation,shouldLookAtQua, RotateSpeed * FrameTime);//旋转到应该看向引力中心的角度
			
			float xangle = Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.x, shouldLookAtEuler.x));
			float yangle = Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, shouldLookAtEuler.y));
			
			// Forward drift starts only once both pitch and yaw are within AllureAngle degrees of
			// the target; until then the enemy only turns. Returning true in both cases keeps
			// Update from running normal behaviour.
			if(xangle <= AllureAngle && yangle <= AllureAngle)
			{
				AllureAction();
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// 受到引力中心的影响时，能否脱出引力中心
	/// </summary>
	protected virtual void AllureAction()
	{
		transform.Translate (Vector3.forward * MoveSpeed * FrameTime , Space.Self);
	}
	
	/// <summary>
	/// 显示死亡特效和加分数
	/// </summary>
	public virtual void Dead()
	{
		// Repeated calls in one life, such as a hit and a delayed explosion, do nothing. Initial
		// clears isDead when the pooled enemy is reused.
		if(isDead)
		{
			return;
		}
		//死亡特效
		if(DeadEffect)
		{
			Transform deadEffect =m_FXPool.Spawn(DeadEffect.name);
			deadEffect.position = transform.position;
			deadEffect.rotation = transform.rotation;
		}
		
		//如果不是自爆获得击杀数量加一
		if(!isSuicide)
		{
			GameManager.instance.AddHit();
			NotificationCenter.Instance.NotifyEvent(EventEnums.UIAddScore, null);
		}
		
		//装甲獒格者吸收
		if(Absorber != null)
		{
			Absorber.AddHP(Absorber.HpAddVolume);
		}
		
		// This is set before unregistering and despawning. The Enemys.Add and the pool lookups it
		// undoes are in Initial.
		isDead = true;

		//移除管理器身上的该敌机脚本
		GameManager.instance.Enemys.Remove(this);
		GameManager.instance.AllEnemyCount --;//场景中敌机计数器
		m_EnemyPool.Despawn(gameObject.transform);
		// Alpha is zeroed before despawn so the pooled icon does not flash at its old spot when
		// reused. An enemy that spawned while the minimap was hidden has no icon.
		if (m_enemyIcon != null)
		{
			Color color = m_enemyIcon.GetComponent<Image>().color;
			m_enemyIcon.GetComponent<Image>().color = new Color(color.r , color.g , color.b , 0);
			m_EnemyPool.Despawn(m_enemyIcon.transform);
		}
	}
	
	/// <summary>
	/// 受到伤害.注重看一下。 
	/// </summary>
	/// <param name="damage">伤害值 </param>
	/// <param name="penetrate">减少护甲值</param>
	///   
	public virtual void ApplyDamage(int damage , int penetrate)
	{
		if(HP < 0)
		{
			return;
		}


		// Each hit lowers armour permanently. While armour is still above zero after the
		// subtraction, the hit deals a tenth of its damage. With Arm 30 and penetrate 10, the
		// first two hits are reduced (20, 10) and the third deals full damage (0).
		Arm -= penetrate;

		if(HitSound.Length > 0 )
		{
			// One random hit clip plays at the main camera's position rather than the enemy's.
			AudioSource.PlayClipAtPoint(HitSound[UnityEngine.Random.Range(0 , HitSound.Length)] , Camera.main.transform.position , 0.7f);
		}

		if(Arm>0)
		{
			HP -= CaculateDamage(damage)*0.1f;
		}else
		{
			HP -= CaculateDamage(damage);
		}
		if(HP <= 0)
		{
			Dead ();
		}
	}
	
	/// <summary>
	/// 延迟攻击
	/// </summary>
	/// <param name="cbp">伤害值和延时时间</param>
	public virtual void DelayApplyDamage(ContinuousBoomParamter cbp)
	{
		// Each call starts its own coroutine, so several delayed hits can be pending at once.
		StartCoroutine (ContinuousBoom (cbp));
	}
	
	/// <summary>
	/// 迷你地图图标偏移
	/// </summary>
	protected virtual void MiNiMapIconMove()
	{
		//当前帧与上一帧偏移的方向向量
        Vector3 offsetVector = transform.position - m_EnemyLastWorldPosition;
        //偏移方向向量投影在XOY平面的队长    Direction.z*sin(90-30)
        Vector3 verticalVec2 = new Vector3(offsetVector.x, offsetVector.z, 0);

		//方向向量的单位向量
        Vector3 normalizeVecotr2 = verticalVec2.normalized;
		//方向向量在摄像机视角平面的长度
        float distance2D = verticalVec2.magnitude;
		//最终在迷你地图上的偏移量_包含方向_包含偏移比例
        Vector3 miniMapDisplacement = distance2D * normalizeVecotr2 * m_MiniMapRate;

        // The icon moves by this frame's horizontal displacement, using the same x/z to x/y
        // mapping and rate as InitialMiNiMap, in world space. A move of (1, 0, 2) at rate 0.01
        // shifts it by (0.01, 0.02, 0). With no EnemyIcon prefab, an error is logged every frame.
        if (EnemyIcon == null)
        {

            Debug.LogError("EnemyIcon||MiNiMapBG Is Null!");
            return;
        }
        if (m_enemyIcon == null)
        {
            return;
        }
        RectTransform enemyIconRectTransform = m_enemyIcon.GetComponent <RectTransform>();
        enemyIconRectTransform.Translate(miniMapDisplacement, Space.World);
    }
	
	
	/// <summary>
	/// 是否在装甲獒格体的范围内,如果从范围内移出则设该装甲獒格体为null
	/// </summary>
	protected void DetectAbsoberRange()
	{
		if(Absorber != null)
		{
			float distance = Vector3.Distance(transform.position,Absorber.transform.position);
			// Once the enemy is outside AbsorbRadius the link is dropped, so dying later does not
			// heal that absorber in Dead.
			if(distance > Absorber.AbsorbRadius)
			{
				Absorber = null;
			}
		}
	}
	
	
	/// <summary>
	/// 绘制编辑器线框
	/// </summary>
	protected virtual void OnDrawGizmos()
	{
		if(!IsDrawGizmos)
		{
			return;
		}
		
		// This draws a solid yellow sphere whose radius is ExplosionRange, and only when
		// IsDrawGizmos is set.
		Gizmos.color = Color.yellow;
		//在扫描半径内绘制完全线框
		Gizmos.DrawSphere(transform.position, ExplosionRange);
	}

	#region  private 
	/// <summary>
	/// 延时攻击协成
	/// </summary>
	/// <param name="cbp">伤害值和延时时间</param>
	/// <returns></returns>
	private IEnumerator ContinuousBoom(ContinuousBoomParamter cbp)
	{
		// The HP check skips an enemy that died during the wait. The damage is subtracted raw,
		// ignoring Defend, Arm and CaculateDamage.
		yield return new WaitForSeconds(cbp.delayTime);
		
		if(HP>0)
		{
			HP -= cbp.damage;
			if(HP <= 0 )
			{
				Dead ();
			}
		}
	}
	#endregion

	/// <summary>
	/// 延时爆炸参数
	/// </summary>
	/// 每颗子弹延时爆炸的 参数
	public struct ContinuousBoomParamter
	{
		public int damage;//伤害
		public float delayTime;//爆炸前的延时时间
	}

	/// <summary>
	/// Resets the per-life state so a reused pooled enemy starts fresh. It reloads stats by
	/// MonsterID, clears isDead and isSuicide and restores the MoveSpeed saved in Awake. It also
	/// fetches the pools once and adds the enemy to Enemys. ExtraInitial runs before
	/// InitialMiNiMap, so subclass changes apply to the first icon placement.
	/// </summary>
	public virtual void Initial(string MonsterID)
	{
		MD = LoadXmlInitialManager.instance.allMonsterData[MonsterID];
		skillid = MD.skillid;
		HP = MD.life;
		Attack = MD.att;
		Defend = MD.def;
		Arm = MD.arm;
		HitRate = MD.hitrate;
		FireRate = MD.coolcd;
		AttackDistance = MD.distance;

		// The skill row is looked up with the skillid just copied from the monster data.
		frequency = LoadXmlInitialManager.instance.allSkillData[skillid].frequency ;
		hurt = LoadXmlInitialManager.instance.allSkillData[skillid].hurt ;
		attcd = LoadXmlInitialManager.instance.allSkillData[skillid].attcd ;

		m_playerAttack = m_Player.GetComponent<XCPlayerController>().Attack;

		isDead = false;
		isSuicide = false;
		MoveSpeed = m_oriSpeed;

		if (m_EnemyPool == null)
			m_EnemyPool = PoolManager.Pools["EnemyPool"];
		if (m_FXPool == null)
			m_FXPool = PoolManager.Pools["FX"];
		
		GameManager.instance.Enemys.Add(this);
		
		ExtraInitial ();
		
		InitialMiNiMap ();
	}
	
	private int CaculateDamage(int Weapondamage)
	{
		// Uses integer division: playerAttack² / (playerAttack + Defend) + weapon damage. With
		// attack 50, Defend 50 and weapon 20 it gives 2500 / 100 + 20 = 45, or 4.5 while armour
		// holds.
		return (m_playerAttack * m_playerAttack) / (m_playerAttack + Defend ) + Weapondamage;
	}
    
}
