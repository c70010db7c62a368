// Stand-in for Unity's MonoBehaviour: scripts with coroutines and timed Invoke calls.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.s_Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.s_Invokes.Exists(i => i.Owner == this && i.Method == methodName);
        }
    }

    // A running coroutine and what it waits for: the frame it last ran in, and a game time.
    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal double m_WaitUntil;
        internal int m_StepFrame;
        internal bool m_Done;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    // A level load that happens at the end of the frame.
    public class AsyncOperation
    {
    }
}
