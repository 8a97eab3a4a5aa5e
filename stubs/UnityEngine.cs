// Stand-in for the Unity engine: what the game's scripts call, and PlayerLoop for the host. No rendering, physics or sound.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object => PlayerLoop.Active().OfType<T>().FirstOrDefault();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Components are shallow member copies here, so a copy's references still point at the
            // original's objects, while Unity points references inside the copied hierarchy at the
            // copies.
            GameObject copy = new(original.name) { tag = original.tag };
            foreach (Component component in original.components.Skip(1))
                copy.Add((Component)component.MemberwiseClone());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Transform child in original.transform.children)
                Instantiate(child.gameObject, child.position, child.rotation).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The tag starts null and takes any string here; Unity starts at "Untagged" and throws for
        /// a tag not defined in the project.
        /// </summary>
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        /// <summary>
        /// Only this object's flag changes here, and its children stay in the scene, whereas in
        /// Unity an inactive parent makes its children inactive too and calls OnEnable or
        /// OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public void SendMessage(string methodName, object value) =>
            components.OfType<MonoBehaviour>().ToList().ForEach(script => script.Call(methodName, value));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add((this, methodName, Time.time + time, repeatRate));

        // By name, private methods too, as the engine calls them.
        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        internal List<Transform> children = new();

        /// <summary>
        /// Angles are stored as given, so -90 stays -90; Unity reads them back within 0 to 360.
        /// </summary>
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void DetachChildren() => children.ToList().ForEach(child => child.SetParent(null));

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Collider2D : Component { public bool isTrigger; }

    public class SpriteRenderer : Component { public Color color = Color.white; }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => System.Console.WriteLine("  sound: " + clip.name);
    }

    public record struct Color(float r, float g, float b)
    {
        public static Color red = new(1, 0, 0), green = new(0, 1, 0), blue = new(0, 0, 1), yellow = new(1, 1, 0),
            magenta = new(1, 0, 1), white = new(1, 1, 1);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new(new Vector3(x, y, z));
    }

    public static class Random
    {
        static System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();
        /// <summary>
        /// Values live in memory only and are lost when the process ends, whereas Unity saves them.
        /// </summary>
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Any non-zero timeScale runs full 0.02 s steps here, whereas Unity scales time by it.
        /// </summary>
        public static float time => PlayerLoop.steps * 0.02f;
    }

    // The host's player loop: fixed steps of 0.02 s.
    public static class PlayerLoop
    {
        public static List<GameObject> objects = new();
        internal static List<(MonoBehaviour script, string method, float due, float repeat)> invokes = new();
        static HashSet<MonoBehaviour> started = new();
        internal static int steps;

        internal static List<Component> Active() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList();

        public static void NewScene()
        {
            objects.Clear();
            invokes.Clear();
            started.Clear();
            steps = 0;
            Time.timeScale = 1;
        }

        public static void FixedStep()
        {
            if (Time.timeScale == 0)
                return;
            foreach (MonoBehaviour script in Active().OfType<MonoBehaviour>().Where(started.Add))
                script.Call("Start");
            foreach (MonoBehaviour script in Active().OfType<MonoBehaviour>())
                script.Call("FixedUpdate");
            steps++;
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.repeat > 0)
                    invokes.Add(invoke with { due = invoke.due + invoke.repeat });
                invoke.script.Call(invoke.method);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; public Color color; }
}
