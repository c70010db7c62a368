/*
 * Diving gunship. It flies straight until within AttackDistance, then dives at FuChongSpeed while
 * steering toward a ShotTarget fixed at spawn. Within ShouldUpDistance it steers to a point
 * ReturnHorizontal to a random side and ReturnHeight up, and dives again on arrival. It fires only
 * while diving within FireDistance: each shot spawns a bullet at a fire point and rolls HitRate to
 * damage the player directly.
 */
using UnityEngine;

public class XCFuChongJiQiangAirShip : XCBaseEnemyController {

	public float FuChongSpeed = 50f;//扑击时的速度
	public float FireDistance = 50f;	//射击距离
	public float ShouldUpDistance = 30f;
	public float ReturnHeight = 100.0f;		//返回地平线的值
	public float ReturnHorizontal = 150.0f;
	
	protected bool isFuChong;						//是否开始扑击
	protected bool isReturn;
	protected float DistanceToPlayer ;
	protected Vector3 ReturnTarget;					//返回第一个目标，返回目标上方100米是第二个目标
	protected Vector3 ShotTarget;


	public GameObject Bullet;						//子弹
	public Transform[] FirePosition;				//发射子弹的位置
	private int ShotIndex;							//位置索引
	private int ShotCount;							//位置的数量

	public AudioClip[] FireSounds;								//开火声音
	public AudioClip[] AttackSounds;							//打击声音
	

	
	
	protected override void ExtraInitial()
	{
		ShotTarget = m_PlayerTransform.position + new Vector3(-0.05f , 2f , 0);

		Vector3 oriEA = m_Self.eulerAngles;
		
		m_Self.LookAt(ShotTarget);
		
		Vector3 targEA = m_Self.eulerAngles;
		
		m_Self.eulerAngles = new Vector3(oriEA.x , targEA.y , targEA.z);
		
		ShotCount = FirePosition.Length;
		ShotIndex = 0;
	}
	
	protected override void Move()
	{
		DistanceToPlayer = Vector3.Distance(m_PlayerTransform.position , m_Self.position);

		NormalMove ();
		FuChongMove ();
		ReturnMove ();
	}
	
	
	
	protected override void Fire()
	{
		if(!isFuChong)
		{
			return;
		}
		if(m_fireTimer < frequency)
		{
			return;
		}
		// If the player is out of range, m_fireTimer keeps running, so a shot fires as soon as the
		// player comes within FireDistance.
		if(DistanceToPlayer >= FireDistance)
		{
			return;
		}

		m_fireTimer = 0f;
		
		if(Bullet == null )
		{
			Debug.LogError("The Bullet is Null!~");
			return;
		}

		// The bullet comes from the FX pool and is parented to its fire point, so it follows the
		// ship. The damage to the player is applied below.
		Transform bullet = PoolsManagerHelper.InstaniateFromPoolsManager(m_FXPool ,Bullet);
		
		bullet.position = FirePosition[ShotIndex].position;
		bullet.rotation = FirePosition[ShotIndex].rotation;
		bullet.SetParent(FirePosition[ShotIndex]);
		ShotIndex ++;
		if(ShotIndex >= ShotCount)
		{
			ShotIndex = 0;
		}
		
		m_attcdTimer++;

		//计算命中率
		int hitrandom = UnityEngine.Random.Range(0, 100);
		//播放发射声音
		if(FireSounds.Length > 0)
		{
            AudioSource.PlayClipAtPoint(FireSounds[UnityEngine.Random.Range(0, FireSounds.Length)], m_PlayerTransform.position);
		}
		//击中
		if (HitRate * 100 > hitrandom) 
		{
			m_Player.GetComponent<XCPlayerController> ().ApplyDamage (hurt, Attack);
			//播放击中声音
			if(AttackSounds.Length > 0)
			{
                AudioSource.PlayClipAtPoint(AttackSounds[UnityEngine.Random.Range(0, AttackSounds.Length)], m_PlayerTransform.position);
			}
		}
	}
	
	private void NormalMove()
	{


		if(isFuChong || isReturn)
		{
			return;
		}
		if(DistanceToPlayer <= AttackDistance)
		{
			isFuChong = true;		
		}
		
		transform.Translate (Vector3.forward * Time.deltaTime * MoveSpeed);
	}

	private void FuChongMove()
	{
		if(!isFuChong)
		{
			return;
		}
		
		if(DistanceToPlayer <= ShouldUpDistance)
		{
			// side is 0 or 1, giving local right or left by ReturnHorizontal. The ship is put back
			// once the point is measured.
			int side = UnityEngine.Random.Range (0 , 2);
			
			Vector3 oriVec = m_Self.position;//临时缓存当前位置
			
			if(side == 0)
			{
				m_Self.Translate(ReturnHorizontal , 0 , 0);
			}else
			{
				m_Self.Translate(-ReturnHorizontal , 0 , 0);
			}
			
			ReturnTarget = m_Self.position;//缓存平移后的 返回目标
			ReturnTarget += new Vector3(0 , ReturnHeight , 0);//位移返回高度
			m_Self.position = oriVec;//回归临时缓存的位置
			
			isFuChong = false;
			isReturn = true;
			
			return;
		}
		
		
		// Each dive frame turns RotateSpeed * FrameTime of the way to ShotTarget, e.g. 20 * 0.016
		// = 0.32, and then moves forward.
		Quaternion orios = m_Self.rotation;
		
		m_Self.LookAt(ShotTarget);
		
		Quaternion targes = m_Self.rotation;
		
		m_Self.rotation = orios;
		
		m_Self.rotation = Quaternion.Lerp(orios , targes , RotateSpeed * FrameTime);
		transform.Translate (Vector3.forward * Time.deltaTime * FuChongSpeed);
		
		
	}
	
	/// <summary>
	/// 返回初始位置
	/// </summary>
	private void ReturnMove()
	{
		if(!isReturn)
		{
			return;
		}
		// On arrival it switches back to diving without moving this frame. The next frame's
		// FuChongMove resumes steering toward ShotTarget.
		if(Vector3.Distance(m_Self.position , ReturnTarget) <=30)
		{
			isReturn = false;
			isFuChong = true;
			return;
		}
		
		Quaternion orios = m_Self.rotation;
		
		m_Self.LookAt(ReturnTarget);
		
		Quaternion targes = m_Self.rotation;
		
		m_Self.rotation = orios;
		
		m_Self.rotation = Quaternion.Lerp(orios, targes , RotateSpeed * FrameTime);
		transform.Translate (Vector3.forward * Time.deltaTime * FuChongSpeed);
	}

}
