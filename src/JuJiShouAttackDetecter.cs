/*
 * Trigger on one part of the boss, marked as head or body by HurtPosition. If it touches the
 * player during the dead dash, it deals ZiBaoDamage, shakes the screen and hides the boss. It
 * finishes the fight only if GameManager.GetHpRate() is above zero. ApplyDamage routes hits: head
 * hits go to double damage, and body hits go to armour-reduced damage with penetration 8. Each hit
 * also plays a pooled sound.
 */
using UnityEngine;
using PathologicalGames;

public class JuJiShouAttackDetecter : MonoBehaviour {

	private JuJiShouAI jjsa;
	
	public JuJiShouAI.HurtPosition HurtPosition;

	private int m_playerATT;

	private int m_Penetrate = 8;

	private SpawnPool m_AudioPool;
	
	
	// Use this for initialization
	void Start () {
		jjsa = GameObject.FindGameObjectWithTag("Boss").GetComponent<JuJiShouAI>();
		
		m_playerATT = int.Parse(LoadXmlInitialManager.instance.att);

		m_AudioPool = PoolManager.Pools["Audio"];
		
	}
	
	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "Player") {

			if (jjsa.IsDeadDash) {

				jjsa.m_player.GetComponent<XCPlayerController>().ApplyDamage(jjsa.ZiBaoDamage, jjsa.att);

				GameManager.instance.isShouldShakeScreen = true;

				jjsa.gameObject.SetActive(false);

				if (GameManager.instance.GetHpRate() > 0) {
					jjsa.Complete();
				}

				return;
				
			}
		}
	}
	
	private void ApplyDamage (int Damage) {

		if (HurtPosition == JuJiShouAI.HurtPosition.Head ) {
			
			jjsa.ApplyPenetrateDoubleDamage(m_playerATT, Damage, HurtPosition);
		}
		else {
			jjsa.ApplyDamage(m_playerATT, Damage, m_Penetrate, HurtPosition);
		}

		PoolsManagerHelper.InstaniateFromPoolsManager(m_AudioPool, jjsa.AttackedAudio);		
	}	
}
