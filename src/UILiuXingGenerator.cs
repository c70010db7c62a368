/*
 * Spawns a liuxing meteor from LiuXingPool every GenerateTime seconds at a random offset from this
 * object.
 */
using UnityEngine;
using PathologicalGames;
public class UILiuXingGenerator : MonoBehaviour {


    public float GenerateTime = 0.5f;
    private float m_timer;

    private SpawnPool LiuXingPool;
	// Use this for initialization
	void Start () {
        LiuXingPool = PoolManager.Pools["LiuXingPool"];
	}
	
	// Update is called once per frame
	void Update () {

        m_timer += Time.deltaTime;

        if (m_timer < GenerateTime)
        {
            return;
        }
        
        // Resetting to zero drops any overshoot, so at 0.5 the rate is at most two per second.
        m_timer = 0;

        var star = LiuXingPool.Spawn("liuxing");

        float x = Random.Range(-300f,100f);
        float y = Random.Range(0f,150f);
        star.position = transform.position + new Vector3(x, y, 0);


	}
}
