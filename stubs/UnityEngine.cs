// Stand-in for the Unity engine: a plain replacement, not the engine. It holds only the members
// that the game's scripts (src/) and the example call, and keeps the rules those scripts rely on:
// Awake, Start and Update by name, coroutines, Destroy, scene loads, prefabs, box-collider
// raycasts, PlayerPrefs in a file, and audio written to standard output. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public Vector3 normalized { get { return magnitude == 0 ? zero : this * (1 / magnitude); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        // Worked out in double so that axis-aligned vectors give exactly 0, 90 and 180.
        public static float Angle(Vector3 from, Vector3 to)
        {
            double length = Math.Sqrt((double)Dot(from, from) * Dot(to, to));
            if (length == 0)
            {
                return 0;
            }
            return (float)(Math.Acos(Math.Clamp(Dot(from, to) / length, -1, 1)) * 180 / Math.PI);
        }

        public override string ToString()
        {
            // Unity prints all three components, comma and space apart, with fixed decimals; this
            // prints x and y only, e.g. (90,0).
            return "(" + x + "," + y + ")";
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    // A curve through its keys, straight between them and flat past the ends.
    public class AnimationCurve
    {
        Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// Unity interpolates through the keys' tangents, which the two-argument Keyframe
        /// constructor sets to zero, so there a curve from (0,0) to (1,1) is S-shaped, not
        /// straight.
        /// </summary>
        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Input
    {
        public static int touchCount;
        public static Vector3 mousePosition;
    }

    public static class Application
    {
        public static int targetFrameRate;
        // The host's scene builders: builds scene n into the empty scene.
        public static Action<int> sceneBuilder;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<float, GameObject>> doomed = new List<KeyValuePair<float, GameObject>>();

        /// <summary>
        /// Unity finishes a load in a later frame; here old roots are destroyed and the builder
        /// runs before the call returns.
        /// </summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.transform.parent == null && !go.keep)
                {
                    Object.Destroy(go);
                }
            }
            sceneBuilder(index);
        }

        // One frame: due destroys, then Start where it has not run, Update, and the coroutines.
        public static void RunFrame()
        {
            // Frame time is fixed at 1/targetFrameRate, or 1/60 when that is 0; Unity measures it.
            Time.deltaTime = 1f / (targetFrameRate > 0 ? targetFrameRate : 60);
            Time.time += Time.deltaTime;
            foreach (KeyValuePair<float, GameObject> pair in doomed.ToList())
            {
                if (pair.Key <= Time.time)
                {
                    doomed.Remove(pair);
                    Object.Destroy(pair.Value);
                }
            }
            List<MonoBehaviour> live = objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in live)
            {
                if (b.gameObject.activeInHierarchy)
                {
                    b.Call("Update");
                }
            }
            foreach (MonoBehaviour b in live)
            {
                // Unity stops a behaviour's coroutines when its object is deactivated; here they
                // are only skipped while inactive and go on after reactivation.
                if (b.gameObject.activeInHierarchy)
                {
                    b.Resume();
                }
            }
        }
    }

    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                        {
                            values[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : 0;
        }

        /// <summary>
        /// Values reach the file only through Save; Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        // What the host puts in the game's resources, by path.
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead { get { return destroyed; } }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.Dead;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Unity defers destruction until after the current Update loop; here the object and its
        /// children compare equal to null at once. Only GameObjects are accepted: a component fails
        /// the cast, where Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = (GameObject)obj;
            if (go.destroyed)
            {
                return;
            }
            go.destroyed = true;
            Application.objects.Remove(go);
            foreach (Transform child in go.transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            go.transform.parent = null;
        }

        public static void Destroy(Object obj, float t)
        {
            Application.doomed.Add(new KeyValuePair<float, GameObject>(Time.time + t, (GameObject)obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        // An active copy of the whole hierarchy; references into it point at the copies.
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    // Unity copies only serialized fields; this copies every instance field,
                    // private ones too, up to MonoBehaviour or Component.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        Object mapped;
                        if (value is Object && map.TryGetValue((Object)value, out mapped))
                        {
                            value = mapped;
                        }
                        field.SetValue(pair.Value, value);
                    }
                }
            }
            // Unity keeps a copy of an inactive original inactive and adds "(Clone)" to its name;
            // here the name is kept and the copy is always activated.
            copy.SetActive(true);
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.active = false;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components)
            {
                Component created = (Component)Activator.CreateInstance(component.GetType());
                created.gameObject = go;
                go.components.Add(created);
                map[component] = created;
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, go.transform, map).active = child.gameObject.active;
            }
            return go;
        }
    }

    public class GameObject : Object
    {
        internal bool active = true;
        internal bool keep;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            Application.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Wake();
        }

        public T GetComponent<T>()
        {
            // Transform is not in components, so GetComponent<Transform>() gives null here, while
            // Unity returns the transform.
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Wake();
            return component;
        }

        // Awake, once, for every behaviour that has become active in the hierarchy.
        void Wake()
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Wake();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Dead { get { return gameObject.destroyed; } }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            // Unity's parent setter keeps the world position; this one keeps localPosition, so the
            // world position moves with the new parent.
            set
            {
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 right { get { return Vector3.right; } }
        public Vector3 up { get { return Vector3.up; } }

        public Transform Find(string name)
        {
            // Only direct children by exact name; Unity's Find also takes a slash-separated path.
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;
        List<KeyValuePair<string, IEnumerator>> routines = new List<KeyValuePair<string, IEnumerator>>();
        Dictionary<IEnumerator, float> resumeAt = new Dictionary<IEnumerator, float>();

        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        public void StartCoroutine(string methodName)
        {
            MethodInfo info = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Begin(methodName, (IEnumerator)info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Begin(null, routine);
        }

        public void StopCoroutine(string methodName)
        {
            routines.RemoveAll(r => r.Key == methodName);
        }

        void Begin(string name, IEnumerator routine)
        {
            routines.Add(new KeyValuePair<string, IEnumerator>(name, routine));
            Step(routine);
        }

        void Step(IEnumerator routine)
        {
            if (!routine.MoveNext())
            {
                routines.RemoveAll(r => r.Value == routine);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt[routine] = wait == null ? 0 : Time.time + wait.seconds;
        }

        // Each running coroutine goes on once its wait is over, once a frame.
        internal void Resume()
        {
            foreach (KeyValuePair<string, IEnumerator> r in routines.ToList())
            {
                if (!Dead && routines.Contains(r) && resumeAt[r.Value] <= Time.time)
                {
                    Step(r.Value);
                }
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest enabled, active box collider along the ray within maxDistance; a ray that
        // starts inside a box does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (GameObject go in Application.objects.Where(o => o.activeInHierarchy))
            {
                foreach (BoxCollider box in go.components.OfType<BoxCollider>().Where(b => b.enabled))
                {
                    // The box is centred on the object's position at its unscaled size; Unity
                    // scales a BoxCollider by the transform's scale.
                    Vector3 o = origin - go.transform.position;
                    float near = float.NegativeInfinity;
                    float far = float.PositiveInfinity;
                    if (Slab(o.x, d.x, box.size.x / 2, ref near, ref far) && Slab(o.y, d.y, box.size.y / 2, ref near, ref far)
                        && Slab(o.z, d.z, box.size.z / 2, ref near, ref far) && near <= far && near >= 0 && near <= best)
                    {
                        best = near;
                        hitInfo.collider = box;
                    }
                }
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float o, float d, float half, ref float near, ref float far)
        {
            if (d == 0)
            {
                return Math.Abs(o) <= half;
            }
            float t1 = (-half - o) / d;
            float t2 = (half - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return true;
        }
    }

    // Orthographic at the origin: one screen pixel is one world unit.
    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, 0), direction = new Vector3(0, 0, 1) };
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // A device stand-in: each audible PlayOneShot is one line on standard output.
    public class AudioSource : Component
    {
        public bool mute;
        public float pitch = 1;
        public float volume = 1;
        float playingUntil = -1;

        public bool isPlaying { get { return Time.time < playingUntil; } }

        public void PlayOneShot(AudioClip clip)
        {
            playingUntil = Math.Max(playingUntil, Time.time + clip.length);
            if (!mute)
            {
                Console.WriteLine("sound " + clip.name + " pitch " + pitch.ToString("0.00") + " volume " + volume.ToString("0.00"));
            }
        }
    }
}
