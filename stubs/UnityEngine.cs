// Stand-in for the Unity engine (UnityEngine), not the engine itself: the objects, components and
// values that the game's scripts use, with only the members they call, and a frame loop that a host
// runs in simulated time (Simulation). Nothing is drawn and no scene is loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// A component here has a name field of its own, null unless set, while in Unity a
        /// component's name is its GameObject's; ToString likewise gives only the name, where Unity
        /// adds the type.
        /// </summary>
        public string name;

        public override string ToString()
        {
            return name;
        }

        /// <summary>Copies a GameObject with its children and components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and a component as the original throws an
            // invalid cast, though Unity copies its object; the copy also keeps the original's
            // name, where Unity adds "(Clone)", and its components get no Awake call, unlike in
            // Unity.
            GameObject copy = ((GameObject) original).Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform) AddComponent(typeof(Transform));
            all.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike in Unity.
            active = value;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(type.IsInstanceOfType).ToArray();
        }

        /// <summary>Adds the component and runs its Awake, if it has one.</summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component) Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Simulation.Call(component, "Awake", new object[0]);
            return component;
        }

        /// <summary>Finds an active object by name; inactive objects are not found.</summary>
        public static GameObject Find(string name)
        {
            // Only an exact name matches; Unity also accepts a path of names split by slashes.
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        /// <summary>Calls the method on every component that has it; with none, an error is printed.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!Send(methodName, value == null ? new object[0] : new[] { value }))
                Console.WriteLine("error: SendMessage " + methodName + " has no receiver on " + name);
        }

        internal bool Send(string methodName, object[] args)
        {
            bool received = false;
            foreach (Component component in components.ToList())
                received |= Simulation.Call(component, methodName, args);
            return received;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                // Components are copied field by field, so a field that pointed into the original
                // hierarchy still points there, whereas Unity redirects such references to the
                // copies.
                Component clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }

        internal Component Clone()
        {
            return (Component) MemberwiseClone();
        }
    }

    /// <summary>position is the parent's position plus localPosition; rotation and scale are kept as given.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                // Setting the parent keeps localPosition, so the world position moves by the new
                // parent's position, whereas Unity's parent setter keeps the world position.
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // The parent's rotation and scale are ignored. For example, a child at local (1,0,0)
            // under a parent at (5,0,0) scaled by 2 is at (6,0,0) here, while Unity puts it at
            // (7,0,0).
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the frame loop resumes it each frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Simulation.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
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

    /// <summary>No particles are drawn; Play and Clear keep the playing state.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Clear()
        {
            // Clear also stops playing here, while in Unity it only removes the particles.
            isPlaying = false;
        }

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>The speaker's stand-in: playing prints the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public string clip;

        public void Play()
        {
            Console.WriteLine("sound: " + clip);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.txt beside the program; null when there is no such file.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file))
                return null;
            TextAsset asset = new TextAsset();
            asset.name = path;
            asset.text = File.ReadAllText(file);
            return asset;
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

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float) Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ", " + w + ")";
        }
    }

    public struct Bounds
    {
        public Vector3 extents;
    }

    public static class Mathf
    {
        public static float Round(float f)
        {
            return (float) Math.Round(f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float value
        {
            get { return (float) generator.NextDouble(); }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts the same 1/30 second, while Unity's frame times vary.
        /// </summary>
        public static float deltaTime = 1f / 30;
    }

    /// <summary>
    /// The engine's frame loop in simulated time. Each frame: Start once for new enabled behaviours of
    /// active objects, OnTriggerEnter and OnTriggerStay for overlapping enabled box colliders (physics
    /// comes before Update, so it sees the positions that LateUpdate left), Update, the HOTween tweens,
    /// coroutines waiting on a frame, then LateUpdate. An exception in a script is
    /// printed and the frame goes on, as the engine logs it.
    /// </summary>
    public static class Simulation
    {
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Run(float seconds)
        {
            for (float time = 0; time < seconds - 0.0001f; time += Time.deltaTime)
                Frame();
        }

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Live())
                if (started.Add(behaviour))
                    Call(behaviour, "Start", new object[0]);
            Triggers();
            foreach (MonoBehaviour behaviour in Live())
                if (started.Contains(behaviour))
                    Call(behaviour, "Update", new object[0]);
            Holoville.HOTween.HOTween.Tick(Time.deltaTime);
            List<KeyValuePair<MonoBehaviour, IEnumerator>> waiting = routines;
            routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
            // A routine resumes on the next frame whatever it yielded, so a WaitForSeconds or a
            // nested routine does not delay it, unlike in Unity.
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in waiting)
                if (routine.Key.gameObject.activeInHierarchy)
                    StartCoroutine(routine.Key, routine.Value);
            foreach (MonoBehaviour behaviour in Live())
                if (started.Contains(behaviour))
                    Call(behaviour, "LateUpdate", new object[0]);
        }

        /// <summary>Drops every object, routine and tween, for a new scene.</summary>
        public static void Reset()
        {
            GameObject.all.Clear();
            started.Clear();
            routines.Clear();
            touching.Clear();
            Holoville.HOTween.HOTween.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        /// <summary>Calls the named method with these arguments if the component has it; a returned routine is started.</summary>
        internal static bool Call(Component component, string methodName, object[] args)
        {
            string key = component.GetType().FullName + "." + methodName + "/" + args.Length;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
                return false;
            try
            {
                IEnumerator routine = method.Invoke(component, args) as IEnumerator;
                if (routine != null && component is MonoBehaviour)
                    ((MonoBehaviour) component).StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Console.WriteLine("error: " + e.Message);
        }

        static List<MonoBehaviour> Live()
        {
            return GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        static void Triggers()
        {
            List<BoxCollider> boxes = GameObject.all.Where(o => o.activeInHierarchy)
                .Select(o => (BoxCollider) o.GetComponent(typeof(BoxCollider))).Where(b => b != null && b.enabled).ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Vector3 a = boxes[i].transform.position;
                    Vector3 b = boxes[j].transform.position;
                    Vector3 reach = (boxes[i].size + boxes[j].size) * 0.5f;
                    // Only x and y are tested and box sizes ignore scale, unlike in Unity; a pair
                    // that parts simply drops out of touching, with no OnTriggerExit, which Unity
                    // would send.
                    if (Math.Abs(a.x - b.x) >= reach.x || Math.Abs(a.y - b.y) >= reach.y)
                        continue;
                    Tuple<Collider, Collider> pair = Tuple.Create<Collider, Collider>(boxes[i], boxes[j]);
                    now.Add(pair);
                    string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                    boxes[i].gameObject.Send(message, new object[] { boxes[j] });
                    boxes[j].gameObject.Send(message, new object[] { boxes[i] });
                }
            touching = now;
        }
    }
}
