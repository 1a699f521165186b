// A stand-in for the Unity engine, not the engine itself: game objects, their components and a 2D
// transform (a position, a rotation about z held as an angle, and a scale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's game objects, components and transforms in two dimensions, with a rotation
    /// held as one angle about z in degrees, where Unity keeps a full quaternion.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// A plain field here, so a component's name stays null unless set, while Unity gives a
        /// component its game object's name.
        /// </summary>
        public string name;

        /// <summary>
        /// Copies the object with its components and children into the scene, at its root.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.localPosition, new Quaternion { z = original.transform.angle });
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = GameObject.Copy(original, null);
            copy.transform.localPosition = position;
            copy.transform.angle = rotation.z;
            if (copy.activeSelf) copy.Enable();
            return copy;
        }

        /// <summary>
        /// Removes a component from its object; its coroutines end with it.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity also accepts a game object here, which this cast rejects, and puts off the
            // destruction to the end of the frame; this stub removes the component at once.
            var c = (Component)obj;
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((Component)target).gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public Transform transform;
        public string tag = "Untagged";

        /// <summary>
        /// ui gives the object a RectTransform, as objects on a canvas have.
        /// </summary>
        public GameObject(string name, bool ui = false)
        {
            this.name = name;
            transform = Add(ui ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool Kept { get { return kept || transform.parent != null && transform.parent.gameObject.Kept; } }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake and OnEnable inside AddComponent when the object is active; here
            // they wait until the object is enabled.
            return Add(new T());
        }

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// Unity sends OnDisable when an object goes inactive; this stub sends nothing then.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Enable();
        }

        /// <summary>
        /// The first active object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Unity's GameObject.Find also walks a hierarchy path written with slashes, which this
            // stub treats as part of the name.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// The object has come alive: Awake the first time, then OnEnable, here and in its active children.
        /// </summary>
        internal void Enable()
        {
            foreach (var c in components.ToList())
            {
                if (!c.awoke)
                {
                    c.awoke = true;
                    Engine.Send(c, "Awake");
                }
                Engine.Send(c, "OnEnable");
            }
            foreach (var t in transform.children.Where(t => t.gameObject.active).ToList())
            {
                t.gameObject.Enable();
            }
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                var clone = copy.Add(c.Clone());
                clone.awoke = clone.started = false;
                if (clone is Transform t)
                {
                    copy.transform = t;
                    t.children = new List<Transform>();
                    t.up = parent;
                    parent?.children.Add(t);
                }
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoke, started, destroyed;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal Component Clone()
        {
            // A shallow copy: fields pointing to other objects of the copied hierarchy still point
            // to the originals, while Unity's Instantiate repoints them to the copies.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield; it goes on each frame after, while this component lives.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform up;

        /// <summary>
        /// The rotation about z, in degrees, relative to the parent.
        /// </summary>
        internal float angle;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Setting it keeps the world position and rotation, as SetParent does.
        /// </summary>
        public Transform parent
        {
            get { return up; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return up == null ? localPosition : up.ToWorld(localPosition); }
            set { localPosition = up == null ? value : up.ToLocal(value); }
        }

        /// <summary>
        /// Not wrapped into a range: a turn of minus ten degrees reads as -10 here, where Unity
        /// reads 350.
        /// </summary>
        public Vector3 eulerAngles { get { return new Vector3(0, 0, angle + (up == null ? 0 : up.eulerAngles.z)); } }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// How much the parents' x scales and this one's multiply a length on this object.
        /// </summary>
        internal float Scale { get { return Math.Abs(localScale.x) * (up == null ? 1 : up.Scale); } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            return children.FirstOrDefault(t => t.gameObject.name == name);
        }

        /// <summary>
        /// Unity's SetParent also changes the local scale to keep the world scale; here localScale
        /// is left as it was.
        /// </summary>
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            float turn = eulerAngles.z;
            up?.children.Remove(this);
            up = p;
            p?.children.Add(this);
            position = world;
            angle = turn - (p == null ? 0 : p.eulerAngles.z);
        }

        /// <summary>
        /// Moves along the object's own axes, by world units.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + Turn(translation, eulerAngles.z);
        }

        public void Rotate(Vector3 eulers)
        {
            angle += eulers.z;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float degrees)
        {
            float turn = axis.z * degrees;
            position = point + Turn(position - point, turn);
            angle += turn;
        }

        Vector3 ToWorld(Vector3 p)
        {
            p = localPosition + Turn(new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z), angle);
            return up == null ? p : up.ToWorld(p);
        }

        Vector3 ToLocal(Vector3 p)
        {
            p = Turn((up == null ? p : up.ToLocal(p)) - localPosition, -angle);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>
    /// Stands in for the sound device: playing prints that the sound plays, and at what volume.
    /// </summary>
    public class AudioSource : Behaviour
    {
        float level = 1;

        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0, 1); }
        }

        public void Play()
        {
            Console.WriteLine("sound plays at volume " + volume);
        }
    }

    /// <summary>
    /// A name, no art.
    /// </summary>
    public class Sprite : Object
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up { get { return new Vector2(0, 1); } }
        public static Vector2 left { get { return new Vector2(-1, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }

        public static Vector2 operator *(Vector2 v, float d)
        {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    /// <summary>
    /// A rotation about z, in degrees.
    /// </summary>
    public struct Quaternion
    {
        internal float z;

        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
