/*
 * Spawns airships in line formations at a randomly chosen BornPosition, in one of two modes. In
 * random mode, after BornTime, it spawns a group of OnceCount every GenerateTime until fewer than
 * OnceCount of TotalCount remain. In queue mode, it spawns PerCount groups in order, waiting
 * NextTime[k] after group k. Start adds the matching total to GameManager.AllEnemyCount. Both
 * modes use the same layout: an odd group gets a centre ship plus pairs, and an even group gets
 * pairs straddling the centre.
 */
using UnityEngine;
using PathologicalGames;

public class XcAllAirShipGenerator : XCBaseGeneratorManager {
	
	public Transform[] BornPosition;

	public GameObject AirShip;
	
	/// <summary>
	/// Chooses queue mode, driven by PerCount and NextTime, instead of the timed OnceCount waves.
	/// </summary>
	public bool isPerGenerate;
	
	/// <summary>
	/// Ship count for each queued group, in spawn order.
	/// </summary>
	public int[] PerCount;
	
	/// <summary>
	/// Wait after each queued group, matched by index to PerCount, so it needs at least as many
	/// entries.
	/// </summary>
	public float[] NextTime;

	public float MinGeneratorTime = 22f;

	public float MaxGeneratorTime = 28f;

	/// <summary>
	/// Gap between neighbouring ships in a formation line.
	/// </summary>
	public float DistanceOneByOne = 5f;

	/// <summary>
	/// Replaced by BornTime in Start.
	/// </summary>
	private float m_timer = 2f;

	/// <summary>
	/// Index of the next queued group to spawn.
	/// </summary>
	private int m_per;

	private SpawnPool EnemyPool;
	
	// Use this for initialization
	void Start () {
		m_timer = BornTime;
		
		// Waves take OnceCount each, so a remainder would never spawn; the queue takes PerCount instead.
		if (!isPerGenerate && TotalCount % OnceCount != 0)
		{
			Debug.LogError("Generator has some trouble");
		}
		
		if (isPerGenerate)
		{
			for (int i = 0; i < PerCount.Length; i++) {
				GameManager.instance.AllEnemyCount += PerCount[i];
			}
		}
		else{
			GameManager.instance.AllEnemyCount += TotalCount;
		}
		
		EnemyPool = PoolManager.Pools["EnemyPool"];
	}
	
