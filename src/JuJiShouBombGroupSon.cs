/*
 * One grenade in a bomb group. It finds its group two levels up and loses HP through ApplyDamage.
 * On death it spawns the group's effect, leaves the group's Childs list, and is hidden rather than
 * destroyed so Initial can reactivate it.
 */
using UnityEngine;
using PathologicalGames;

public class JuJiShouBombGroupSon : MonoBehaviour {
	
	public int HP = 50;

	private JuJiShouBombGroup father;

	private SpawnPool m_fxPool;



	void Awake () {
		
		father = transform.parent.parent.GetComponent<JuJiShouBombGroup>();
		
	}

	void Start () {

		m_fxPool = PoolManager.Pools["FX"];

	}

	public void ApplyDamage (int damage) {
		
		if (HP < 0) {
			return;
		}
		
		HP -= damage;
		
		if (HP <= 0) {

			Dead();
		}	
	}
	
	public void Dead () {

		Transform go = PoolsManagerHelper.InstaniateFromPoolsManager(m_fxPool, father.DeadEffect);
		
		go.position = transform.position;

		father.Childs.Remove(this);

		gameObject.SetActive(false);
	}
}
