// A plain stand-in for the Unity engine, not the engine itself: objects, components, frames,
// coroutines and time, with only the members that the scripts in src/ call. Engine is the host side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        /// <summary>Removes the object and its children at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        /// <summary>A live copy of a prefab's object, its components' field values copied.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy is always active and gets no children here. Unity keeps the original's
            // active state and copies its whole hierarchy, so here an inactive prefab gives a live
            // clone.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var part in original.components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(part.GetType());
                for (var type = part.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every instance field is copied here, private unserialized ones too,
                        // while Unity copies only serialized fields.
                        field.SetValue(clone, field.GetValue(part));
                    }
                }
                copy.Attach(clone);
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only Awake is sent here; Unity also calls OnEnable and OnDisable.
            active = value;
            foreach (var part in Engine.objects.Where(o => o.activeInHierarchy && o.transform.IsChildOf(transform)).SelectMany(o => o.components).ToList())
            {
                part.Awaken();
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component part)
        {
            part.gameObject = this;
            components.Add(part);
            if (activeInHierarchy)
            {
                part.Awaken();
            }
            return part;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public bool enabled = true;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Looks on this object first, then up through its parents.</summary>
        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
        }

        internal void Awaken()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
        }

        /// <summary>Calls the script's method of that name, public or private, if it has one.</summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }
        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void Invoke(string methodName, float time) => StartCoroutine(Delay(methodName, time));
        public static void print(object message) => Debug.Log(message);

        private IEnumerator Delay(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Send(methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, so AddComponent adds nothing for it, while Unity adds the
        /// required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    /// <summary>Scaled time: a time scale of 0 stops time, deltaTime, waits and Invoke.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time => (float)now;
        internal static double now;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Read by the host, which stops once it is set.</summary>
        public static bool quitRequested;
        /// <summary>
        /// Only sets the flag that the host reads; in Unity, Quit ends the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public enum KeyCode { C }

    /// <summary>Axes, keys and buttons as the host sets them for each frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();

        /// <summary>
        /// No smoothing: the value the host set comes back at once, while Unity's GetAxis eases
        /// keyboard input toward it.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    }

    /// <summary>The host side: the loaded objects and the frame loop.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>One frame: Start and Update, OnAnimatorMove, coroutines, physics, then removals.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (var part in objects.SelectMany(o => o.components).ToList())
            {
                if (!part.gameObject.activeInHierarchy)
                {
                    continue;
                }
                // enabled is not checked here, so disabled scripts still get Start and Update,
                // unlike Unity.
                if (!part.started)
                {
                    part.started = true;
                    part.Send("Start");
                }
                part.Send("Update");
            }
            foreach (var obj in objects.Where(o => o.activeInHierarchy && o.GetComponent<Animator>() != null).ToList())
            {
                Send(obj, "OnAnimatorMove");
            }
            foreach (var run in routines.ToList())
            {
                bool alive = run.owner && run.owner.gameObject.activeInHierarchy;
                if (!alive || Time.now >= run.wake)
                {
                    routines.Remove(run);
                    if (alive)
                    {
                        Run(run.owner, run.routine);
                    }
                }
            }
            Collide();
            foreach (var obj in objects.Where(o => doomed.Any(d => o.transform.IsChildOf(d.transform))).ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
        }

        /// <summary>Removes every object, for a scene load.</summary>
        internal static void Clear()
        {
            objects.ToList().ForEach(Remove);
            routines.Clear();
            touching.Clear();
            doomed.Clear();
        }

        /// <summary>Runs a coroutine up to its next yield.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }

        internal static IEnumerable<Collider> Colliders() => objects.SelectMany(o => o.components).OfType<Collider>().Where(Live);

        private static bool Live(Collider c) => c.enabled && c.started && c.gameObject.activeInHierarchy;

        private static void Remove(GameObject obj)
        {
            obj.destroyed = true;
            obj.components.ForEach(part => part.destroyed = true);
            objects.Remove(obj);
        }

        private static void Send(GameObject obj, string message, object arg = null)
        {
            foreach (var part in obj.components.Where(p => p.started).ToList())
            {
                part.Send(message, arg == null ? null : new[] { arg });
            }
        }

        /// <summary>Trigger enter and exit, and collision enter, for pairs of boxes on different objects.</summary>
        private static void Collide()
        {
            var live = Colliders().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // Any overlapping pair raises events here, with no Rigidbody needed as Unity
                    // requires, and there is no OnTriggerStay or OnCollisionExit.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b);
                        Send(b.gameObject, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            var gone = touching.Except(now).ToList();
            touching = now;
            foreach (var (a, b) in gone)
            {
                if ((a.isTrigger || b.isTrigger) && Live(a) && Live(b))
                {
                    Send(a.gameObject, "OnTriggerExit", b);
                    Send(b.gameObject, "OnTriggerExit", a);
                }
            }
        }
    }
}
