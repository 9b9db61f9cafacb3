// Stand-in of the Unity engine for running the game's scripts here: objects, components, input,
// scenes and the frame loop that the host (the example program or a test) drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Object
    {
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        /// <summary>
        /// The object and its children get no more calls and leave at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            ((GameObject)obj).destroyed = true;
        }

        /// <summary>
        /// Any object can be marked here, and children inherit Kept through their parent; Unity
        /// applies this to root objects only.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;
        bool activeSelf = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        Transform parent => transform.parent;
        internal bool gone => destroyed || parent != null && parent.gameObject.gone;
        internal bool Kept => kept || parent != null && parent.gameObject.Kept;
        public bool activeInHierarchy => activeSelf && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This stub only stores the flag; Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Adding a RectTransform replaces the object's Transform.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is Transform replacement && components.Count > 0)
            {
                transform.MoveTo(replacement);
                components[0] = replacement;
            }
            else
            {
                components.Add(component);
            }
            if (component is Behaviour behaviour)
            {
                Host.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Components of the active objects below this one, its own first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                transform.children.ForEach(child => child.gameObject.Collect(found));
            }
        }

        /// <summary>
        /// An unknown tag simply gives null in this stub; Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// What the player sees of this component, one entry for each thing that can change.
        /// </summary>
        internal virtual string[] Shows() => null;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls no OnEnable or OnDisable as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Position and rotation relative to the parent; there is no scale.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position, Vector3.up);
        }

        internal void MoveTo(Transform replacement)
        {
            replacement.localPosition = localPosition;
            replacement.localRotation = localRotation;
            replacement.parent = parent;
            parent = null;
            replacement.children = children;
            children.ForEach(child => child.parentTransform = replacement);
        }
    }

    public class RectTransform : Transform
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        Space, A, D, E, S, W, LeftShift, LeftControl, Mouse0, Mouse1
    }

    public static class Input
    {
        // The host sets the held keys, the mouse's move and the pointer before each frame.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> before = new HashSet<KeyCode>();
        public static float mouseX, mouseY;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        /// <summary>
        /// Only "Jump" is mapped, to Space; any other name returns false, whereas Unity throws for
        /// a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        /// <summary>
        /// Returns the raw value with no smoothing, unlike Unity's keyboard axes, which ease toward
        /// -1, 0 or 1.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        /// <summary>
        /// Unknown axis names give 0 here; Unity throws an ArgumentException for them.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName switch
        {
            "Horizontal" => Axis(KeyCode.D, KeyCode.A),
            "Vertical" => Axis(KeyCode.W, KeyCode.S),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => 0
        };

        static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit()
        {
            // Unlike Unity's Quit, this prints "quit" and stops the host's input loop; the current
            // frame still finishes.
            Host.Show("quit");
            Host.quit = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error only, with no stack trace or log type as in Unity.
        /// </summary>
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// The engine's side that the host drives: scene builders, frames and the screen's lines.
    /// </summary>
    public static class Host
    {
        public static Action<string> Screen = Console.WriteLine;
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static GameObject Pointer;
        public static bool quit;
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static int? pending;
        static double fixedTime;
        static readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
        static readonly Dictionary<Component, string[]> seen = new Dictionary<Component, string[]>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Show(string line) => Screen?.Invoke(line);

        internal static string Decimal(float value) => value.ToString("0.0", CultureInfo.InvariantCulture);

        public static GameObject Find(string name) => GameObject.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Clears everything, kept objects too, and loads the first scene.
        /// </summary>
        public static void Start(int sceneBuildIndex)
        {
            GameObject.all.ForEach(g => g.destroyed = true);
            Input.held.Clear();
            Input.before.Clear();
            Pointer = null;
            quit = false;
            fixedTime = 0;
            Load(sceneBuildIndex);
        }

        static void Load(int sceneBuildIndex)
        {
            GameObject.all.ForEach(g => g.destroyed |= !g.Kept);
            Sweep();
            shown.Clear();
            seen.Clear();
            pending = null;
            Scenes[sceneBuildIndex]();
            Show("scene " + sceneBuildIndex + " loaded");
        }

        static void Sweep()
        {
            GameObject.all.RemoveAll(g => g.gone);
            behaviours.RemoveAll(b => b.gameObject.gone);
        }

        /// <summary>
        /// One frame: Awake and Start for new behaviours, FixedUpdate for each fixed step, Update,
        /// LateUpdate, then the screen's changes and a pending scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Behaviour[] list = behaviours.ToArray();
            Time.deltaTime = deltaTime;
            foreach (Behaviour b in list.Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (Behaviour b in list.Where(b => b.awoken && !b.started && Runs(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            for (fixedTime += deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each(list, "FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            Each(list, "Update");
            Each(list, "LateUpdate");
            ShowChanges();
            Input.before = new HashSet<KeyCode>(Input.held);
            Sweep();
            if (pending != null)
            {
                Load(pending.Value);
            }
        }

        static bool Runs(Behaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Each(Behaviour[] list, string method)
        {
            foreach (Behaviour b in list.Where(b => b.started && Runs(b)))
            {
                Call(b, method);
            }
        }

        /// <summary>
        /// Sends a message to every behaviour of the object, as the engine does for triggers.
        /// </summary>
        internal static void Send(GameObject target, string method, object argument)
        {
            foreach (Behaviour b in target.components.OfType<Behaviour>().ToArray())
            {
                Call(b, method, argument);
            }
        }

        static void Call(Behaviour b, string method, params object[] arguments)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                methods[(type, method)] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(b, arguments.Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                // As in the engine, a script's exception is logged and the frame goes on.
                Debug.Log(e.InnerException);
            }
        }

        static void ShowChanges()
        {
            foreach (GameObject g in GameObject.all)
            {
                bool active = g.activeInHierarchy;
                if (shown.TryGetValue(g, out bool was) && was != active)
                {
                    Show(g.name + (active ? ": shown" : ": hidden"));
                }
                shown[g] = active;
                foreach (Component c in active ? g.components : new List<Component>())
                {
                    string[] now = c.Shows();
                    if (now == null)
                    {
                        continue;
                    }
                    // A new component shows what differs from a blank one of its kind.
                    if (!seen.TryGetValue(c, out string[] old))
                    {
                        old = ((Component)Activator.CreateInstance(c.GetType())).Shows();
                    }
                    for (int i = 0; i < now.Length; i++)
                    {
                        if (old[i] != now[i])
                        {
                            Show(g.name + ": " + now[i]);
                        }
                    }
                    seen[c] = now;
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.pending = sceneBuildIndex;
        }
    }
}
