/*
 * Publishes itself as a singleton in Awake and, in Start, preloads the Effect prefab into the "FX"
 * pool through PoolsManagerHelper with a count argument of 0.
 */
using UnityEngine;
using PathologicalGames;

public class GroundEffectManager : MonoBehaviour {

    #region 属性

    //地面爆炸效果
    public GameObject Effect;
    SpawnPool m_FxPool;//特效、材料池
    //单例
    public static GroundEffectManager instance;
    #endregion

    #region Unity周期函数
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        m_FxPool = PoolManager.Pools["FX"];

        PoolsManagerHelper.PrealoadToPoolsManager(m_FxPool, Effect, 0);
    }
    #endregion
}
