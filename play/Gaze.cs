using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // The Cardboard gaze: the head turns to what it was told to look at, and the object the centre
    // of view rests on gets the enter and exit calls the scene's EventTrigger would make.
    public class Gaze
    {
        public float MaxDistance = 1000f;

        private string m_LookName;
        private GazeTarget m_Current;
        private GameObject m_Hit;

        // The name or tag the head keeps turning to; null when it is not tracking.
        public string LookName
        {
            get { return m_LookName; }
        }

        // The object the gaze ray hit on the last frame, or null.
        public GameObject Hit
        {
            get { return m_Hit; }
        }

        // The GazeTarget the gaze rests on, or null.
        public GazeTarget Current
        {
            get { return m_Current; }
        }

        public void Look(string nameOrTag)
        {
            m_LookName = string.IsNullOrEmpty(nameOrTag) ? null : nameOrTag;
        }

        // Once a frame, before the engine's frame: turn the head, then cast the gaze ray.
        public void Update()
        {
            Camera cam = Camera.main;
            if (cam == null)
            {
                Leave();
                m_Hit = null;
                return;
            }
            Transform head = cam.transform;

            if (m_LookName != null)
            {
                GameObject target = FindNearest(m_LookName, head.position);
                if (target != null && target.transform.position != head.position)
                {
                    head.LookAt(target.transform.position);
                }
            }

            GazeTarget next = null;
            m_Hit = Cast(head.position, head.forward);
            if (m_Hit != null)
            {
                next = FindTarget(m_Hit.transform);
            }

            if (!ReferenceEquals(next, m_Current))
            {
                Leave();
                if (next != null)
                {
                    m_Current = next;
                    if (next.OnEnter != null)
                    {
                        next.OnEnter();
                    }
                }
            }
        }

        // The pointer click on the target the gaze rests on, if it takes one.
        public void Click()
        {
            if (m_Current != null && m_Current.OnClick != null)
            {
                m_Current.OnClick();
            }
        }

        // The exit call for the target the gaze rests on, also when that target has died.
        private void Leave()
        {
            GazeTarget old = m_Current;
            m_Current = null;
            if (!ReferenceEquals(old, null) && old.OnExit != null)
            {
                old.OnExit();
            }
        }

        // The nearest active live object with that name or tag, or null.
        public static GameObject FindNearest(string nameOrTag, Vector3 from)
        {
            GameObject best = null;
            float bestDistance = float.MaxValue;
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (!go.activeInHierarchy || (go.name != nameOrTag && go.tag != nameOrTag))
                {
                    continue;
                }
                float distance = Vector3.Distance(from, go.transform.position);
                if (distance < bestDistance)
                {
                    best = go;
                    bestDistance = distance;
                }
            }
            return best;
        }

        // What the gaze ray meets first. UI whose canvas has its GraphicRaycaster switched off takes
        // no gaze (a message box switches off the screen behind it): the ray goes on through it.
        private GameObject Cast(Vector3 origin, Vector3 direction)
        {
            float left = MaxDistance;
            RaycastHit hit;
            for (int i = 0; i < 16 && Physics.Raycast(origin, direction, out hit, left) && hit.collider != null; i++)
            {
                if (!RaycasterOff(hit.collider.transform))
                {
                    return hit.collider.gameObject;
                }
                // On from just inside the collider passed (a ray skips the one it starts in).
                origin = hit.point + direction.normalized * 0.0001f;
                left -= hit.distance;
            }
            return null;
        }

        private static bool RaycasterOff(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
                if (raycaster != null)
                {
                    return !raycaster.enabled;
                }
            }
            return false;
        }

        private static GazeTarget FindTarget(Transform t)
        {
            while (t != null)
            {
                GazeTarget target = t.GetComponent<GazeTarget>();
                if (target != null)
                {
                    return target;
                }
                t = t.parent;
            }
            return null;
        }
    }
}
