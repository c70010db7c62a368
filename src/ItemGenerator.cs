/*
 * Drops random pickup boxes near the generator while any enemies remain. Each frame it turns its
 * running timer into whole seconds. For each enabled item, ItemUpdate takes a chance to spawn on
 * every second that is a multiple of that item's period. GeneratorItemBox places the box at a
 * random horizontal offset HeightToGround above the generator, and ItemBase makes it fall from
 * there.
 */
using UnityEngine;

public class ItemGenerator : GeneratorXMLMessageBase {

	public bool isLightingBoom = false;
	
	public bool isTimeFreeze = false;
	
	public bool isGrapeShot = false;

	public bool isBoomShot = false;

	public bool isHealthBox = false;

	public float LightingBoomRate = 7f;

	public int LightingBoomRateGeneratorTime = 180;

	public float TimeFreezeRate = 0.2f;

	public int TimeFreezeRateGeneratorTime = 40;

	public float GrapeShotRate = 0.8f;

	public int GrapeShotGeneratorTime = 60;

	public float BoomShotRate = 0.2f;

	public int BoomShotRateGeneratorTime = 10;

	public float HealthBoxRate = 0.2f;

	public int HealthBoxGeneratorTime = 10;


	public GameObject LightingBox;

	public GameObject TimeFreezeBox;

	public GameObject GrapeShotBox;

	public GameObject BoomShotBox;

	public GameObject HealthBox;
	
	public float MinDistanceToPlayer = 10f;
	
	public float MaxDistanceToPlayer = 50f;
	
	public float HeightToGround = 50f;
	
	private float m_timer;

	private int LastSecond;

	private int i = 0;

	// Use this for initialization
	void Start () {
		
		i = 0;

	}
	
	
	
	// Update is called once per frame
	void Update () {

		// While no enemies are counted, the timer stops too, so the item schedule pauses and later
		// resumes.
		if(GameManager.instance.AllEnemyCount <= 0)
		{
			return;
		}

		m_timer += Time.deltaTime;
		
		// LastSecond is only updated after all five ItemUpdate calls, so each item sees the same
		// second change and rolls at most once per whole second.
		int tempTime = (int)m_timer;

		ItemUpdate(tempTime,isTimeFreeze,TimeFreezeRateGeneratorTime
		           ,TimeFreezeRate,TimeFreezeBox);

		ItemUpdate(tempTime,isLightingBoom,LightingBoomRateGeneratorTime
		           ,LightingBoomRate,LightingBox);

		ItemUpdate(tempTime,isGrapeShot,GrapeShotGeneratorTime
		           ,GrapeShotRate,GrapeShotBox);

		ItemUpdate(tempTime,isBoomShot,BoomShotRateGeneratorTime
		           ,BoomShotRate,BoomShotBox);

		ItemUpdate(tempTime,isHealthBox,HealthBoxGeneratorTime
		           ,HealthBoxRate,HealthBox);
	
		LastSecond = (int)m_timer;

	}

	void ItemUpdate(int time,bool isReadyToborn,int ItemGeneratorTime
	                ,float ItemRate,GameObject Item){
		
		// Because LastSecond starts at 0, nothing spawns at second 0. ItemGeneratorTime is used as
		// a modulus divisor, so it must be nonzero.
		if (isReadyToborn && LastSecond != time)
		{
			if (time % ItemGeneratorTime == 0)
			{
				
				// The draw is uniform over 1 to 10, and the box spawns if the draw is at most
				// ItemRate * 10. A rate of 0.2 gives about 1 in 9, 0.8 gives about 7 in 9, and 1
				// or more always spawns.
				float draw = Random.Range(1f,10f);
				if (draw <= ItemRate* 10f)
				{
					if (Item != null)
					{
						GeneratorItemBox(Item);
					}
				}
			}		
		}
	}
	
	void GeneratorItemBox(GameObject go){
		
		// X and Z each move by a separate distance in [MinDistanceToPlayer, MaxDistanceToPlayer]
		// with a random sign, so the box lands in one of four corner regions around the generator.
		int i = Random.Range(0,2);
		int j = Random.Range(0,2);
		float distance = Random.Range(MinDistanceToPlayer,MaxDistanceToPlayer);
		float distanceStatic = Random.Range(MinDistanceToPlayer,MaxDistanceToPlayer);
		
		Vector3 tempPosition = transform.position;
		
		
		if (i == 0)
		{
			
			tempPosition = new Vector3(tempPosition.x + distance,tempPosition.y + HeightToGround,tempPosition.z );
		}
		else{
			tempPosition = new Vector3(tempPosition.x - distance,tempPosition.y + HeightToGround,tempPosition.z);
		}
		
		if (j == 0)
		{
			tempPosition = new Vector3(tempPosition.x,tempPosition.y,tempPosition.z + distanceStatic);
		}
		else{
			tempPosition = new Vector3(tempPosition.x,tempPosition.y,tempPosition.z - distanceStatic);
			
		}
		
		Instantiate(go,tempPosition,Quaternion.identity);
	}
}
