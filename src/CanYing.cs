using UnityEngine;

/// <summary>
/// While isStart is set, leaves an afterimage (CanYingPrefab) at the object's place every
/// Interval seconds; each one is removed after LiveTime seconds.
/// </summary>
public class CanYing : MonoBehaviour
{
    public bool isStart;
    public GameObject CanYingPrefab;
    public float Interval = 0.1f;
    public float LiveTime = 0.5f;

    private float m_Timer;

    void Update()
    {
        if (!isStart)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        if (m_Timer < Interval)
        {
            return;
        }
        m_Timer = 0f;
        GameObject canYing = Instantiate(CanYingPrefab, transform.position, transform.rotation) as GameObject;
        canYing.AddComponent<DestroyByTime>().LiveTime = LiveTime;
    }
}
