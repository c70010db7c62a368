/*
 * Drives one pooled meteor. It moves diagonally at a random speed and returns itself to
 * LiuXingPool after a random lifetime.
 */
using UnityEngine;
using PathologicalGames;
public class UILiuXing : MonoBehaviour {


    private float speed;
    private Vector3 oriPosition;
    public float MinSpeed = 20;
    public float MaxSpeed = 27;

    public float HpTimeMax = 20;
    public float HPTimeMin =10;

    private float timeJizhun;
    private float m_timer;

    private SpawnPool LiuXingPool;
	// Use this for initialization
	void Start () {
        LiuXingPool = PoolManager.Pools["LiuXingPool"];
        speed = Random.Range(MinSpeed, MaxSpeed);
        oriPosition = transform.position;

        timeJizhun = Random.Range(HPTimeMin, HpTimeMax);
        
	}
	
	// Update is called once per frame
	void Update () {
        m_timer += Time.deltaTime;
        if (m_timer >= timeJizhun   )
        {
            // The timer, lifetime and speed are re-rolled before despawn because Start does not
            // run again when the pool reuses this instance.
            m_timer = 0;

            timeJizhun = Random.Range(HPTimeMin, HpTimeMax);

            speed = Random.Range(MinSpeed, MaxSpeed);

            LiuXingPool.Despawn(this.transform);
        }
        // Translate works in local space, moving right and down by equal amounts.
        transform.Translate(speed * Time.deltaTime,-speed*Time.deltaTime,0);

	}
}
