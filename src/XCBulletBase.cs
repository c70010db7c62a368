/*
 * A bullet that flies straight along its forward axis each unfrozen frame. It damages the player
 * on collision or trigger through SendMessage. It destroys itself on impact or when its
 * MaxLiveTime countdown ends, leaving an optional BoomEffect. Subclasses extend it through
 * ExtraInitial, ExtraUpdateAction and the virtual move, hit and death methods.
 */
using UnityEngine;

public class XCBulletBase : MonoBehaviour {
	public int Damage = 20;					//子弹伤害
	public float MoveSpeed = 50f;			//子弹移动速度
	public float MaxLiveTime = 10f;			//子弹最大存活时间
	public GameObject BoomEffect;			//爆炸特效
	public int Penetrate;					//穿透值：降低敌方护甲值
	
	protected Transform m_Player;					//加载敌机的同时找到玩家
	protected float m_MaxLiveTimer;					//计时器记录存活时间
	
	#region Unity Mono
	private void Awake()
	{
		m_Player = GameObject.FindGameObjectWithTag("Player").transform;
		m_MaxLiveTimer = MaxLiveTime;
		ExtraInitial();
	}
	
	private void Update()
	{
		//游戏场景暂停
		if(GameManager.instance.TimeFreeze)
		{
			return;
		}
		
		Move ();
		InversionTimerToDead ();
		ExtraUpdateAction ();
	}
	#endregion
	
	/// <summary>
	/// 额外初始化
	/// </summary>
	protected virtual void ExtraInitial(){}
	
	/// <summary>
	/// 额外更新操作
	/// </summary>
	protected virtual void ExtraUpdateAction(){}
	
	/// <summary>
	/// 子弹死亡。
	/// </summary>
	public virtual void Dead()
	{
		// Destroy is deferred to the end of the frame, so the transform can still be read
		// afterwards for the effect position.
		Destroy (gameObject);
		if(BoomEffect != null)
		{
			Instantiate(BoomEffect , transform.position , Quaternion.identity);
		}
	}
	
	/// <summary>
	/// 碰撞检测
	/// </summary>
	/// <param name="collision"></param>
	protected virtual void OnCollisionEnter(Collision collision)
	{
		//如果是玩家
		if(collision.gameObject.CompareTag("Player"))
		{
			// With DontRequireReceiver, a Player without an ApplyDamage method raises no error,
			// and the bullet is still destroyed.
			collision.gameObject.SendMessage("ApplyDamage",Damage, SendMessageOptions.DontRequireReceiver);
			Dead ();
		}
	}

	/// <summary>
	/// 触发检测
	/// </summary>
	/// <param name="collider"></param>
	protected virtual void OnTriggerEnter(Collider collider)
	{
		//如果是玩家
		if(collider.gameObject.CompareTag("Player"))
		{
			collider.gameObject.SendMessage("ApplyDamage",Damage, SendMessageOptions.DontRequireReceiver);
			Dead ();
		}
		
	}
	
	/// <summary>
	/// 子弹·移动
	/// </summary>
	protected virtual void Move()
	{
		transform.Translate(Vector3.forward  * Time.deltaTime *MoveSpeed);
	}
	
	/// <summary>
	/// 倒计时，销毁子弹
	/// </summary>
	protected virtual void InversionTimerToDead()
	{
		if(!enabled)
		{
			return;
		}
		// The countdown pauses along with movement while TimeFreeze is set, so frozen time does
		// not use up the lifetime.
		m_MaxLiveTimer -= Time.deltaTime;
		if(m_MaxLiveTimer<=0)
		{
			Dead();
		}
	}
}
