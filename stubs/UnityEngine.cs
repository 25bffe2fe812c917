// Stand-in for the Unity engine (UnityEngine, its UI, Events and SceneManagement), which cannot run
// here. It renders nothing: it keeps objects, components and frames as the game's scripts rely on.
// Host, at the end, is the engine's own part that Unity has no API for: frames, keys and clicks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once, children and components first, where Unity waits until the
        /// end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
                foreach (var c in g.comps.ToList()) Destroy(c);
                g.transform.parent?.children.Remove(g.transform);
                Host.objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.gameObject.comps.Remove(c);
                if (c is MonoBehaviour m && m.awoken) m.Call("OnDestroy");
            }
            o.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original)
        {
            var copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.Wake();
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent)
        {
            var g = new GameObject(o.name) { tag = o.tag, active = o.active };
            g.transform.SetParent(parent);
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localScale = o.transform.localScale;
            g.transform.eulerAngles = o.transform.eulerAngles;
            foreach (var c in o.comps.Skip(1)) g.comps.Add(c.Clone(g));
            foreach (var child in o.transform.children) Copy(child.gameObject, g.transform);
            return g;
        }

        /// <summary>
        /// Results follow creation order; Unity promises no order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

        public static Object FindObjectOfType(Type type) =>
            FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).kept = true;
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, where Unity gives a plain Transform to
            // objects outside UI.
            transform = new RectTransform { gameObject = this };
            comps.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Wake();
        }

        internal void Wake()
        {
            if (!activeInHierarchy) return;
            foreach (var m in comps.OfType<MonoBehaviour>().ToList())
                if (!m.awoken && m) { m.awoken = true; m.Call("Awake"); }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Wake();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            comps.Add(c);
            Wake();
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        /// <summary>
        /// A message with no receiving method is silently dropped, where Unity by default logs an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var m in comps.OfType<MonoBehaviour>().ToList())
                m.GetType().GetMethod(methodName, MonoBehaviour.Any)?.Invoke(m, MonoBehaviour.Any, null, new[] { value }, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component Clone(GameObject g)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = g;
            if (c is MonoBehaviour m) m.awoken = m.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions;
        internal bool awoken, started;

        internal void Call(string method) => GetType().GetMethod(method, Any, null, Type.EmptyTypes, null)?.Invoke(this, Any, null, null, null);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.timers.Add((this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => Host.timers.RemoveAll(t => t.mono == this);
        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.mono == this && t.method == methodName);
        public bool IsInvoking(string methodName) => Host.timers.Any(t => t.mono == this && t.method == methodName);

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Host.routines.Add((this, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Position adds the parent's position only, ignoring its rotation and scale, unlike
            // Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// anchoredPosition is simply localPosition here; in Unity it depends on anchors and pivot.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a * (1 - t) + b * t;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color Lerp(Color x, Color y, float t) =>
            new Color(x.r * (1 - t) + y.r * t, x.g * (1 - t) + y.g * t, x.b * (1 - t) + y.b * t, x.a * (1 - t) + y.a * t);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Q, W, E, R }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>
        /// A set trigger stays true, whereas Unity's Animator resets it once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for this run only, where Unity keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum LogType { Log }

    public static class Application
    {
        public static event Action<string, string, LogType> logMessageReceived;
        internal static void Log(string message) => logMessageReceived?.Invoke(message, "", LogType.Log);
    }

    public static class Debug
    {
        /// <summary>
        /// The message reaches only logMessageReceived listeners, with an empty stack trace, and is
        /// not printed as Unity's console would.
        /// </summary>
        public static void Log(object message) => Application.Log(message?.ToString());
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class GUITexture : Component { }
    public class Collider2D : Component { }

    public class AudioSource : Component
    {
        // No sound device: playing logs the clip's name.
        public void PlayOneShot(AudioClip clip) => Debug.Log("Sound: " + clip.name);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic { public Sprite sprite; }
    public class Text : Graphic { public string text = ""; }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName)
        {
            // Loading is immediate: old roots are destroyed and sceneLoaded fires before LoadScene
            // returns, where Unity completes the load in the next frame.
            foreach (var g in Host.objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Object.Destroy(g);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

public static class Host
{
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<(MonoBehaviour mono, string method, float due, float rate)> timers = new();
    internal static List<(MonoBehaviour mono, IEnumerator routine, float due)> routines = new();
    internal static List<LTDescr> tweens = new List<LTDescr>();
    internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

    static bool Live(MonoBehaviour m) => m && m.gameObject.activeInHierarchy;

    // One frame: Starts, Updates, then the Invokes, coroutines and tweens that were due when it began, then OnGUI.
    public static void Frame(float deltaTime = 1f / 64)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var monos = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
        var dueTimers = timers.Where(t => t.due <= Time.time).ToList();
        var dueRoutines = routines.Where(r => r.due <= Time.time).ToList();
        var running = tweens.ToList();
        foreach (var m in monos.Where(m => !m.started && Live(m))) { m.started = true; m.Call("Start"); }
        foreach (var m in monos.Where(Live)) m.Call("Update");
        foreach (var t in dueTimers.Where(timers.Remove))
        {
            if (t.rate > 0) timers.Add((t.mono, t.method, t.due + t.rate, t.rate));
            if (Live(t.mono)) t.mono.Call(t.method);
        }
        foreach (var r in dueRoutines.Where(r => routines.Remove(r) && Live(r.mono))) r.mono.StartCoroutine(r.routine);
        foreach (var t in running) t.Step(deltaTime);
        foreach (var m in monos.Where(Live)) m.Call("OnGUI");
        keys.Clear();
    }

    public static void Run(float seconds, float deltaTime = 1f / 64)
    {
        for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
    }

    public static void Press(KeyCode key) => keys.Add(key);

    // As the event system clicks: only an interactable button on an active object.
    public static void Click(UnityEngine.UI.Button button)
    {
        if (button.interactable && button.gameObject.activeInHierarchy) button.onClick.Invoke();
    }

    // Ends the program's run: every object goes, with the pending Invokes, coroutines and tweens.
    public static void Quit()
    {
        foreach (var g in objects.ToList()) UnityEngine.Object.Destroy(g);
        timers.Clear();
        routines.Clear();
        tweens.Clear();
    }
}
