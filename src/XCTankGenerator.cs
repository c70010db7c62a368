/*
 * Adds TotalCount to the global enemy count at start. After BornTime, every GenerateTime it spawns
 * OnceCount tanks from the pool, cycling through BornPosition in order, and initialises each with
 * MonsterID. The timer pauses during TimeFreeze.
 */
using UnityEngine;
using PathologicalGames;

public class XCTankGenerator : XCBaseGeneratorManager {

	private SpawnPool EnemyPool;

	private float m_timer;

	public Transform[] BornPosition;

	private int BornPositionCount;

	private int BornIndex;

	// Use this for initialization
	void Start () {
		EnemyPool = PoolManager.Pools["EnemyPool"];
		m_timer = BornTime;
		BornPositionCount = BornPosition.Length;
		BornIndex = 0;

		GameManager.instance.AllEnemyCount += TotalCount;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (GameManager.instance.TimeFreeze)
		{
			return;
		}
		
		m_timer -= Time.deltaTime;

		// Spawning stops once fewer than OnceCount remain. With TotalCount 7 and OnceCount 3, two
		// waves spawn and 1 tank is left.
		if (m_timer > 0 || TotalCount < OnceCount)
		{
			return ;
		}
		m_timer = GenerateTime;

		for (int i = 0; i < OnceCount; i++) {

			Transform temp_tf = EnemyPool.Spawn(GenerateObjName);
			temp_tf.position = BornPosition[BornIndex].position;

			temp_tf.rotation = BornPosition[BornIndex].rotation;
			temp_tf.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
			BornIndex ++;
			if (BornIndex >= BornPositionCount)
			{
				BornIndex = 0;
			}
			TotalCount --;
		}
	}
}
