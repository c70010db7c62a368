// Stand-in for the iTween tweening plug-in: one iTween component per tween on the moved object, advanced in Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Moves or turns a GameObject over time. Each static call adds one iTween component to the
/// target; the component waits out its delay, then advances by Time.deltaTime every Update and
/// removes itself when it ends (a ping-pong tween runs until it is stopped).
/// Arguments come from a Hashtable (see Hash); key case does not matter.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeInSine,
        easeOutCubic,
        easeOutExpo,
        easeOutQuad,
        easeOutSine
    }

    public enum LoopType
    {
        pingPong
    }

    private enum TweenKind
    {
        MoveTo,
        MoveBy,
        MoveFrom,
        RotateTo
    }

    private TweenKind m_kind;
    private Hashtable m_args;
    private EaseType m_easeType;
    private bool m_pingPong;
    private float m_delayLeft;
    private float m_time;
    private float m_elapsed;
    private bool m_started;
    private bool m_paused;
    private bool m_ended;
    private bool m_backward;

    // Which world axes a MoveTo, MoveFrom or RotateTo writes: all for "position", "path" and
    // "rotation", otherwise only those named by "x", "y", "z".
    private bool m_axisX;
    private bool m_axisY;
    private bool m_axisZ;

    // MoveTo, MoveFrom: world positions; RotateTo: euler angles, m_to already the shortest turn.
    private Vector3 m_from;
    private Vector3 m_to;

    // MoveBy: the whole offset along the object's own axes, and the eased part already applied.
    private Vector3 m_amount;
    private float m_applied;

    // MoveTo with "path": the points in order and the distance from the first to each point.
    private Vector3[] m_path;
    private float[] m_distances;
    private bool m_orientToPath;

    /// <summary>
    /// Builds an argument table from name/value pairs.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves to "position", to the "x"/"y"/"z" values, or along "path".
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, TweenKind.MoveTo, args);
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, TweenKind.MoveTo, Hash("position", position, "time", time));
    }

    /// <summary>
    /// Moves by "x"/"y"/"z" along the object's own axes. Several MoveBy tweens on one object add up.
    /// </summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, TweenKind.MoveBy, args);
    }

    /// <summary>
    /// Puts the object at "position" (or the "x"/"y"/"z" values) at once and moves it back to
    /// where it was.
    /// </summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, TweenKind.MoveFrom, args);
    }

    /// <summary>
    /// Turns to the euler angles "rotation" (or the "x"/"y"/"z" angles), each axis the short way.
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, TweenKind.RotateTo, args);
    }

    /// <summary>
    /// Ends every tween on the target where it is, without its oncomplete.
    /// </summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.End();
        }
    }

    /// <summary>
    /// Holds every tween on the target (delays included) until Resume.
    /// </summary>
    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.m_paused = true;
        }
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.m_paused = false;
        }
    }

    /// <summary>
    /// Editor gizmo of a path; nothing is drawn.
    /// </summary>
    public static void DrawPath(Vector3[] path)
    {
    }

    private static void Launch(GameObject target, TweenKind kind, Hashtable args)
    {
        Hashtable named = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            named[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }

        iTween tween = target.AddComponent<iTween>();
        tween.m_kind = kind;
        tween.m_args = named;
        tween.m_easeType = named.Contains("easetype") ? (EaseType)named["easetype"] : EaseType.easeOutExpo;
        // pingPong is the only loop type.
        tween.m_pingPong = named.Contains("looptype");
        tween.m_delayLeft = tween.ArgFloat("delay", 0f);
        bool allAxes = named.Contains("position") || named.Contains("path") || named.Contains("rotation");
        tween.m_axisX = allAxes || named.Contains("x");
        tween.m_axisY = allAxes || named.Contains("y");
        tween.m_axisZ = allAxes || named.Contains("z");

        if (kind == TweenKind.MoveFrom)
        {
            Transform self = target.transform;
            tween.m_to = self.position;
            tween.m_from = tween.Masked(tween.m_to, tween.TargetPosition(tween.m_to));
            self.position = tween.m_from;
        }
    }

    void Update()
    {
        if (m_ended || m_paused)
        {
            return;
        }

        float step = Time.deltaTime;
        if (!m_started)
        {
            m_delayLeft -= step;
            if (m_delayLeft > 0f)
            {
                return;
            }
            // Only the part of this frame after the delay counts toward the tween.
            step = -m_delayLeft;
            Begin();
        }

        m_elapsed += step;
        float t = m_time > 0f ? Math.Min(m_elapsed / m_time, 1f) : 1f;
        Apply(m_backward ? 1f - t : t);
        if (t < 1f)
        {
            return;
        }

        if (m_pingPong)
        {
            m_backward = !m_backward;
            m_elapsed = m_time > 0f ? m_elapsed - m_time : 0f;
            return;
        }

        End();
        string method = ArgString("oncomplete");
        if (method != null)
        {
            GameObject receiver = m_args["oncompletetarget"] as GameObject;
            if (receiver == null)
            {
                receiver = gameObject;
            }
            receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Takes the start values when the delay is over, works out the duration and sends onstart.
    /// </summary>
    private void Begin()
    {
        m_started = true;
        Transform self = transform;
        float distance = 0f;
        switch (m_kind)
        {
            case TweenKind.MoveTo:
                if (m_args.Contains("path"))
                {
                    BeginPath(self.position);
                    distance = m_distances.Length > 0 ? m_distances[m_distances.Length - 1] : 0f;
                }
                else
                {
                    m_from = self.position;
                    m_to = Masked(m_from, TargetPosition(m_from));
                    distance = Vector3.Distance(m_from, m_to);
                }
                break;
            case TweenKind.MoveFrom:
                distance = Vector3.Distance(m_from, m_to);
                break;
            case TweenKind.MoveBy:
                m_amount = new Vector3(ArgFloat("x", 0f), ArgFloat("y", 0f), ArgFloat("z", 0f));
                distance = m_amount.magnitude;
                break;
            case TweenKind.RotateTo:
                m_from = self.eulerAngles;
                Vector3 goal = m_args.Contains("rotation")
                    ? (Vector3)m_args["rotation"]
                    : new Vector3(ArgFloat("x", m_from.x), ArgFloat("y", m_from.y), ArgFloat("z", m_from.z));
                m_to = new Vector3(m_from.x + ShortestTurn(m_from.x, goal.x),
                                   m_from.y + ShortestTurn(m_from.y, goal.y),
                                   m_from.z + ShortestTurn(m_from.z, goal.z));
                distance = Vector3.Distance(m_from, m_to);
                break;
        }

        m_time = ArgFloat("time", 1f);
        if (m_args.Contains("speed"))
        {
            // "speed" is units (degrees for RotateTo) per second over the whole way.
            float speed = ArgFloat("speed", 0f);
            m_time = speed > 0f ? distance / speed : 0f;
        }

        string method = ArgString("onstart");
        if (method != null)
        {
            gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// The path's points (Transforms read now); with "movetopath" (the default) the way starts
    /// from where the object is, otherwise at the path's first point.
    /// </summary>
    private void BeginPath(Vector3 start)
    {
        List<Vector3> points = new List<Vector3>();
        object value = m_args["path"];
        Vector3[] vectors = value as Vector3[];
        if (vectors != null)
        {
            points.AddRange(vectors);
        }
        else
        {
            foreach (Transform point in (Transform[])value)
            {
                points.Add(point.position);
            }
        }
        if (ArgBool("movetopath", true))
        {
            points.Insert(0, start);
        }

        m_path = points.ToArray();
        m_distances = new float[m_path.Length];
        for (int i = 1; i < m_path.Length; i++)
        {
            m_distances[i] = m_distances[i - 1] + Vector3.Distance(m_path[i - 1], m_path[i]);
        }
        m_orientToPath = ArgBool("orienttopath", false);
    }

    /// <summary>
    /// Sets the object at the given share (0 to 1) of the tween's time.
    /// </summary>
    private void Apply(float progress)
    {
        float eased = Ease(m_easeType, progress);
        Transform self = transform;
        switch (m_kind)
        {
            case TweenKind.MoveTo:
            case TweenKind.MoveFrom:
                if (m_path != null)
                {
                    if (m_path.Length == 0)
                    {
                        return;
                    }
                    Vector3 direction;
                    Vector3 point = PathPoint(eased * m_distances[m_distances.Length - 1], out direction);
                    self.position = point;
                    if (m_orientToPath && direction != Vector3.zero)
                    {
                        self.LookAt(point + (m_backward ? -direction : direction));
                    }
                }
                else
                {
                    self.position = Masked(self.position, Vector3.Lerp(m_from, m_to, eased));
                }
                break;
            case TweenKind.MoveBy:
                self.Translate(m_amount * (eased - m_applied));
                m_applied = eased;
                break;
            case TweenKind.RotateTo:
                self.eulerAngles = Masked(self.eulerAngles, Vector3.Lerp(m_from, m_to, eased));
                break;
        }
    }

    /// <summary>
    /// The point at the given distance along the path, and the direction of that stretch.
    /// </summary>
    private Vector3 PathPoint(float distance, out Vector3 direction)
    {
        for (int i = 1; i < m_path.Length; i++)
        {
            if (distance <= m_distances[i] || i == m_path.Length - 1)
            {
                float stretch = m_distances[i] - m_distances[i - 1];
                direction = m_path[i] - m_path[i - 1];
                float share = stretch > 0f ? Math.Min((distance - m_distances[i - 1]) / stretch, 1f) : 1f;
                return Vector3.Lerp(m_path[i - 1], m_path[i], share);
            }
        }
        direction = Vector3.zero;
        return m_path[0];
    }

    private void End()
    {
        m_ended = true;
        Destroy(this);
    }

    // "position", else the "x"/"y"/"z" values over the given position.
    private Vector3 TargetPosition(Vector3 current)
    {
        if (m_args.Contains("position"))
        {
            return (Vector3)m_args["position"];
        }
        return new Vector3(ArgFloat("x", current.x), ArgFloat("y", current.y), ArgFloat("z", current.z));
    }

    private Vector3 Masked(Vector3 current, Vector3 value)
    {
        return new Vector3(m_axisX ? value.x : current.x, m_axisY ? value.y : current.y, m_axisZ ? value.z : current.z);
    }

    private float ArgFloat(string name, float fallback)
    {
        return m_args.Contains(name) ? Convert.ToSingle(m_args[name], CultureInfo.InvariantCulture) : fallback;
    }

    private bool ArgBool(string name, bool fallback)
    {
        return m_args.Contains(name) ? (bool)m_args[name] : fallback;
    }

    private string ArgString(string name)
    {
        object value = m_args[name];
        return value != null ? value.ToString() : null;
    }

    private static float ShortestTurn(float from, float to)
    {
        float turn = (to - from) % 360f;
        if (turn > 180f)
        {
            turn -= 360f;
        }
        else if (turn < -180f)
        {
            turn += 360f;
        }
        return turn;
    }

    private static float Ease(EaseType type, float t)
    {
        if (t <= 0f)
        {
            return 0f;
        }
        if (t >= 1f)
        {
            return 1f;
        }
        switch (type)
        {
            case EaseType.easeInCubic:
                return t * t * t;
            case EaseType.easeInSine:
                return 1f - MathF.Cos(t * MathF.PI / 2f);
            case EaseType.easeOutCubic:
                t -= 1f;
                return t * t * t + 1f;
            case EaseType.easeOutExpo:
                return 1f - MathF.Pow(2f, -10f * t);
            case EaseType.easeOutQuad:
                return t * (2f - t);
            case EaseType.easeOutSine:
                return MathF.Sin(t * MathF.PI / 2f);
            default:
                return t;
        }
    }
}
