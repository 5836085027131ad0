// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the scripts in src/
// and the example host call, doing what the scripts rely on the way Unity does it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && obj.Alive;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// A new active copy named "name(Clone)" of the object that original is or belongs to,
        /// with copies of its components; returns the copy of original.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = new GameObject(source.name + "(Clone)");
            clone.SetActive(false);
            foreach (var component in source.components.GetRange(1, source.components.Count - 1))
            {
                var copy = (Component)component.MemberwiseClone();
                copy.Attach(clone);
                clone.components.Add(copy);
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // The copy is always activated here; Unity gives the clone the original's active
            // state, so copying an inactive prefab in Unity yields an inactive clone.
            clone.SetActive(true);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.components[source.components.IndexOf((Component)(Object)original)];
        }

        /// <summary>
        /// Takes effect immediately here; Unity only marks the object and destroys it after the
        /// current frame's update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject.all.Remove(obj as GameObject);
        }

        public static void Destroy(Object obj, float t)
        {
            Time.Schedule(t, () => Destroy(obj));
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            var transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            all.Add(this);
        }

        public bool activeSelf => active;

        public Transform transform => (Transform)components[0];

        public static GameObject Find(string name) => all.Find(o => o.active && o.name == name);

        /// <summary>On an active object the new component's Awake and OnEnable run at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.Attach(this);
            components.Add(component);
            if (active) (component as MonoBehaviour)?.Enable();
            return component;
        }

        public T GetComponent<T>() where T : class => components.Find(c => c is T) as T;

        public void SetActive(bool value)
        {
            bool waking = value && !active;
            active = value;
            if (waking)
            {
                foreach (var component in components.ToArray()) (component as MonoBehaviour)?.Enable();
            }
        }

        /// <summary>
        /// A message that no component handles is dropped silently, unlike Unity, which by default
        /// logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToArray()) (component as MonoBehaviour)?.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal override bool Alive => !destroyed && gameObject.Alive;

        internal virtual void Attach(GameObject owner)
        {
            gameObject = owner;
        }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        bool awake, started;

        internal override void Attach(GameObject owner)
        {
            base.Attach(owner);
            awake = started = false;
        }

        /// <summary>Awake the first time, then OnEnable; Start waits for the next frame.</summary>
        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
            if (!started)
            {
                started = true;
                Time.starting.Add(this);
            }
        }

        internal void Call(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void Invoke(string methodName, float time)
        {
            Time.Schedule(time, () => { if (this) Call(methodName); });
        }

        /// <summary>
        /// Runs the whole routine at once and ignores what it yields; Unity resumes a coroutine
        /// over later frames and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = eulerAngles };
            set => eulerAngles = value.eulerAngles;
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

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    /// <summary>A rotation, kept as the Euler angles it stands for.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// NextDouble never reaches 1, so the maximum is never returned, though Unity's float Range
        /// can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        internal static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static readonly List<(float at, Action action)> due = new List<(float, Action)>();

        public static float time { get; private set; }

        internal static void Schedule(float delay, Action action)
        {
            due.Add((time + delay, action));
        }

        /// <summary>
        /// Stand-in only: plays one frame. Pending Starts of active objects run, the clock moves on
        /// by seconds, then the Invoke calls and delayed Destroys that fall due run in time order.
        /// </summary>
        public static void Advance(float seconds)
        {
            foreach (var behaviour in starting.ToArray())
            {
                if (behaviour && !behaviour.gameObject.activeSelf) continue;
                starting.Remove(behaviour);
                if (behaviour) behaviour.Call("Start");
            }
            time += seconds;
            var ready = due.FindAll(d => d.at <= time);
            due.RemoveAll(d => d.at <= time);
            ready.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (var d in ready) d.action();
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this process's memory, unlike Unity, which writes them to disk.
        /// </summary>
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) =>
            saved.TryGetValue(key, out var value) && value is int number ? number : defaultValue;

        public static void SetInt(string key, int value) => saved[key] = value;

        public static string GetString(string key, string defaultValue = "") =>
            saved.TryGetValue(key, out var value) && value is string text ? text : defaultValue;

        public static void SetString(string key, string value) => saved[key] = value;

        public static void DeleteAll() => saved.Clear();
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises the event; Unity also closes the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public class Collider : Component { }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;

        public Color GetColor(string name) => colors.TryGetValue(name, out var value) ? value : default;
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color black => new Color { a = 1 };

        public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
    }

    public class Sprite : Object { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Makes sceneName the active scene; the objects of the scene before it are destroyed.</summary>
        public static void LoadSceneAsync(string sceneName)
        {
            // Loads at once and returns nothing, whereas Unity's LoadSceneAsync returns an
            // AsyncOperation and completes over later frames.
            foreach (var obj in GameObject.all.ToArray()) Object.Destroy(obj);
            active = new Scene { name = sceneName };
        }
    }
}
