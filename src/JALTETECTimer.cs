/*
 * One-shot timer driven by frame times passed in by the caller. After Start, each Update adds
 * deltaTime; once the total exceeds the trigger time, the timer stops and raises tick once.
 * Restart clears the total so the timer can fire again.
 */
using UnityEngine;

public class JALTETECTimer
{
    public delegate void EventHandler();
    public event EventHandler tick; 

    //计时器的总时间
    private float f_CurTime;
    //是否触发event
    private bool b_Tricking;
    //每次要触发event的时间
    private float f_TriggerTime;

    public JALTETECTimer(float second)
    {
        f_CurTime = 0;
        f_TriggerTime = second;
    }

    //开始计时
    public void Start()
    {
        b_Tricking = true;
    }

    //输入每帧需要的时间
    public void Update(float deltaTime)
    {
        if (b_Tricking)
        {
            f_CurTime += deltaTime;
            // The test is strictly greater: with a trigger of 1 and steps of 0.5, tick fires on
            // the third update (1.5), not on the second (1.0).
            if(f_CurTime > f_TriggerTime)
            {
                b_Tricking = false;
                // A handler must be subscribed before the trigger time is reached, because tick is
                // called without a null check.
                tick();
            }
        }
    }

    public void Stop()
    {
        b_Tricking = false;
    }

    public void Continue()
    {
        // Unlike Restart, this keeps f_CurTime, so calling it after the timer has fired makes it
        // fire again on the next Update.
        b_Tricking = true;
    }

    //重置时间
    public void Restart()
    {
        b_Tricking = true;
        f_CurTime = 0;
    }

    public void ResetTriggerTime(float second)
    {
        f_TriggerTime = second;
    }


}
