/*
 * Counts LiveTime down each frame and, when it reaches zero, restores the starting lifetime and
 * scale and despawns the object into the "FX" pool.
 */
using UnityEngine;
using PathologicalGames;

public class DespawnByTime : MonoBehaviour {

    #region 属性
    public float LiveTime = 2;//存在时间
    private float m_oriLiveTime = 2;//初始化存在时间

    SpawnPool m_FxPool;

    //特效不放大开关
    public bool HoldScale;
    Vector3 oriScale;
    #endregion

    #region Unity周期函数
    void Start() {
        m_oriLiveTime = LiveTime;

        this.oriScale = this.transform.localScale;

        //特效池
        m_FxPool = PoolManager.Pools["FX"];
    }

    void Update() {
        //计时器 开始
        LiveTime -= Time.deltaTime;

        //计时器 结束
        if (LiveTime <= 0)
        {
            // Restoring the timer and scale before despawning lets the same pooled instance run
            // its full lifetime again when it is respawned.
            LiveTime = m_oriLiveTime;
            this.transform.localScale = oriScale;

            m_FxPool.Despawn(this.gameObject.transform);
        }
    }
    #endregion
}
