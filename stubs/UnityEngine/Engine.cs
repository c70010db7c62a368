// Stand-in for Unity's player loop: object lifecycle, messages, coroutines, Invoke, Destroy, Instantiate and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class InvokeEntry
    {
        public MonoBehaviour Owner;
        public string Method;
        public double Due;
        public float Rate;
    }

    internal static class Engine
    {
        private const double TimeEpsilon = 1e-5;

        internal static readonly List<GameObject> s_Live = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly Dictionary<int, KeyValuePair<string, Action>> s_Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
        private static readonly List<Object> s_DestroyQueue = new List<Object>();
        private static readonly List<GameObject> s_Built = new List<GameObject>();
        private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_Methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> s_SerializedFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly RenderTexture s_Source = new RenderTexture();
        private static readonly RenderTexture s_Destination = new RenderTexture();

        internal static int s_AssetDepth;
        internal static bool s_Building;
        private static int s_Quiet;
        internal static double s_Time;
        internal static int s_Frame;
        internal static int s_PendingLoad = -1;

        internal static void Register(GameObject go)
        {
            if (s_AssetDepth > 0)
            {
                go.m_IsAsset = true;
                return;
            }
            s_Live.Add(go);
            if (s_Building)
            {
                s_Built.Add(go);
            }
        }

        // Live objects outside scene building and cloning get their lifecycle at once.
        internal static bool CanWake(GameObject go)
        {
            return !go.m_IsAsset && !go.m_Destroyed && !s_Building && s_Quiet == 0;
        }

        // ---- lifecycle ----

        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                WakeComponent(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Wake(child.gameObject);
                }
            }
        }

        internal static void WakeComponent(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c.m_Destroyed || !go.activeInHierarchy)
            {
                return;
            }
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                if (c is MonoBehaviour)
                {
                    Call(c, "Awake");
                }
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.m_EnableSent && !c.m_Destroyed && go.activeInHierarchy)
            {
                b.m_EnableSent = true;
                b.OnEngineEnable();
                if (c is MonoBehaviour)
                {
                    Call(c, "OnEnable");
                }
            }
        }

        // The object left the active hierarchy: OnDisable, and its scripts' coroutines stop.
        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_EnableSent)
                {
                    DisableBehaviour(b);
                }
                if (c is MonoBehaviour)
                {
                    StopCoroutines((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                Sleep(child.gameObject);
            }
        }

        // After a change of the object's active flag or parent: it woke or slept if it entered or
        // left the active hierarchy.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (wasActive && !isActive)
            {
                Sleep(go);
            }
            else if (!wasActive && isActive && CanWake(go))
            {
                Wake(go);
            }
        }

        internal static void DisableBehaviour(Behaviour b)
        {
            b.m_EnableSent = false;
            b.OnEngineDisable();
            if (b is MonoBehaviour)
            {
                Call(b, "OnDisable");
            }
        }

        // ---- methods by name ----

        // Methods of that name on the class and its bases, most-derived first.
        private static MethodInfo[] MethodsNamed(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo[] found;
            if (!s_Methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition)
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                s_Methods[key] = found;
            }
            return found;
        }

        internal static MethodInfo FindMethod(Type type, string name, object[] args)
        {
            foreach (MethodInfo m in MethodsNamed(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length)
                {
                    continue;
                }
                bool fits = true;
                for (int i = 0; i < ps.Length; i++)
                {
                    Type p = ps[i].ParameterType;
                    fits &= args[i] == null ? !p.IsValueType : p.IsInstanceOfType(args[i]);
                }
                if (fits)
                {
                    return m;
                }
            }
            return null;
        }

        // SendMessage's choice: a one-parameter method taking the value, or else a parameterless one.
        internal static MethodInfo FindMessage(Type type, string name, bool hasArg, object value)
        {
            MethodInfo m = hasArg ? FindMethod(type, name, new object[] { value }) : null;
            return m ?? FindMethod(type, name, new object[0]);
        }

        internal static object InvokeMethod(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // Calls a message on one script; a returned IEnumerator runs as a coroutine (Start may be one).
        internal static void Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args);
            if (m == null)
            {
                return;
            }
            // Any message that returns an IEnumerator starts a coroutine here, Awake and Update
            // included, whereas Unity runs only Start and some event messages as coroutines.
            IEnumerator routine = InvokeMethod(m, c, args) as IEnumerator;
            if (routine != null && c is MonoBehaviour && !c.m_Destroyed)
            {
                StartCoroutine((MonoBehaviour)c, routine);
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasArg, bool requireReceiver)
        {
            bool received = false;
            if (!go.m_Destroyed && go.activeInHierarchy)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour) || c.m_Destroyed)
                    {
                        continue;
                    }
                    MethodInfo m = FindMessage(c.GetType(), name, hasArg, value);
                    if (m != null)
                    {
                        received = true;
                        InvokeMethod(m, c, new object[] { value });
                    }
                }
            }
            if (!received && requireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started: the routine is null.");
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield: null or a number waits a frame, WaitForSeconds game time.
        private static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.m_Done = true;
                return;
            }
            // Any other yielded value, a yielded Coroutine included, resumes on the next frame
            // here; in Unity a yielded Coroutine holds the caller until that coroutine finishes.
            WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
            co.m_StepFrame = s_Frame;
            co.m_WaitUntil = wait == null ? 0 : s_Time + wait.m_Seconds;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (!co.m_Owner || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    co.m_Done = true;
                    continue;
                }
                if (s_Frame > co.m_StepFrame && s_Time + TimeEpsilon >= co.m_WaitUntil)
                {
                    Step(co);
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == owner)
                {
                    co.m_Done = true;
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            InvokeEntry entry = new InvokeEntry();
            entry.Owner = owner;
            entry.Method = method;
            entry.Due = s_Time + time;
            entry.Rate = rate;
            s_Invokes.Add(entry);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry entry in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(entry) || s_Time + TimeEpsilon < entry.Due)
                {
                    continue;
                }
                if (!entry.Owner)
                {
                    s_Invokes.Remove(entry);
                    continue;
                }
                if (entry.Rate > 0f)
                {
                    entry.Due += entry.Rate;
                }
                else
                {
                    s_Invokes.Remove(entry);
                }
                MethodInfo m = FindMethod(entry.Owner.GetType(), entry.Method, new object[0]);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + entry.Owner.GetType().Name + "." + entry.Method + " couldn't be called.");
                    continue;
                }
                InvokeMethod(m, entry.Owner, null);
            }
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                s_DestroyQueue.Add(obj);
            }
        }

        // Objects destroyed by OnDestroy go in the same frame.
        private static void RunDestroyQueue()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object[] due = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (Object obj in due)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject)
            {
                DestroyGameObject((GameObject)obj);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            }
            else if (obj is Component)
            {
                DestroyComponent((Component)obj);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Subtree(child.gameObject, list);
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Dying)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            Subtree(go, all);
            foreach (GameObject g in all)
            {
                g.m_Dying = true;
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is Behaviour && ((Behaviour)c).m_EnableSent)
                    {
                        DisableBehaviour((Behaviour)c);
                    }
                }
            }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    ForgetComponent(c);
                }
            }
            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                s_Live.Remove(g);
            }
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Dying)
            {
                return;
            }
            c.m_Dying = true;
            if (c is Behaviour && ((Behaviour)c).m_EnableSent)
            {
                DisableBehaviour((Behaviour)c);
            }
            ForgetComponent(c);
            c.m_GameObject.m_Components.Remove(c);
        }

        // OnDestroy (for scripts that woke), then its coroutines and invokes go.
        private static void ForgetComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.m_Awoken)
            {
                Call(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
            if (mb != null)
            {
                StopCoroutines(mb);
                s_Invokes.RemoveAll(i => i.Owner == mb);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root;
            s_Quiet++;
            try
            {
                root = CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                root.name = source.name + "(Clone)";
                root.transform.position = place ? position : source.transform.position;
                root.transform.rotation = place ? rotation : source.transform.rotation;
            }
            finally
            {
                s_Quiet--;
            }
            if (CanWake(root) && root.activeInHierarchy)
            {
                Wake(root);
            }
            return original is GameObject ? root : map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.hideFlags = source.hideFlags;
            go.m_ActiveSelf = source.m_ActiveSelf;
            if (source.m_Transform is RectTransform)
            {
                go.AddComponentQuiet(typeof(RectTransform));
            }
            map[source] = go;
            foreach (Component c in source.m_Components)
            {
                if (!c.m_Destroyed)
                {
                    map[c] = c is Transform ? go.m_Transform : go.AddComponentQuiet(c.GetType());
                }
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                GameObject clone = CloneTree(child.gameObject, map);
                clone.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(clone.m_Transform);
            }
            return go;
        }

        private static bool IsEngineType(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        // The field types Unity saves: simple values, engine objects and structs, and arrays or lists of these.
        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            return t.IsValueType && IsEngineType(t);
        }

        // Serialized fields of the game's classes are public (not readonly, not [NonSerialized]);
        // engine classes keep every field not marked [NonSerialized]. Found once per component type.
        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] found;
            if (!s_SerializedFields.TryGetValue(type, out found))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                {
                    bool engine = IsEngineType(t);
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        // Private fields marked [SerializeField] and fields whose type is a game's
                        // own [Serializable] class or struct are left out here, although Unity
                        // saves them and copies them into clones.
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (engine || (f.IsPublic && IsSerializableType(f.FieldType))))
                        {
                            list.Add(f);
                        }
                    }
                }
                found = list.ToArray();
                s_SerializedFields[type] = found;
            }
            return found;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map));
            }
        }

        // References into the cloned hierarchy point at the clones; arrays and lists are copied.
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Array)
            {
                Array from = (Array)value;
                Array to = Array.CreateInstance(from.GetType().GetElementType(), from.Length);
                for (int i = 0; i < from.Length; i++)
                {
                    to.SetValue(CopyValue(from.GetValue(i), map), i);
                }
                return to;
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList to = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    to.Add(CopyValue(item, map));
                }
                return to;
            }
            return value;
        }

        // ---- scenes ----

        internal static void LoadScene(int index)
        {
            KeyValuePair<string, Action> scene;
            if (!s_Scenes.TryGetValue(index, out scene))
            {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in s_Live.ToArray())
            {
                if (go && !go.m_DontDestroy && go.m_Transform.m_Parent == null)
                {
                    DestroyNow(go);
                }
            }
            Application.s_LoadedLevel = index;
            EngineHost.Output("-- scene " + index + " " + scene.Key + " --");
            s_Built.Clear();
            s_Building = true;
            try
            {
                scene.Value();
            }
            finally
            {
                s_Building = false;
            }
            GameObject[] built = s_Built.ToArray();
            s_Built.Clear();
            foreach (GameObject go in built)
            {
                if (go && go.activeInHierarchy)
                {
                    foreach (Component c in go.m_Components.ToArray())
                    {
                        WakeComponent(c);
                    }
                }
            }
        }

        // ---- the frame ----

        // Components of that type on active live objects that pass `keep`, in creation order.
        internal static List<T> ActiveComponents<T>(Predicate<T> keep) where T : class
        {
            List<T> list = new List<T>();
            foreach (GameObject go in s_Live)
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_Components)
                {
                    T t = c as T;
                    if (t != null && !c.m_Destroyed && (keep == null || keep(t)))
                    {
                        list.Add(t);
                    }
                }
            }
            return list;
        }

        // Scripts that got OnEnable (taken again before each step, as the steps change them).
        private static List<MonoBehaviour> RunningScripts()
        {
            return ActiveComponents<MonoBehaviour>(mb => mb.m_EnableSent);
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in RunningScripts())
            {
                if (mb.m_Started && mb.m_EnableSent && !mb.m_Destroyed)
                {
                    Call(mb, message);
                }
            }
        }

        /// <summary>
        /// Each call is one frame that runs FixedUpdate and the physics step exactly once and
        /// advances game time by one fixed step, unlike Unity, where FixedUpdate runs zero or more
        /// times per frame to keep pace with real time.
        /// </summary>
        internal static void Frame()
        {
            s_Frame++;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in RunningScripts())
            {
                if (!mb.m_Started && mb.m_EnableSent && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            }
            CallAll("FixedUpdate");
            Physics.Step();
            CallAll("Update");
            RunInvokes();
            RunCoroutines();
            foreach (Behaviour b in ActiveComponents<Behaviour>(running => running.m_EnableSent && !(running is MonoBehaviour)))
            {
                if (b.m_EnableSent)
                {
                    b.OnEngineUpdate(EngineHost.FixedStep);
                }
            }
            CallAll("LateUpdate");
            RenderImages();
            // Queued destruction happens here after LateUpdate and OnRenderImage; Unity destroys
            // such objects after the current Update loop but before rendering.
            RunDestroyQueue();
            if (s_PendingLoad >= 0)
            {
                int level = s_PendingLoad;
                s_PendingLoad = -1;
                LoadScene(level);
            }
            // The step as written (0.02, not 0.0199999996), so game time adds up evenly.
            s_Time += (double)(decimal)EngineHost.FixedStep;
            Input.EndFrame();
        }

        private static void RenderImages()
        {
            foreach (Camera camera in ActiveComponents<Camera>(null))
            {
                if (!camera.m_EnableSent || camera.m_Destroyed)
                {
                    continue;
                }
                foreach (Component c in camera.m_GameObject.m_Components.ToArray())
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).m_EnableSent)
                    {
                        // Every camera gets the same two textures, made once, on every frame,
                        // rather than the image the camera rendered, as Unity passes.
                        Call(c, "OnRenderImage", s_Source, s_Destination);
                    }
                }
            }
        }

        internal static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in ActiveComponents<MonoBehaviour>(null))
            {
                if (mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                {
                    Call(mb, "OnApplicationPause", paused);
                }
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_Live.ToArray())
            {
                if (go && go.m_Transform.m_Parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_Live.Clear();
            s_Built.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_AssetDepth = 0;
            s_Building = false;
            s_Quiet = 0;
            s_Time = 0;
            s_Frame = 0;
            s_PendingLoad = -1;
            Application.s_LoadedLevel = 0;
            Input.Clear();
            Physics.Clear();
            AudioListener.volume = 1f;
            AudioListener.pause = false;
        }
    }
}
