/*
 * Pulses an Image's alpha up to maxAlpha and back down to zero, counting each full pulse. It sets
 * isOver once CycleSet pulses have finished, while the pulsing itself continues.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaringAlarm : MonoBehaviour
{
    private bool isHigh;
    public float speed = 5f;
    public float maxAlpha = 0.5f;
    private Color Hightarget;
    private Color LowTarget;
    private Image Alarm;
    [HideInInspector]public bool isOver = false;

    public int CycleSet = 4;
    private int m_cycleCount = 0;

	void Start () 
    {
        Alarm = GetComponent<Image>();
        Hightarget = new Color(Alarm.color.r, Alarm.color.g, Alarm.color.b, 1f);
        LowTarget = new Color(Alarm.color.r, Alarm.color.g, Alarm.color.b, 0f);
	}

	void Update () 
    {
        AlarmFlash();
	}

    void AlarmFlash()
    {
        // isOver is only ever set to true here, so it stays set after the count is reached.
        if(m_cycleCount >= CycleSet)
        {
            isOver = true;
        }
        if (isHigh == false)
        {
            // With speed 5 and maxAlpha 0.5, the rise takes about 0.1 s and the fall another 0.1
            // s, so four cycles take about 0.8 s.
            Alarm.color += new Color(0, 0, 0, speed*Time.deltaTime);
            if (Alarm.color.a >= maxAlpha)
             {
                isHigh = true;
            }
        }
        else
        {
            Alarm.color -= new Color(0, 0, 0, speed*Time.deltaTime);
            if (Alarm.color.a < 0.01f)
            {
                // The alpha snaps to exactly zero at the bottom of each pulse, and only then is
                // the cycle counted.
                Alarm.color = LowTarget;
                isHigh = false;
                m_cycleCount++;
            }
        }
    }
}
