/*
 * Pooled group of grenades that spins its first child around a local axis chosen by BS while
 * flying forward. On contact it damages the player in proportion to the grenades still alive.
 * Initial must be called after spawning: it sets speeds and damage and re-arms every grenade under
 * the spinning child. Each JuJiShouBombGroupSon removes itself from Childs when destroyed. Dead
 * removes the group from the boss's Ljjsbg and returns it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class JuJiShouBombGroup : MonoBehaviour {

	public enum BombState{
		x,
		y,
		z
	}

	public BombState BS = BombState.z;
	public List<JuJiShouBombGroupSon> Childs;	
	
	private Transform m_Player;
	
	public float RotateSpeed = 40;
	
	private Transform RotateAxis;
	
	public float MoveSpeed = 20;
	
	public int SingeShouLeiDamage = 50;

	private JuJiShouAI m_boss;

	private SpawnPool m_EnemyPool;

	public GameObject DeadEffect;

	void Awake () {
		
		RotateAxis = transform.GetChild(0).transform;
		
		m_Player = GameObject.FindWithTag("Player").transform;
		
	}

	void Start () {
		
		m_EnemyPool = PoolManager.Pools["EnemyPool"];
		
		if (m_boss == null) {
			
			GameObject go = GameObject.FindGameObjectWithTag("Boss");
			
			if (go != null) {
				m_boss = go.GetComponent<JuJiShouAI>();
			}
		}

	}

	void Update () {
		
		if (BS == BombState.z) {
			RotateAxis.Rotate(Vector3.forward, RotateSpeed * Time.deltaTime);
		}
		else if (BS == BombState.x) {
			RotateAxis.Rotate(Vector3.right, RotateSpeed * Time.deltaTime);			
		}
		else {
			RotateAxis.Rotate(Vector3.up, RotateSpeed * Time.deltaTime);
		}
	
		transform.Translate(0, 0, MoveSpeed * Time.deltaTime);
	}

	public void Initial (float movespeed, float rotatespeed, int singleShouLeiDamage, BombState bs, int singleShouLeiHP) {
		MoveSpeed = movespeed;
		RotateSpeed = rotatespeed;
		SingeShouLeiDamage = singleShouLeiDamage;
		
		BS = bs;
		InitialChilds(singleShouLeiHP);
	}
	
	private void InitialChilds (int SingleShouLeiHP) {
		
		Childs = new List<JuJiShouBombGroupSon>();
		
		for (int i = 0; i < RotateAxis.childCount; i ++) {
			
			JuJiShouBombGroupSon jjsb = RotateAxis.GetChild(i).GetComponent<JuJiShouBombGroupSon>();
			
			jjsb.HP = SingleShouLeiHP;
			
			Childs.Add(jjsb);
			
			jjsb.gameObject.SetActive(true);
			
		}

	}

	void OnTriggerEnter (Collider other) {
		
		
		if (other.gameObject.tag == "Player") {

			int ChildLength = Childs.Count;
			
			// Example: 3 grenades left at 50 each deal 150. With none left the product is 0, so
			// the group just despawns.
			int Damage = SingeShouLeiDamage * ChildLength;

			if (Damage <= 0) {

				Dead();

				return;

			}
			

			// Each child's Dead call removes it from Childs, so killing index 0 ChildLength times
			// empties the list.
			for (int i = 0; i < ChildLength; i ++) {
				Childs[0].Dead();
			}
			
			other.GetComponent<XCPlayerController>().ApplyDamage(Damage, m_boss.att);
			
			Dead();
			
		}
	}

	public void Dead () {

		m_boss.Ljjsbg.Remove(this);

		m_EnemyPool.Despawn(transform);

	}
}
