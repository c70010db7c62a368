/*
 * Fades the Light on a pooled effect and returns the effect to the "FX" pool when the light
 * reaches zero or LifeTime runs out. For example, with LightMult 2 and intensity 3 the light lasts
 * 1.5 s, so a LifeTime of 1 ends it first. OnEnable restores the timer and intensity on each
 * respawn, but on the first enable, before Start, it returns early.
 */
using UnityEngine;
using PathologicalGames;

public class ParticleDespawn : MonoBehaviour {

    private SpawnPool m_fxPool;
    private ParticleSystem m_self;
    private Light mLight;

    private float m_selfIndensity;

    public float LightMult = 2;
    public float LifeTime = 1;
    private float m_liveTimer;

    private Vector3 oriScale;
	
	void Start () {
        m_fxPool = PoolManager.Pools["FX"];
        m_self = GetComponent<ParticleSystem>();
        mLight = transform.GetComponent<Light>();
        m_selfIndensity = mLight.intensity;
        m_liveTimer = LifeTime;
        oriScale = transform.localScale;
	}
	
	void Update () {
        if (!mLight)
        {
            return;
        }

        m_liveTimer -= Time.deltaTime;
        mLight.intensity -= LightMult * Time.deltaTime;
        if ( mLight.intensity <= 0 || m_liveTimer <= 0)
        {
            transform.localScale = oriScale;
            m_fxPool.Despawn(transform);
        }
	}

    void OnEnable()
    {
        if (!mLight)
        {
            return;
        }
        m_liveTimer = LifeTime;
        mLight.intensity = m_selfIndensity;
    }
}
