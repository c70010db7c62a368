// Stand-in for Unity's Animator and its controller asset: states with a length, transitions on
// parameters or at a state's end, animation events by SendMessage. No clips, no blending.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // The controller the host gives an Animator (what Unity's controller asset holds).
    public class AnimatorController : Object
    {
        internal sealed class State
        {
            public string Name;
            public float Length;
            public bool Loop;

            // By full name ("Base Layer.Run") or short name ("Run").
            public bool Is(string name)
            {
                return Name == name || Name.Substring(Name.LastIndexOf('.') + 1) == name;
            }
        }

        internal sealed class Transition
        {
            public string From;
            public State To;
            public Func<Animator, bool> When;
            public bool AtEnd;
        }

        internal sealed class AnimationEvent
        {
            public State State;
            public float Time;
            public string Method;
        }

        // The first state added is entered first.
        internal readonly List<State> m_States = new List<State>();
        internal readonly List<Transition> m_Transitions = new List<Transition>();
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public void AddState(string fullName, float length, bool loop = false)
        {
            State state = new State();
            state.Name = fullName;
            state.Length = length;
            state.Loop = loop;
            m_States.Add(state);
        }

        // from "Any" is any state. A transition fires when `when` holds (and, with atEnd, once the
        // state has played to its end); no `when` and no atEnd fires at once. Triggers that `when`
        // reads through GetBool are reset when the transition fires.
        public void AddTransition(string from, string to, Func<Animator, bool> when = null, bool atEnd = false)
        {
            Transition t = new Transition();
            t.From = from == "Any" ? null : Find(from).Name;
            t.To = Find(to);
            t.When = when;
            t.AtEnd = atEnd;
            m_Transitions.Add(t);
        }

        public void AddEvent(string state, float normalizedTime, string method)
        {
            AnimationEvent e = new AnimationEvent();
            e.State = Find(state);
            e.Time = normalizedTime;
            e.Method = method;
            m_Events.Add(e);
        }

        private State Find(string name)
        {
            foreach (State s in m_States)
            {
                if (s.Is(name))
                {
                    return s;
                }
            }
            throw new ArgumentException("No animator state " + name);
        }

        // By the hash of the full name.
        internal State StateByHash(int hash)
        {
            foreach (State s in m_States)
            {
                if (Animator.StringToHash(s.Name) == hash)
                {
                    return s;
                }
            }
            return null;
        }
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorController.State m_State;

        public int fullPathHash
        {
            get { return m_State == null ? 0 : Animator.StringToHash(m_State.Name); }
        }

        public bool IsName(string name)
        {
            return m_State != null && m_State.Is(name);
        }
    }

    public class Animator : Behaviour
    {
        private AnimatorController m_Controller;
        public float speed = 1f;
        [NonSerialized] private readonly Dictionary<string, float> m_Parameters = new Dictionary<string, float>();
        [NonSerialized] private readonly HashSet<string> m_Triggers = new HashSet<string>();
        // Triggers read by GetBool since the last transition test began.
        [NonSerialized] private readonly HashSet<string> m_TriggersRead = new HashSet<string>();
        [NonSerialized] private AnimatorController.State m_State;
        [NonSerialized] private float m_StateTime;
        [NonSerialized] private bool m_Entered;

        public AnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                Rewind();
            }
        }

        // A stable hash of the name (FNV-1a).
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            return (int)hash;
        }

        /// <summary>
        /// An undeclared name reads as false here, and as 0 through GetInteger, with no message.
        /// Unity logs that the parameter does not exist.
        /// </summary>
        public bool GetBool(string name)
        {
            if (m_Triggers.Contains(name))
            {
                m_TriggersRead.Add(name);
            }
            return GetFloat(name) != 0f;
        }

        public int GetInteger(string name)
        {
            return (int)GetFloat(name);
        }

        private float GetFloat(string name)
        {
            float value;
            return m_Parameters.TryGetValue(name, out value) ? value : 0f;
        }

        /// <summary>
        /// Any name is stored here, even one the controller never declared. Unity logs that the
        /// parameter does not exist and sets nothing.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            m_Parameters[name] = value ? 1f : 0f;
        }

        public void SetInteger(string name, int value)
        {
            m_Parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
            m_Parameters[name] = 1f;
        }

        /// <summary>
        /// The layer argument is ignored in this stub, as layerIndex is in
        /// GetCurrentAnimatorStateInfo. Unity uses it to choose the layer.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            AnimatorController.State state = m_Controller == null ? null : m_Controller.StateByHash(stateNameHash);
            if (state == null)
            {
                Debug.LogWarning("Animator.Play: state could not be found");
                return;
            }
            Enter(state, normalizedTime * state.Length);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            EnsureState();
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_State = m_State;
            return info;
        }

        // No blending: a transition is instant.
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        // As in Unity, a disabled animator loses its state: enabled again it starts over from the
        // default state with cleared parameters.
        internal override void OnEngineDisable()
        {
            Rewind();
        }

        private void Rewind()
        {
            m_Parameters.Clear();
            m_Triggers.Clear();
            m_State = null;
        }

        private void EnsureState()
        {
            if (m_State == null && m_Controller != null && m_Controller.m_States.Count > 0)
            {
                Enter(m_Controller.m_States[0], 0f);
            }
        }

        private void Enter(AnimatorController.State state, float time)
        {
            m_State = state;
            m_StateTime = time;
            m_Entered = true;
        }

        internal override void OnEngineUpdate(float deltaTime)
        {
            AnimatorController controller = m_Controller;
            if (controller == null)
            {
                return;
            }
            EnsureState();
            if (m_State == null)
            {
                return;
            }
            AnimatorController.State state = m_State;
            float length = state.Length > 0f ? state.Length : 1e-6f;
            float before = m_Entered ? m_StateTime / length - 1e-6f : m_StateTime / length;
            m_Entered = false;
            m_StateTime += deltaTime * speed;
            float after = m_StateTime / length;
            foreach (AnimatorController.AnimationEvent e in controller.m_Events)
            {
                if (e.State != state)
                {
                    continue;
                }
                bool passed = state.Loop
                    ? Math.Floor(after - e.Time) > Math.Floor(before - e.Time)
                    : before < e.Time && e.Time <= after;
                if (passed && m_State == state && enabled)
                {
                    gameObject.SendMessage(e.Method);
                }
            }
            if (m_State != state)
            {
                return;
            }
            // "Any" transitions are tested first, then the state's own, in the order added.
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (AnimatorController.Transition t in controller.m_Transitions)
                {
                    bool fromHere = pass == 0 ? t.From == null && t.To != state : t.From == state.Name;
                    if (fromHere && !(t.AtEnd && after < 1f) && Fires(t))
                    {
                        Enter(t.To, 0f);
                        return;
                    }
                }
            }
        }

        private bool Fires(AnimatorController.Transition t)
        {
            m_TriggersRead.Clear();
            bool fire = t.When == null || t.When(this);
            if (fire)
            {
                foreach (string trigger in m_TriggersRead)
                {
                    m_Parameters[trigger] = 0f;
                }
            }
            return fire;
        }
    }
}
