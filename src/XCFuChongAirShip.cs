/*
 * Diving airship with phases kept in isFuChong and isReturn. It flies forward until within
 * AttackDistance, then dives at FuChongSpeed toward a ShotTarget fixed at spawn, firing as it
 * goes. Within ShouldUpDistance it climbs to a point off to a random side, then dives again. Each
 * phase change starts an iTween turn, and its completion callback switches on per-frame smoothing
 * toward the new target.
 */
using UnityEngine;

public class XCFuChongAirShip : XCBaseEnemyController {

	public float FuChongSpeed = 50f;//扑击时的速度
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
	
	protected bool isShouldContinueRotate;//是否应该进入持续旋转状态
	protected Vector3 ShouldLookAt;				//应该看向的位置
	
	
	protected override void ExtraInitial()
	{

		// This is captured once per Initial, so the dives keep aiming 2 units above where the
		// player stood at spawn.
		ShotTarget = m_PlayerTransform.position + new Vector3(-0.05f , 2f , 0);


		Vector3 oriEA = m_Self.eulerAngles;
		
		m_Self.LookAt(ShotTarget);
		
		Vector3 targEA = m_Self.eulerAngles;
		
		// Keeping the original pitch while taking yaw and roll from the look-at turns the ship
		// toward the player without tilting it.
		m_Self.eulerAngles = new Vector3(oriEA.x , targEA.y , targEA.z);
		
		ShotCount = FirePosition.Length;
		ShotIndex = 0;
	}

	protected override void Move()
	{
		DistanceToPlayer = Vector3.Distance(m_PlayerTransform.position , m_Self.position);

		// The frame that starts a dive also runs FuChongMove, so in that frame the ship moves by
		// both MoveSpeed and FuChongSpeed.
		ContinueRotateFromItween();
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
		// m_fireTimer resets on each shot, so shots are spaced by frequency. m_attcdTimer only
		// advances on a shot. With frequency 0.5, attcd 3 and FireRate 3.5, three shots come 0.5 s
		// apart and the fourth follows 3.5 + 0.5 = 4 s after the third.
		if(m_fireTimer < frequency)
		{
			return;
		}

		m_fireTimer = 0f;
		
		if(Bullet == null )
		{
			Debug.LogError("The Bullet is Null!~");
			return;
		}
		
		Transform bullet = m_EnemyPool.Spawn(Bullet.name);

		bullet.position = FirePosition[ShotIndex].position;
		bullet.rotation = FirePosition[ShotIndex].rotation;

		bullet.GetComponent<XCAirShipBullet> ().Initial(Attack , hurt , HitRate);
		ShotIndex ++;
		if(ShotIndex >= ShotCount)
		{
			ShotIndex = 0;
		}
		
		m_attcdTimer++;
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
			Vector3 oriEA = m_Self.eulerAngles;
			
			m_Self.LookAt(ShotTarget);
			
			Vector3 targEA = m_Self.eulerAngles;
			
			m_Self.eulerAngles = oriEA;		
			
			// oriEA is restored so iTween starts from the current facing. Smoothing stays off
			// until the EndRotateToPlayer callback.
			iTween.RotateTo (gameObject , iTween.Hash("rotation" , targEA ,"time" , 2f , "oncomplete" , "EndRotateToPlayer"));
			isShouldContinueRotate = false;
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
			// Random.Range with int bounds excludes the upper bound, so side is 0 or 1.
			int side = UnityEngine.Random.Range (0 , 2);
			
			Vector3 oriVec = m_Self.position;//临时缓存当前位置
			
			if(side == 0)
			{
				// Translate works in local space, so the offset runs along the ship's right axis.
				// The point is then raised in world space and the ship is put back; only the
				// target is kept.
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

			Vector3 oriEA = m_Self.eulerAngles;

			m_Self.LookAt(ReturnTarget);
			
			Vector3 targEA = m_Self.eulerAngles;

			m_Self.eulerAngles = oriEA;
		

			iTween.RotateTo (gameObject , iTween.Hash("rotation" , targEA ,"time" , 5f , "oncomplete" , "EndRotateToReturnTarget"));
			isShouldContinueRotate = false;

			return;
		}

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
		// Within 30 units of the return point, the ship dives toward the same ShotTarget again
		// with a 5 s turn.
		if(Vector3.Distance(m_Self.position , ReturnTarget) <=30)
		{
			isReturn = false;
			isFuChong = true;
			Vector3 oriEA = m_Self.eulerAngles;

			m_Self.LookAt(ShotTarget);
			
			Vector3 targEA = m_Self.eulerAngles;

			m_Self.eulerAngles = oriEA;		
			
			iTween.RotateTo (gameObject , iTween.Hash("rotation" , targEA ,"time" , 5f , "oncomplete" , "EndRotateToPlayer"));
			isShouldContinueRotate = false;
		}
		
		transform.Translate (Vector3.forward * Time.deltaTime * FuChongSpeed);
	}
	
	/// <summary>
	/// 根据Itween动画持续旋转
	/// </summary>
	private void ContinueRotateFromItween()
	{
		if(!isShouldContinueRotate)
		{
			return;
		}
		Quaternion orificialQua = m_Self.rotation;
		
		m_Self.LookAt(ShouldLookAt);
		
		Quaternion shouldLookAtQua = m_Self.rotation;
		
		m_Self.rotation = orificialQua;
		
		m_Self.rotation = Quaternion.Lerp(m_Self.rotation, shouldLookAtQua ,RotateSpeed* Time.deltaTime);
	}
	
	private void EndRotateToPlayer()
	{
		isShouldContinueRotate = true;
		ShouldLookAt = ShotTarget;
	}
	
	private void EndRotateToReturnTarget()
	{
		isShouldContinueRotate = true;
		ShouldLookAt = ReturnTarget;
	}
}
