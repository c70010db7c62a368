// Stand-in for Unity's Component and Behaviour: a part of a GameObject; a Behaviour can be enabled or disabled.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        [NonSerialized] internal bool m_Awoken;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        // True between the OnEnable and OnDisable that were sent.
        [NonSerialized] internal bool m_EnableSent;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (!value && m_EnableSent)
                {
                    Engine.DisableBehaviour(this);
                }
                else if (value && m_Awoken && Engine.CanWake(m_GameObject))
                {
                    Engine.WakeComponent(this);
                }
            }
        }

        // Engine-side work when the behaviour starts or stops running (sound, animator, event system).
        internal virtual void OnEngineEnable()
        {
        }

        internal virtual void OnEngineDisable()
        {
        }

        // Once a frame after Update and coroutines, while running (animator, navigation agent).
        internal virtual void OnEngineUpdate(float deltaTime)
        {
        }
    }
}
