/*
 * A ground enemy tank that drives back and forth and keeps its turret aimed at the player. It
 * fires when the player is inside AttackDistance and rolls HitRate to damage the player directly.
 * It shows more smoke as its HP drops. Initial records the starting HP that the smoke thresholds
 * are measured against. ExtraUpdateAction turns the turret and checks smoke. Move only counts
 * patrol distance once the first shot has set isFire. Dead returns the smoke effects to the FX
 * pool before the base death runs.
 */
using UnityEngine;

public class XCTank : XCGroundEnemyBase {

	public Transform PaoTai;

	public GameObject Bullet;

	public Transform FirePosition;

	public float PaoTaiRotateSpeed = 20f;

	public float HangDistance = 150f;

	public float SwitckTime = 2f;

	protected bool isBackWard;

	/// <summary>
	/// Distance covered in the current direction, counted only after the first shot.
	/// </summary>
	protected float DistanceTimer;

	protected bool isFire;

	protected float m_SwitchTimer;

	public AudioClip[] FireSounds;

	public AudioClip[] AttackSounds;

	public Transform IsAttackedEffect;

	private float m_oriLife;

	public Transform[] SmokePositions;

	public GameObject SmokeEffect;

	private int m_smokeCounter;

	private System.Collections.Generic.List<GameObject> m_SmokeList;

	private void RotateToPlayer(){

		if (PaoTai == null)
		{
			Debug.LogError("PaoTai Is Null!~~!~!!~");
			return;
		}
		// LookAt gives the target rotation, and the saved rotation is then eased toward it at
		// PaoTaiRotateSpeed * deltaTime per frame.
		Quaternion LocalRotation = PaoTai.transform.rotation;
		PaoTai.transform.LookAt(m_Player.transform);
		Quaternion targetRotation = PaoTai.transform.rotation;
		PaoTai.transform.rotation = Quaternion.Lerp(LocalRotation,targetRotation,Time.deltaTime * PaoTaiRotateSpeed);
		Vector3 temp_Vec3 = PaoTai.transform.eulerAngles;
		// Zeroing the X angle keeps the turret level and turning only around its vertical axis.
		PaoTai.transform.eulerAngles = new Vector3(0,temp_Vec3.y,temp_Vec3.z);
	}

	protected override void Fire(){

		float temp_distance = Vector3.Distance(m_Self.position,m_PlayerTransform.position);

		if (temp_distance >= AttackDistance)
		{
			return;
		}

		// The fire timer resets as soon as the player is in range, before the bullet check.
		m_fireTimer = 0;

		if (Bullet == null)
		{
			Debug.LogError("The Bullet is Null!~");
			return;
		}
		isFire = true;

		Transform temp_Bullet = PoolsManagerHelper.InstaniateFromPoolsManager(m_FXPool,Bullet);
		temp_Bullet.position = FirePosition.position;
		temp_Bullet.rotation = FirePosition.rotation;
		// The shell is parented to the muzzle, so it moves with the turret.
		temp_Bullet.SetParent(FirePosition);

		m_attcdTimer ++;

		int tmp_seed = Random.Range(0,100);

		if (FireSounds.Length > 0)
		{
			AudioSource.PlayClipAtPoint(FireSounds[Random.Range(0,FireSounds.Length)],m_PlayerTransform.position);
			
		}

		// tmp_seed is 0 to 99. HitRate 0.3 hits on seeds 0 to 30, which is 31 out of 100. Damage
		// comes from this roll, not from the spawned shell.
		if (HitRate * 100 >= tmp_seed)
		{
			m_Player.GetComponent<XCPlayerController>().ApplyDamage(hurt,Attack);
			if (AttackSounds.Length > 0)
			{
				AudioSource.PlayClipAtPoint(AttackSounds[Random.Range(0,AttackSounds.Length)],m_PlayerTransform.position);		
			}
		}
	}

	protected override void Move(){

		// After each turnaround, the tank stands still with its animator paused until
		// m_SwitchTimer runs out.
		float distance = MoveSpeed * FrameTime;
		m_SwitchTimer -= FrameTime;

		if (m_SwitchTimer >= 0)
		{
			Ani.speed = 0f;
			return;
		}
		Ani.speed = 1f;

		// Before the first shot, DistanceTimer stays 0, so the tank keeps driving in one
		// direction.
		if (isFire)
		{
			DistanceTimer += distance;
		}
		if (isBackWard)
		{
			m_Self.Translate(0,0,-distance);
		}
		else{
			m_Self.Translate(0,0,distance);
		}

		if (DistanceTimer >= HangDistance)
		{
			DistanceTimer = 0;
			isBackWard = !isBackWard;
			m_SwitchTimer = SwitckTime;
			// IsBack is flipped to match the animator state the tank is leaving.
			if (Ani.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.TankForward"))
			{
				Ani.SetBool("IsBack",true);
			}
			else{
				Ani.SetBool("IsBack",false);
			}
		}
	}

	protected override void ExtraInitial(){
		m_MiniMapRate = 0.03f;
		Ani = GetComponent<Animator>();

		PoolsManagerHelper.PrealoadToPoolsManager(m_FXPool,IsAttackedEffect.gameObject);
	}

	protected override void ExtraUpdateAction(){
		RotateToPlayer();
		SmokeByHp();
	}

	private void SmokeByHp(){
		// m_smokeCounter gates each threshold so it fires only once. If HP starts at 100 and a hit
		// drops it to 45, the 0.8 smoke spawns that frame and the 0.5 smoke spawns the next frame.
		float temp_rate = HP / m_oriLife;

		if (temp_rate <= 0.8f && m_smokeCounter == 0)
		{
			TankGenerateSmokeInPosition();
		}
		else if(temp_rate <= 0.5f && m_smokeCounter == 1)
		{
			TankGenerateSmokeInPosition();
		}
		else if(temp_rate <= 0.2f && m_smokeCounter == 2)
		{
			TankGenerateSmokeInPosition();
		}
	}

	public override void Initial (string MonsterID)
	{
		base.Initial (MonsterID);
		m_oriLife = HP;
		m_smokeCounter = 0;
		m_SmokeList = new System.Collections.Generic.List<GameObject>();
	}

	/// <summary>
	/// SmokePositions is indexed by the counter, so it needs three entries.
	/// </summary>
	private void TankGenerateSmokeInPosition(){
		Transform temp_tf = PoolsManagerHelper.InstaniateFromPoolsManager(m_FXPool,SmokeEffect);
		temp_tf.SetParent(SmokePositions[m_smokeCounter]);
		temp_tf.localPosition = Vector3.zero;

		m_smokeCounter ++;
		m_SmokeList.Add(temp_tf.gameObject);
	}

	public override void Dead ()
	{

		int temp_count = m_SmokeList.Count;
		// Every pass removes the head of the list, so temp_count passes empty it.
		for (int i = 0; i < temp_count; i++) {
			m_FXPool.Despawn(m_SmokeList[0].transform);
			m_SmokeList.Remove(m_SmokeList[0]);
		}
		m_SmokeList = null;



		base.Dead ();
	}
}
