/*
 * Moves a pooled shell casing along its local negative x and y axes at fixed rates, then despawns
 * it into the "PlayerBullet" pool after MaxLiveTime seconds. The timer is reset to 0 before the
 * despawn, so a respawned shell starts a full lifetime.
 */
using UnityEngine;
using PathologicalGames;

public class ShellDespawn : MonoBehaviour {

    private SpawnPool shellPool;
    public float MaxLiveTime = 2.0f;
    private float m_maxLiveTimer =0;
    private float ShellSpeed = 3.0f;
    private float Gravity = 2.0f;
	void Start () {
        shellPool = PoolManager.Pools["PlayerBullet"];
	}
	
	void Update () {
        m_maxLiveTimer += Time.deltaTime;
        transform.Translate(-ShellSpeed * Time.deltaTime, -Gravity * Time.deltaTime, 0);
        if (m_maxLiveTimer < MaxLiveTime)
        {
            return;
        }
        m_maxLiveTimer = 0;
        shellPool.Despawn(transform);
	}
}
