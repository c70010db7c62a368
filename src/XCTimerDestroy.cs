/*
 * Destroys its GameObject once LifeTime seconds have elapsed.
 */
using UnityEngine;

public class XCTimerDestroy : MonoBehaviour {

	public float LifeTime = 5f;

	void Update () {
		LifeTime -= Time.deltaTime;

		if (LifeTime <= 0)
		{
			Destroy(this.gameObject);
		}

	}
}
