/*
 * Spawns spiders at random offsets around the generator's starting position. Every GenerateTime
 * after BornTime, it schedules up to OnceCount spiders. Each one gets an optional birth effect at
 * once and is spawned from the pool one second later by a coroutine. TotalCount is added to the
 * global enemy count at start, and the timer pauses during TimeFreeze.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class XcSpiderRandomGenerator : XCBaseGeneratorManager {

	public float MinDistanceToPlayer = 10f;

	public float MaxDistanceToPlayer = 50f;

	public float xLowly;

	public float xHighly = 50f;

	public float MinGeneratorTime = 7f;

	public float MaxGeneratorTime = 10f;

	public GameObject Spider;

	private Vector3 m_bornPosition;

	private Vector3 m_oriPosition;

	private float m_timer;

	public GameObject BornEffect;

	private SpawnPool EnemyPool;

	// Use this for initialization
	void Start () {

		m_bornPosition = this.transform.position;

		m_oriPosition = this.transform.position;

		m_timer = BornTime;

		GameManager.instance.AllEnemyCount += TotalCount;

		EnemyPool = PoolManager.Pools["EnemyPool"];
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.instance.TimeFreeze)
		{
			return;
		}
		m_timer -= Time.deltaTime;
		
		// TotalCount drops as spiders are scheduled, so the last wave can be smaller than
		// OnceCount.
		if (m_timer > 0 || TotalCount <= 0)
		{
			return ;
		}
		m_timer = GenerateTime;
	
		// The loop also stops when the total runs out.
		for (int i = 0; i < OnceCount && TotalCount > 0; i++) {

			int xDistanceSeed = Random.Range(0,2);

			int zDistanceSeed = Random.Range(0,2);

			// X uses its own range, xLowly to xHighly, while Z uses the distance range. Each
			// offset gets a random sign.
			float xDistance = Random.Range(xLowly,xHighly);

			float zDistance = Random.Range(MinDistanceToPlayer,MaxDistanceToPlayer);

			if (xDistanceSeed == 0)
			{
				m_bornPosition = new Vector3(m_bornPosition.x + xDistance,m_bornPosition.y,m_bornPosition.z);
			}
			else{
				m_bornPosition = new Vector3(m_bornPosition.x - xDistance,m_bornPosition.y,m_bornPosition.z);
			}

			if (zDistanceSeed == 0)
			{
				m_bornPosition = new Vector3(m_bornPosition.x,m_bornPosition.y,m_bornPosition.z + zDistance);
			}
			else{
				m_bornPosition = new Vector3(m_bornPosition.x,m_bornPosition.y,m_bornPosition.z - zDistance);
			}
			
			if (BornEffect != null)
			{
				Instantiate(BornEffect,m_bornPosition,Quaternion.identity);
			}
			// The counter drops now, before the spider appears, so TotalCount counts scheduled
			// spiders.
			StartCoroutine(ReadyToBorn(m_bornPosition));
			TotalCount --;
			// Resetting to the origin keeps each offset from building on the previous spider's
			// position.
			m_bornPosition = m_oriPosition;
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time and ignores TimeFreeze, so a scheduled spider still appears
	/// while time is frozen.
	/// </summary>
	IEnumerator ReadyToBorn(Vector3 bornPosition){
		yield return new WaitForSeconds(1f);
		Transform spiderTF = EnemyPool.Spawn(GenerateObjName);
		spiderTF.position = bornPosition;
		spiderTF.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
	}
}