	// Update is called once per frame
	void Update () {
		// The countdown runs before the TimeFreeze check, so time spent frozen still shortens the
		// wait.
		m_timer -= Time.deltaTime;
		
		if (GameManager.instance.TimeFreeze)
		{
			return;
		}
		
		if (m_timer > 0)
		{
			return ;
		}
		
		
		
		if (isPerGenerate)
		{
			GenerateByQueue();
		}
		else{
			GeneratorRandom();
		}		
		
	}
	
	
	void GeneratorRandom(){
		
		
		// The timer is not reset here, so once too few remain this keeps returning every frame.
		if (TotalCount < OnceCount)
		{
			return ;
		}
		m_timer = GenerateTime;
		// MiddeCount is the number of ships on each side of the centre. 5 gives 2, and 4 also
		// gives 2.
		int temp_IsUneven = OnceCount % 2;
		int MiddeCount = temp_IsUneven == 0 ? OnceCount / 2 : (OnceCount - 1) / 2;	
		
		if (OnceCount <= 0)
		{
			Debug.LogError("Wrong Number!~");
			return;
		}
		
		
		// Both branches subtract exactly OnceCount.
		TotalCount -= temp_IsUneven == 0 ? MiddeCount * 2 : MiddeCount * 2 + 1 ;
	
		
		
		// Spawn points 0 and 1 lay the line along world X. Any higher index lays it along world Z.
		int bornIndex = Random.Range(0,BornPosition.Length);
		Transform temp_bornTF = BornPosition[bornIndex];
		
		
		// Odd group: one ship at the spawn point, then pairs at ±DistanceOneByOne * i. For 5 ships
		// with a gap of 5, they sit at 0, ±5 and ±10.
		if (temp_IsUneven != 0)
		{
			Transform temp_Prefob = EnemyPool.Spawn(GenerateObjName);
			temp_Prefob.position = temp_bornTF.position;
			temp_Prefob.rotation = temp_bornTF.rotation;
			temp_Prefob.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
			for (int i = 1; i <= MiddeCount; i++) {
				float tmp_distance = DistanceOneByOne * i;
				Vector3 tmp_Right_pos = new Vector3(temp_bornTF.position.x + tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				Vector3 tmp_Left_pos = new Vector3(temp_bornTF.position.x - tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				// Depends on the order of entries in BornPosition.
				if (bornIndex > 1)
				{
					tmp_Right_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z + tmp_distance);
					tmp_Left_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z - tmp_distance);
				}
				
				Transform temp_tf_left = EnemyPool.Spawn(GenerateObjName);
				Transform temp_tf_right = EnemyPool.Spawn(GenerateObjName);
				temp_tf_left.position = tmp_Left_pos;
				temp_tf_right.position = tmp_Right_pos;
				temp_tf_right.rotation = temp_bornTF.rotation;
				temp_tf_left.rotation = temp_bornTF.rotation;
				temp_tf_left.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
				temp_tf_right.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
				
			}
		}
		else{
			// Even group: the half-gap offset centres the line on the spawn point. For 4 ships
			// with a gap of 5, they sit at ±2.5 and ±7.5.
			for (int i = 1; i <= MiddeCount; i++) {
				float tmp_distance = DistanceOneByOne * i - (DistanceOneByOne * 0.5f);
				Vector3 tmp_Right_pos = new Vector3(temp_bornTF.position.x + tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				Vector3 tmp_Left_pos = new Vector3(temp_bornTF.position.x - tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				
				if (bornIndex > 1)
				{
					tmp_Right_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z + tmp_distance);
					tmp_Left_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z - tmp_distance);
				}
				Transform temp_tf_left = EnemyPool.Spawn(GenerateObjName);
				Transform temp_tf_right = EnemyPool.Spawn(GenerateObjName);
				temp_tf_left.position = tmp_Left_pos;
				temp_tf_right.position = tmp_Right_pos;
				temp_tf_right.rotation = temp_bornTF.rotation;
				temp_tf_left.rotation = temp_bornTF.rotation;
				temp_tf_left.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
				temp_tf_right.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
			}
		}
		
	}
	
	
	void GenerateByQueue()
	{
		// Once all groups have spawned, this stays a no-op; queue mode never reduces TotalCount.
		if (m_per >= PerCount.Length)
		{
			return ;
		}
		
		// The next group's delay is set before the count check.
		m_timer = NextTime[m_per];
		int temp_IsUneven = PerCount[m_per] % 2;
		int MiddeCount = temp_IsUneven == 0 ? PerCount[m_per] / 2 : (PerCount[m_per] - 1) / 2;	
		
		
		// A group of 1 gives MiddeCount 0: only the centre ship spawns.
		if (PerCount[m_per] <= 0)
		{
			Debug.LogError("Wrong Number!~");
			return;
		}
		
		int bornIndex = Random.Range(0,BornPosition.Length);
		Transform temp_bornTF = BornPosition[bornIndex];
		if (temp_IsUneven != 0)
		{
			Transform temp_Prefob = EnemyPool.Spawn(GenerateObjName);
			temp_Prefob.position = temp_bornTF.position;
			temp_Prefob.rotation = temp_bornTF.rotation;
			temp_Prefob.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
			for (int i = 1; i <= MiddeCount; i++) {
				float tmp_distance = DistanceOneByOne * i;
				
				Vector3 tmp_Right_pos = new Vector3(temp_bornTF.position.x + tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				Vector3 tmp_Left_pos = new Vector3(temp_bornTF.position.x - tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				
				if (bornIndex > 1)
				{
					tmp_Right_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z + tmp_distance);
					tmp_Left_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z - tmp_distance);
				}

				Transform temp_tf_left = EnemyPool.Spawn(GenerateObjName);
				Transform temp_tf_right = EnemyPool.Spawn(GenerateObjName);
				temp_tf_left.position = tmp_Left_pos;
				temp_tf_right.position = tmp_Right_pos;
				temp_tf_right.rotation = temp_bornTF.rotation;
				temp_tf_left.rotation = temp_bornTF.rotation;
				temp_tf_left.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
				temp_tf_right.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
				
			}
		}
		else{
			for (int i = 1; i <= MiddeCount; i++) {
				float tmp_distance = DistanceOneByOne * i - (DistanceOneByOne * 0.5f);
				
				Vector3 tmp_Right_pos = new Vector3(temp_bornTF.position.x + tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				Vector3 tmp_Left_pos = new Vector3(temp_bornTF.position.x - tmp_distance,temp_bornTF.position.y,temp_bornTF.position.z);
				
				if (bornIndex > 1)
				{
					tmp_Right_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z + tmp_distance);
					tmp_Left_pos = new Vector3(temp_bornTF.position.x,temp_bornTF.position.y,temp_bornTF.position.z - tmp_distance);
				}

				Transform temp_tf_left = EnemyPool.Spawn(GenerateObjName);
				Transform temp_tf_right = EnemyPool.Spawn(GenerateObjName);
				temp_tf_left.position = tmp_Left_pos;
				temp_tf_right.position = tmp_Right_pos;
				temp_tf_right.rotation = temp_bornTF.rotation;
				temp_tf_left.rotation = temp_bornTF.rotation;
				temp_tf_left.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
				temp_tf_right.GetComponent<XCBaseEnemyController>().Initial(MonsterID);
			}
		}
		
		// Advances only after a group has actually spawned.
		m_per ++;
	}
	
}
