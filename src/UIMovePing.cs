/*
 * Update adds up frame time and flips the direction each time a full PingPongTime has passed, then
 * steps the anchored position along the chosen axis.
 */
using UnityEngine;

/// <summary>
/// Moves its RectTransform back and forth along moveAxis at MoveSpeed, turning every PingPongTime
/// seconds.
/// </summary>
public class UIMovePing : MonoBehaviour
{
    public enum MoveAxis
    {
        x,
        y,
        z
    }

    public MoveAxis moveAxis;
    public float MoveSpeed = 20f;
    public float PingPongTime = 1f;

    private RectTransform m_RectTransform;
    private float m_Timer;
    private float m_Direction = 1f;

    void Awake()
    {
        m_RectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        m_Timer += Time.deltaTime;
        if (m_Timer >= PingPongTime)
        {
            // Subtracting instead of zeroing keeps the overshoot, so turns do not drift. For
            // example, a timer of 1.02 with PingPongTime 1 becomes 0.02.
            m_Timer -= PingPongTime;
            m_Direction = -m_Direction;
        }

        // The y axis is the default, so any value other than x or z moves up and down. With the
        // defaults, each half-cycle covers 20 × 1 = 20 units.
        Vector3 axis = Vector3.up;
        if (moveAxis == MoveAxis.x)
        {
            axis = Vector3.right;
        }
        else if (moveAxis == MoveAxis.z)
        {
            axis = Vector3.forward;
        }
        m_RectTransform.anchoredPosition3D += axis * (m_Direction * MoveSpeed * Time.deltaTime);
    }
}
