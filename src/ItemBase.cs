/*
 * Base for pickup boxes that fall from the sky, spinning and optionally swaying, until they land.
 * After landing they count down DieTime and then remove themselves. When a Bullet-tagged collider
 * hits one, Function runs. Subclasses override it to apply their effect and then call base, which
 * runs Boom to spawn an effect and destroy the box and its minimap icon. While GameManager's
 * TimeFreeze is set, the box neither moves nor counts down.
 */
using UnityEngine;
using PathologicalGames;

public class ItemBase : MonoBehaviour {
	public float Gravity = 10f;
	
	public GameObject BoomEffect;

	public float DieTime = 10f;

	private float RotateSpeed = 100f;

	public bool isTimeToDie;

	protected float m_MiniMapRate = 0.01f;

	public GameObject MiniMapItemIcon;

	protected GameObject m_Player;

	public float YaoBaiValue = 10f;

	public float PerYaoBaiValue = 2f;

	public bool isYaoBai;

	protected GameObject m_ItemIcon;

	protected Vector3 m_MiNiMapDirection;

	private float m_YaoBaiTimer;

	private bool m_YaoBaiSwitch = true;

	private SpawnPool m_FxPool;

	
	void Start(){
		// The player has to be found before InitialMiNiMap, which measures the icon offset from
		// the player.
		m_Player = GameObject.FindGameObjectWithTag("Player");
		ExtraInitial();
		InitialMiNiMap();
		m_FxPool = PoolManager.Pools["FX"];
	}

	void Update(){
	
		if (GameManager.instance.TimeFreeze)
		{
			return;
		}

		transform.Rotate(0,RotateSpeed * Time.deltaTime,0);

		// Once landed, the box only spins and counts down; it neither falls nor sways again.
		if (isTimeToDie)
		{
			DieTime -= Time.deltaTime;

			if (DieTime <= 0)
			{
				Destroy(this.gameObject);
				Destroy(m_ItemIcon);
			}
			return;
		}

		float temp_Speed = Time.deltaTime * Gravity;

		RaycastHit temp_hit = new RaycastHit();

		// The ray is exactly this frame's fall step long, so the box stops once the ground is
		// within one step below it.
		if (Physics.Raycast(this.transform.position, -Vector3.up,out temp_hit,temp_Speed))		
		{
			if (temp_hit.collider.gameObject.tag == "Ground")
			{
				isTimeToDie = true;
				return ;
			}
		}

		// Sways along world X by PerYaoBaiValue units per second and turns back after YaoBaiValue
		// units. With 2 and 10, it reverses every 5 seconds.
		if (isYaoBai)
		{
			float dis = PerYaoBaiValue * Time.deltaTime;
			if (m_YaoBaiSwitch)
			{
				m_YaoBaiTimer += dis;
				transform.Translate(dis,0,0,Space.World);
				if (m_YaoBaiTimer >= YaoBaiValue)
				{
					m_YaoBaiTimer = 0;
					m_YaoBaiSwitch = !m_YaoBaiSwitch;
				}
			}
			else{
				m_YaoBaiTimer += dis;
				transform.Translate(-dis,0,0,Space.World);
				if (m_YaoBaiTimer >= YaoBaiValue)
				{
					m_YaoBaiTimer = 0;
					m_YaoBaiSwitch = !m_YaoBaiSwitch;
				}
			}
		}


		// Falls at Gravity units per second, as a constant speed with no acceleration.
		this.transform.Translate(0,-temp_Speed,0);
	
	}

	void OnTriggerEnter(Collider co){

		if (co.gameObject.tag == "Bullet")
		{
			Function ();
		}

	}

	public virtual void Function(){

		Boom();
	}


	protected virtual void Boom(){

		// The FX pool spawns by prefab name, so BoomEffect's name must match an item in the "FX"
		// pool.
		Transform effect = m_FxPool.Spawn(BoomEffect.name);
		effect.position = transform.position;
		Destroy(this.gameObject);
		Destroy(m_ItemIcon);
	}


	protected virtual void InitialMiNiMap(){

		GameObject miniMapObj = GameObject.FindGameObjectWithTag("MiNiMapBG");
		
		if (miniMapObj == null)
		{
			return ;
		}

		Transform MiniMpaBG = miniMapObj.transform;
		if (MiniMapItemIcon == null || MiniMpaBG == null)
		{
			Debug.LogError("ItemIcon||MiNiMapBG Is Null!");
			return ;
		}
		
		Vector3 tempPosition = this.transform.position - m_Player.transform.position;
		
		float temp_distance = new Vector3(tempPosition.x, 0, tempPosition.z).magnitude;
		
		float temp_distanceX = tempPosition.x;
		float temp_distanceZ = tempPosition.z;
		
		m_ItemIcon = GameObject.Instantiate(MiniMapItemIcon);
		m_ItemIcon.transform.SetParent(MiniMpaBG);
		// Normalising and then scaling by the horizontal length gives back (dx, dz), times
		// m_MiniMapRate. An item 30 right and 40 ahead of the player gets its icon at (0.3, 0.4,
		// 0). The position is computed once here, from the spawn point.
		m_MiNiMapDirection = new Vector3(temp_distanceX,temp_distanceZ,0).normalized * temp_distance * m_MiniMapRate;
		
		RectTransform tempTransform = m_ItemIcon.GetComponent<RectTransform>();
		
		tempTransform.localPosition = m_MiNiMapDirection;
		tempTransform.localEulerAngles = new Vector3(0,0,0);

	}

	public virtual void ExtraInitial(){}



}
