using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // Small makers for the scenes' objects and prefabs: a child at a local place, UI pieces,
    // colliders, effects, blank art and sound.
    public static class StageObjects
    {
        // Layers of the project settings: the player's body and the player's bullets never touch.
        public const int PlayerLayer = 8;
        public const int PlayerBulletLayer = 9;

        public static GameObject Child(string name, Transform parent, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            Place(go.transform, parent, localPosition);
            return go;
        }

        public static GameObject Child(string name, Transform parent, Vector3 localPosition, Vector3 localEuler)
        {
            GameObject go = Child(name, parent, localPosition);
            go.transform.localEulerAngles = localEuler;
            return go;
        }

        // A UI object: its Transform is a RectTransform.
        public static GameObject UIObj(string name, Transform parent, Vector3 localPosition)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            Place(go.transform, parent, localPosition);
            return go;
        }

        // An image showing the blank sprite of its own name.
        public static Image Image(string name, Transform parent, Vector3 localPosition)
        {
            return Image(name, parent, localPosition, Blank(name));
        }

        public static Image Image(string name, Transform parent, Vector3 localPosition, Sprite sprite)
        {
            GameObject go = UIObj(name, parent, localPosition);
            Image image = go.AddComponent<Image>();
            image.sprite = sprite;
            return image;
        }

        public static Image Bar(string name, Transform parent, Vector3 localPosition)
        {
            Image image = Image(name, parent, localPosition);
            image.fillAmount = 1f;
            return image;
        }

        public static Text Text(string name, Transform parent, Vector3 localPosition, string text)
        {
            GameObject go = UIObj(name, parent, localPosition);
            Text t = go.AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static SphereCollider Sphere(GameObject go, Vector3 center, float radius, bool trigger)
        {
            SphereCollider c = go.AddComponent<SphereCollider>();
            c.center = center;
            c.radius = radius;
            c.isTrigger = trigger;
            return c;
        }

        public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            BoxCollider c = go.AddComponent<BoxCollider>();
            c.center = center;
            c.size = size;
            c.isTrigger = trigger;
            return c;
        }

        // A gaze/shooting target: a box collider with a tag.
        public static GameObject Target(string name, string tag, Transform parent, Vector3 localPosition, Vector3 size)
        {
            GameObject go = Child(name, parent, localPosition);
            go.tag = tag;
            Box(go, Vector3.zero, size, false);
            return go;
        }

        // Art and sound are blank placeholders.
        public static Sprite Blank(string name)
        {
            return new Sprite(name);
        }

        public static Sprite[] Digits(string name)
        {
            Sprite[] digits = new Sprite[10];
            for (int i = 0; i < digits.Length; i++)
            {
                digits[i] = new Sprite(name + i);
            }
            return digits;
        }

        public static AudioClip Clip(string name, float length)
        {
            return new AudioClip(name, length);
        }

        // A pooled effect ("FX"), back to the pool after its time.
        public static GameObject PooledEffect(string name, float liveTime)
        {
            return EngineHost.Prefab(name, go =>
            {
                go.AddComponent<DespawnByTime>().LiveTime = liveTime;
            });
        }

        // An effect made with Instantiate, removed after its time.
        public static GameObject Effect(string name, float liveTime)
        {
            return EngineHost.Prefab(name, go =>
            {
                go.AddComponent<DestroyByTime>().LiveTime = liveTime;
            });
        }

        private static void Place(Transform t, Transform parent, Vector3 localPosition)
        {
            if (parent != null)
            {
                t.SetParent(parent);
            }
            t.localPosition = localPosition;
            t.localEulerAngles = Vector3.zero;
            t.localScale = Vector3.one;
        }
    }
}
