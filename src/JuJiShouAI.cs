/*
 * Drives a boss enemy through a state machine. Start registers one State object per BossState
 * value, starts in Born with Global as the global state, and Update passes each frame on to
 * SMUpdate. The state classes read and write the public fields here. The private parameterless
 * methods are named as strings in iTween onstart and oncomplete options, which chains the intro
 * jumps and the later moves into state changes. Hits arrive through ApplyDamage and
 * ApplyPenetrateDoubleDamage. These lower life and, while m_isShouldAddHitDamage is set, add to
 * m_HitBackDamageTimer, which states compare against their break thresholds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class JuJiShouAI : BossStateInitial {

	public enum BossState{
		Global,
		Born,
		GuiDiSheJiFrst,
		ZhenDiZhuanYi,
		SwitchState,
		FlyDiuShouLei,
		JuJiShouFallDown,
		JuJiShouNormalDiuShouLei,
		Dead
	}

	public enum HurtPosition{
		Body,
		Head
	}

	[HideInInspector]
	public HurtPosition lastHurtPosition = HurtPosition.Head;

	public float JuJiShouDengChangRunTime = 5;

	public float MoveSpeed = 20;

	public float RotateSpeed = 20;
		
	public float PoseSpeed = 20;
	
	public float TurnToPlayerBeforePoseTime = 1f;

	public float PoseLobTime = 1.14f;

	public float lobHeight = 5;

	public float GuiDiShotRate = 2;

	public int GuiDiShotDamage = 100;

	public int JiTuiSheJizBreakDamage = 200;

	public float JuJiShouDiuShouLeiRate = 3f;

	public int JujiShouFallDownDamage = 300;

	/// <summary>
	/// True while a flight tween is under way. FlyDiuShouLei reacts to its fall-down threshold only
	/// when this is false, that is, while the boss hovers at a point.
	/// </summary>
	public bool isMoveOnTheSky = true; 
	
	public float JuJiShouNormalDiuShouLeiRate = 0.3f;
	
	public int ShouLeiDamage = 50;
	
	public int ShouLeiMoveSpeed = 30;
	
	public int ShouLeiRotateSpeed = 30;

	public int ShouLeiGroupSingleDamage = 50;

	public int ShouLeiGroupSingleHP = 50;

	public int ShouLeiGroupRotateSpeed = 500;

	public int ShouLeiGroupMoveSpeed = 10;

	public int HitBackDeadDashDamage = 300;

	public int ZiBaoDamage = 300;

	/// <summary>
	/// Maps each BossState to the single State instance that is reused every time the machine
	/// enters that state.
	/// </summary>
	Dictionary<BossState, State<JuJiShouAI>> DBoss;
	
	StateMachine<JuJiShouAI> StateMachine;

	private SpawnPool m_EnemyPool;
	
	[HideInInspector]
	public Animator m_animator;
	[HideInInspector]
	public AnimatorStateInfo m_asi;
	
	public CanYing CanYing;
	public Vector3[] path;
	
	public Transform DengChangRunPath;
	
	public Transform ErDuanToCarPoint1;
	
	public Transform ErDuanTOCarPoint2;	
	
	[HideInInspector]
	public bool DengChangRunOver;	
	
	public GameObject JumpContainer;	
	
	[HideInInspector]
	public Transform m_player;
	[HideInInspector]
	public XCPlayerController m_XcPC;

	/// <summary>
	/// Holds the player position at the boss's own height. It is captured once in Start and never
	/// refreshed, so LookAt on it turns the boss only around the vertical axis.
	/// </summary>
	[HideInInspector]
	public Vector3 ShouldLookPlayerPosition;
	
	public Transform JuJiPoints;
	
	public Vector3 LastJuJiPosition;	
	
	[HideInInspector]
	public bool m_isShouldAddHitDamage;
	
	/// <summary>
	/// Holds accumulated damage, not time. The damage methods add to it while
	/// m_isShouldAddHitDamage is true, and states compare it with JiTuiSheJizBreakDamage,
	/// JujiShouFallDownDamage or HitBackDeadDashDamage. It is reset to 0 when a phase starts or
	/// ends.
	/// </summary>
	[HideInInspector]
	public float m_HitBackDamageTimer;	
	
	public Transform FlyPoints;
	
	/// <summary>
	/// IsUpOver sets this when the climb tween ends, and FlyDiuShouLei waits on it. That state's
	/// Exit clears it again.
	/// </summary>
	[HideInInspector]
	public bool isUp;
	
	public Transform Ground;	
	
	[HideInInspector]
	public bool m_isShouldDiuShouLei;	
	
	public GameObject ShouLei;	
	
	public int ShouLeiHP;
	
	public GameObject ShouLeiGroup;	
	
	public Transform ShouLeiGroupPosition;
	
	public Transform DeadPoint;
	
	public bool IsDeadDash;	

	public GameObject ZiBaoLeiGuan;

	[HideInInspector]
	public List<JuJiShouBombGroup> Ljjsbg;

	public GameObject AttackedAudio;

	public AudioClip ShangTangAudio;

	public AudioClip ShotAudio;

	public GameObject DeadEffect;
	// Use this for initialization
	
	void Start () {

		DBoss = new Dictionary<BossState, State<JuJiShouAI>>();	

		StateMachine = new StateMachine<JuJiShouAI>(this);

		DBoss.Add(BossState.Global, new JuJiShouGlobal());				
		
		DBoss.Add(BossState.Born, new JuJiShouBorn());

		DBoss.Add(BossState.GuiDiSheJiFrst, new JuJiShouGuiDiSheJiFirst());

		DBoss.Add(BossState.ZhenDiZhuanYi, new JuJiShouZhenDiZhuanYi());

		DBoss.Add(BossState.SwitchState, new JuJiShouSwitchState());

		DBoss.Add(BossState.FlyDiuShouLei, new JuJiShouFlyDiuShouLei());

		DBoss.Add(BossState.JuJiShouFallDown, new JuJiShouFallDown());

		DBoss.Add(BossState.JuJiShouNormalDiuShouLei, new JuJiShouNormalDiuShouLei());

		DBoss.Add(BossState.Dead, new JuJiShouDead());		

		// DBoss has to be filled before these calls, because GetState indexes it directly.
		StateMachine.SetCurrentState(GetState(BossState.Born));		
		
		StateMachine.SetGlobalState(GetState(BossState.Global));
		
		m_animator = GetComponent<Animator>();
		
		m_player = GameObject.FindWithTag("Player").transform;
		
		m_XcPC = m_player.GetComponent<XCPlayerController>();
		
		CanYing = GetComponent<CanYing>();
		
		ShouldLookPlayerPosition = new Vector3(m_player.position.x, transform.position.y, m_player.position.z);
		
		LastJuJiPosition = ErDuanTOCarPoint2.position;

		m_EnemyPool = PoolManager.Pools["EnemyPool"];

		Ljjsbg = new List<JuJiShouBombGroup>();
	}
	
	
	// Update is called once per frame
	void Update () {
		
		StateMachine.SMUpdate();
	}

	public StateMachine<JuJiShouAI> GetFSM() {
		return StateMachine;
	}

	public State<JuJiShouAI> GetState (BossState state) {
		
		return DBoss[state];
	}

	private void OnDrawGizmos() {
		
		
		if (path != null) {
			iTween.DrawPath(path);
			
		}
	}

	private void DengChangRunComplete () {
		
		DengChangRunOver = true;
	}

	/// <summary>
	/// Ends the intro lob from Born. Setting PoseSpeed to 0 stops Born's forward drift. The
	/// container is moved onto the boss before parenting so the boss does not shift, because
	/// JumpToSomePosition moves that container. After a 1 s pause each, ErDuanToCarFirst and
	/// ErDuanToCarSecond jump to the two car points in turn, each one started by the previous
	/// jump's oncomplete callback.
	/// </summary>
	private void PosOver () {
		
		PoseSpeed = 0;

		CanYing.isStart = false;

		JumpContainer.transform.position = transform.position;

		transform.SetParent(JumpContainer.transform);

		StartCoroutine(ErDuanToCarFirst());

	}

	private IEnumerator ErDuanToCarFirst () {

		yield return new WaitForSeconds(1);

		CanYing.isStart = true;

		m_animator.Play(Animator.StringToHash("Base Layer.Pose"), 0, 0);

		JumpToSomePosition(ErDuanToCarPoint1.position, PoseLobTime, lobHeight, "ErDuanToCarOver");
	
	}

	private void ErDuanToCarOver () {

		CanYing.isStart = false;

		StartCoroutine(ErDuanToCarSecond());
	}

	private IEnumerator ErDuanToCarSecond () {

		yield return new WaitForSeconds(1);

		CanYing.isStart = true;

		m_animator.Play(Animator.StringToHash("Base Layer.Pose"), 0, 0);

		JumpToSomePosition(ErDuanTOCarPoint2.position, PoseLobTime, lobHeight, "SanDuanToCarOver");
	}

	/// <summary>
	/// Final landing of the intro. Unparenting lets later moves act on the boss directly. The boss
	/// then faces the player and switches to GuiDiSheJiFrst after 1 s. Counting hit damage starts
	/// here for that state's break check.
	/// </summary>
	private void SanDuanToCarOver () {
		transform.SetParent(null);

		CanYing.isStart = false;
		
		transform.LookAt(ShouldLookPlayerPosition);
		
		StartCoroutine(YanChiChangState(1, BossState.GuiDiSheJiFrst));
		
		m_isShouldAddHitDamage = true;
	}

	private IEnumerator YanChiChangState (float time, BossState bs) {
		
		yield return new WaitForSeconds(time);
		
		StateMachine.ChangeState(GetState(bs));
		
	}

	/// <summary>
	/// Resolves the kneeling shot. The player takes GuiDiShotDamage using the inherited att, and
	/// the GuiDiShot and BeginAttack bools set by JuJiShouGuiDiSheJiFirst are cleared. Damage
	/// counting then stops and resets before the move to ZhenDiZhuanYi.
	/// </summary>
	private void GuiDiSheJiOver () {
		AudioSource.PlayClipAtPoint(ShotAudio, m_player.position);
		m_animator.SetBool("GuiDiShot", false);

		m_animator.SetBool("BeginAttack", false);
		
		m_XcPC.ApplyDamage(GuiDiShotDamage, att);
		
		m_isShouldAddHitDamage = false;
		
		m_HitBackDamageTimer = 0;		
		
		StateMachine.ChangeState(GetState(BossState.ZhenDiZhuanYi));
	}

	private void ChangeStateToGuiDiSheJi () {

		transform.SetParent(null);

		CanYing.isStart = false;
		
		transform.LookAt(ShouldLookPlayerPosition);
		
		StateMachine.ChangeState(GetState(BossState.GuiDiSheJiFrst));
	}

	/// <summary>
	/// Called when the climb tween in FlyDiuShouLei ends. Setting isUp lets that state's Execute
	/// move past its climb phase.
	/// </summary>
	private void IsUpOver () {
		
		isUp = true;
		
		CanYing.isStart = false;
		
		m_HitBackDamageTimer = 0;
		
		m_isShouldAddHitDamage = false;
	}



	/// <summary>
	/// Runs on arrival at a fly point. It triggers the throw animation, and clearing isMoveOnTheSky
	/// allows FlyDiuShouLei to react to the fall-down threshold.
	/// </summary>
	private void ToFlyPointOver () {
		
		m_animator.SetBool("ShouldDiuShouLei", true);
		
		CanYing.isStart = false;
		
		isMoveOnTheSky = false;
	}

	private void NormalToFlyPointOver () {

		m_animator.SetBool("ShouldOnTheSky", true);
		
		CanYing.isStart = false;
		
		isMoveOnTheSky = false;
		
		m_isShouldDiuShouLei = false;

	}	

	/// <summary>
	/// Spawns a spinning grenade group from the enemy pool at ShouLeiGroupPosition, aimed 2 units
	/// above the player. Random.Range(0, 3) on ints yields 0, 1 or 2, which picks x, y or z spin.
	/// The group is added to Ljjsbg so that Complete can remove it.
	/// </summary>
	void GenerateShouLei () {
		
		Transform go = PoolsManagerHelper.InstaniateFromPoolsManager(m_EnemyPool, ShouLeiGroup);

		go.position = ShouLeiGroupPosition.position;
		
		// Zeroes the rotating child of a group that may have been reused from the pool, so each
		// throw starts from the same layout.
		go.GetChild(0).transform.localEulerAngles = Vector3.zero;
		
		go.LookAt(m_player.position + new Vector3(0, 2, 0));

		JuJiShouBombGroup jjsbg = go.GetComponent<JuJiShouBombGroup>();
		
		Ljjsbg.Add(jjsbg);
		
		JuJiShouBombGroup.BombState bs= (JuJiShouBombGroup.BombState)UnityEngine.Random.Range(0, 3);

		jjsbg.Initial(ShouLeiGroupMoveSpeed, ShouLeiGroupRotateSpeed, ShouLeiGroupSingleDamage, bs, ShouLeiGroupSingleHP);

	}
	
	public void GenerateSingleShouLei () {
		
		Transform shou_lei = PoolsManagerHelper.InstaniateFromPoolsManager(m_EnemyPool, ShouLei);

		shou_lei.position = transform.position;
		
		shou_lei.rotation = transform.rotation;
		
		shou_lei.GetComponent<JuJiShouSingleShouLei>().Initial(ShouLeiMoveSpeed, ShouLeiHP, ShouLeiDamage, ShouLeiRotateSpeed);
		
	}

	private void FallDownBegin () {

		// Drops straight down to Ground's height over PoseLobTime (1.14 s by default) while
		// keeping x and z. FallDownOver then hands control to SwitchState.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x, Ground.position.y, transform.position.z),
		                                                         "time", PoseLobTime,
		                                                         "easetype", iTween.EaseType.linear,
		                                                         "oncomplete", "FallDownOver"));
	
	}

	private void FallDownOver () {
		m_animator.SetBool("FallDown", false);
		
		StateMachine.ChangeState(GetState(BossState.SwitchState));
	}

	/// <summary>
	/// Integer formula: att² / (att + def) + weapon damage, where def is inherited. Example: attack
	/// 100, def 100 and weapon 20 give 10000 / 200 + 20 = 70. Integer division drops any fraction.
	/// </summary>
	private int CaculateDamage(int playerAttack, int weapondamage) {
		
		return playerAttack * playerAttack / (playerAttack + def) + weapondamage;
	}
	
	/// <summary>
	/// Handles body hits. Each call wears armour down by Penetrate before damage is applied, and
	/// while arm stays above 0 only a tenth of the damage counts. Example: with arm 20 and
	/// Penetrate 8, the first two hits leave arm at 12 and then 4 and deal 10%. The third hit drops
	/// arm to -4 and deals full damage. The same amount feeds m_HitBackDamageTimer when counting is
	/// on.
	/// </summary>
	public void ApplyDamage (int PlayerAttack, int WeaponDamage, int Penetrate, HurtPosition position) {
		
		arm = arm - Penetrate;
		
		int damage = CaculateDamage(PlayerAttack, WeaponDamage);
		
		if (arm > 0) {
			life -= damage * 0.1f;
			if (m_isShouldAddHitDamage) {
				m_HitBackDamageTimer += damage * 0.1f;
			}
		}
		else {
			life -= damage;
			if (m_isShouldAddHitDamage) {
				m_HitBackDamageTimer += damage;
			}
		}
		
		lastHurtPosition = position;
	}
	
	/// <summary>
	/// Handles head hits. These leave arm untouched and are not reduced by it, and they count
	/// double, both against life and toward the hit-damage total.
	/// </summary>
	public void ApplyPenetrateDoubleDamage (int PlayerAttack, int WeaponDamage, HurtPosition position) {
		
	
		
		int damage = CaculateDamage(PlayerAttack, WeaponDamage);
		
		life -= damage * 2f;
		
		lastHurtPosition = position;
		
		if (m_isShouldAddHitDamage) {
			m_HitBackDamageTimer += damage * 2f;
		}
	}

	void CanYingBegin () {
		CanYing.isStart = true;
	}

	void MoveBegin () {
		
		isMoveOnTheSky = true;
	}

	void MoveBeginSec () {
		
		isMoveOnTheSky = true;
		
		m_isShouldDiuShouLei = true;
	}
	
	/// <summary>
	/// Moves the boss in an arc. The container slides linearly to targetPosition over lobtime,
	/// while the boss, its child, rises by height in the first half and falls back in the second;
	/// the two motions add up to a lob. The boss must already be parented to JumpContainer with the
	/// container placed on it. completeMethod is sent to the boss when the descent ends. With
	/// lobtime 1.14, each half lasts 0.57 s.
	/// </summary>
	public void JumpToSomePosition(Vector3 targetPosition, float lobtime, float height, string completeMethod) {
		iTween.MoveTo(JumpContainer, iTween.Hash("position", targetPosition, 
		                                         "time", lobtime,
		                                         "easeType", iTween.EaseType.linear));
		
		iTween.MoveBy(gameObject, iTween.Hash("y", height,
		                                      "time", lobtime / 2,
		                                      "easeType", iTween.EaseType.easeOutQuad));
		
		iTween.MoveBy(gameObject, iTween.Hash("y", -height,
		                                      "time", lobtime / 2,
		                                      "delay", lobtime / 2,
		                                      "easeType", iTween.EaseType.easeInCubic,
		                                      "oncomplete", completeMethod
		                                      ));
	}

	void DeadJumpOver () {
		transform.LookAt(m_player);
		m_animator.SetBool("Dead", true);
	}

	/// <summary>
	/// Starts the final charge. IsDeadDash lets JuJiShouDead move the boss forward and lets the
	/// attack detectors explode on contact with the player. The damage total restarts at 0 to
	/// measure the damage needed to stop the charge.
	/// </summary>
	void DeadDash () {

		IsDeadDash = true;
		
		if (ZiBaoLeiGuan != null) {
			ZiBaoLeiGuan.SetActive(true);
		}		
		
		m_isShouldAddHitDamage = true;
		
		m_HitBackDamageTimer = 0;

	}

	/// <summary>
	/// Places DeadEffect 10 units behind the boss along its own forward axis by translating there
	/// in local space, spawning the effect, and moving back.
	/// </summary>
	public void Complete () {
		
		
		Vector3 oldPosition = transform.position;
		
		transform.Translate(0, 0, -10);
		
		GameObject go = GameObject.Instantiate(DeadEffect);
		
		go.transform.position = transform.position;
		
		transform.position = oldPosition;
		
		GameManager.instance.bossIsKilled = true;

		// The length is read once. Each Dead call removes that group from Ljjsbg when the group's
		// boss reference is this object, so calling Dead on index 0 every time works through all
		// of them.
		for (int i = 0, length = Ljjsbg.Count; i < length; i++) {
			Ljjsbg[0].Dead();
		}

		Ljjsbg = null;

	}

	public void PlayClipAtSide () {
		AudioSource.PlayClipAtPoint(ShangTangAudio, m_player.position);
	}

}
