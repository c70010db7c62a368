// Stand-in for Unity's GameObject: name, tag, layer, active state, components, messages and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal bool m_IsAsset;
        [NonSerialized] internal bool m_DontDestroy;
        private string m_Tag = "Untagged";
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is kept here; Unity throws when the tag is not defined in its tag list.
            set { m_Tag = value; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_Transform.m_Parent;
                return m_ActiveSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        // Activating sends Awake (first time) and OnEnable down the hierarchy; deactivating sends
        // OnDisable and stops the coroutines of its behaviours.
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.ActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component
        {
            Component c = AddComponentQuiet(typeof(T));
            if (Engine.CanWake(this))
            {
                Engine.WakeComponent(c);
            }
            return (T)c;
        }

        // Adds without Awake/OnEnable (scene building and cloning wake objects themselves).
        internal Component AddComponentQuiet(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform))
                {
                    UseRectTransform();
                }
                return m_Transform;
            }
            if (typeof(IRectTransformUser).IsAssignableFrom(componentType))
            {
                UseRectTransform();
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        // Replaces the Transform by a RectTransform with the same place in the hierarchy and values.
        private void UseRectTransform()
        {
            if (m_Transform is RectTransform)
            {
                return;
            }
            Transform old = m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform child in rt.m_Children)
            {
                child.m_Parent = rt;
            }
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            m_Components[0] = rt;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        // This object's own, active or not.
        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            AddComponentsTo(result);
            return result.ToArray();
        }

        private void AddComponentsTo<T>(List<T> result)
        {
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    result.Add((T)(object)c);
                }
            }
        }

        // Active objects only.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> result = new List<T>();
            CollectInChildren(this, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, List<T> result)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            go.AddComponentsTo(result);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectInChildren(child.gameObject, result);
            }
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false, true);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true, true);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, null, false, options == SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, value, true, options == SendMessageOptions.RequireReceiver);
        }

        // "a/b/c" names a chain of objects; only active live objects are found.
        public static GameObject Find(string name)
        {
            // Unity reads a leading "/" as starting from a root object. Here it only adds an empty
            // first part that an ancestor's name must match, so "/Name" never finds a root object.
            string[] parts = name.Split('/');
            foreach (GameObject go in Engine.s_Live)
            {
                if (go.m_Destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.m_Transform;
                int i = parts.Length - 2;
                while (i >= 0 && t.m_Parent != null && t.m_Parent.gameObject.name == parts[i])
                {
                    t = t.m_Parent;
                    i--;
                }
                if (i < 0)
                {
                    return go;
                }
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// An unknown tag gives null here; Unity throws a UnityException for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.s_Live)
            {
                if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    // Marks the UI components that need a RectTransform on their object (Unity's RequireComponent).
    internal interface IRectTransformUser
    {
    }
}
