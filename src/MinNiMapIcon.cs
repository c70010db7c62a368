/*
 * Keeps a minimap icon at the followed object's x and z but at the fixed height PositionY,
 * updating every frame. Until InitialIcon supplies a target, Update does nothing.
 */
using UnityEngine;

public class MinNiMapIcon : MonoBehaviour {
    private Transform viewGameObjectTransform;//引用一个外界对象
    private Transform m_SelfTransform;
    public float PositionY = -90f;
    void Awake() {
        m_SelfTransform = transform;
    } 
    // Update is called once per frame
    void Update() {

        UpdatePosition();
    }

    /// <summary>
    /// 更新位置
    /// </summary>
    private void UpdatePosition()
    {
        if (viewGameObjectTransform == null)
            return;
        m_SelfTransform.position = new Vector3(viewGameObjectTransform.position.x, PositionY, viewGameObjectTransform.position.z);
    }
    /// <summary>
    /// 初始化小地图的Icon
    /// </summary>
    /// <param name="enemyTransform">位置来源</param>
    public void InitialIcon(Transform enemyTransform)
    {
        viewGameObjectTransform = enemyTransform;
        m_SelfTransform.position = viewGameObjectTransform.position;
        m_SelfTransform.parent = enemyTransform;
    }

}
