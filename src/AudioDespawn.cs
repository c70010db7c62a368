/*
 * Returns this pooled audio object to the "Audio" spawn pool on the first frame its AudioSource is
 * not playing, using the pool and source cached in Start.
 */
using UnityEngine;
using PathologicalGames;

public class AudioDespawn : MonoBehaviour
{
    #region 成员变量
    SpawnPool m_audioPool;
    AudioSource m_self;
    #endregion

    #region Unity周期函数
    void Start()
    {
        m_audioPool = PoolManager.Pools["Audio"];
        m_self = this.GetComponent<AudioSource>();
    }

    void Update()
    {
        if (m_self.isPlaying == false)
        { 
            m_audioPool.Despawn(this.transform);
        }
    }
    #endregion
}
