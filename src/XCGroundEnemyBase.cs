/*
 * Ground enemy base. It runs the per-frame loop in FixedUpdate, stops its Animator during
 * TimeFreeze, and turns toward a lure target only in yaw, keeping its pitch.
 */
using UnityEngine;

public class XCGroundEnemyBase : XCBaseEnemyController {
	protected Animator Ani;
	/// <summary>
	/// Initial runs this before InitialMiNiMap, so the 0.03 rate already applies to the first icon
	/// placement.
	/// </summary>
	protected override void ExtraInitial()
	{
		//小地图比例重新设置
		m_MiniMapRate = 0.03f;
		Ani = GetComponent<Animator>();
	}

	/// <summary>
	/// This empty Update replaces the base Update, so the loop below runs once per physics step,
	/// where Time.deltaTime returns the fixed step.
	/// </summary>
	void Update()
	{
	}

	void FixedUpdate()
	{
		m_EnemyLastWorldPosition = transform.position;
		FrameTime = Time.deltaTime;
		//游戏场景暂停
		if(GameManager.instance.TimeFreeze)
		{
			Ani.speed = 0;
			return;
		}
		//受到引力影响
		if(AllureEffect())
		{
			MiNiMapIconMove();
			return;
		}

		Ani.speed = 1;
	
		Move();
		isShouldFire();
		DetectAbsoberRange();
		ExtraUpdateAction();
		MiNiMapIconMove();
	}
	
	protected override bool AllureEffect()
	{
		if(GameManager.instance.AllureTarget != null && GameManager.instance.AllureTarget != transform)
		{
			ChangeAniStateInAllureEffect();
			Transform allureTarget = GameManager.instance.AllureTarget;//缓存引力中心坐标
			
			Quaternion orificialQua = transform.rotation;//缓存引力中心旋转角度
			
			float pitch = transform.eulerAngles.x;
			
			//对准引力中心
			transform.LookAt(allureTarget);
			
			//保持初始欧拉角度x/z
			transform.eulerAngles = new Vector3(pitch , transform.eulerAngles.y , transform.eulerAngles.z);
			
			Quaternion shouldLookAtQua = transform.rotation; //记录应该看向引力中心的角度
			Vector3 shouldLookAtEuler = transform.eulerAngles;
			transform.rotation = orificialQua; // 再回归旋转角度
			
			transform.rotation = Quaternion.Lerp(transform.rotation,shouldLookAtQua, RotateSpeed * FrameTime);//旋转到应该看向引力中心的角度
			
			// Only yaw is compared, so the unit starts advancing as soon as it faces the target
			// horizontally.
			float yangle = Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.y, shouldLookAtEuler.y));
			
			if( yangle <= AllureAngle)
			{
				AllureAction();
			}
			return true;
		}
		return false;
	}

	protected virtual void ChangeAniStateInAllureEffect()
	{ 
	}




}
