// Stand-in for the Unity engine: not Unity, only the part of UnityEngine (with its UI, Events,
// EventSystems and SceneManagement namespaces) that this project's scripts call, and a frame loop
// that a host drives through Engine as the Unity player would. Nothing is rendered or played: IMGUI
// calls are recorded in Engine.drawn, and what the OS, browser or speaker is asked to do is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the player: the scene's objects, the frame loop and its input.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>What the last frame's OnGUI drew: "button", "label", "box" or "texture", with its text.</summary>
        public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();
        /// <summary>A mouse click for the next frame, in screen pixels.</summary>
        public static Vector2? click;
        /// <summary>The scene a script asked for (a name or an index), for the host to load after the frame.</summary>
        public static object sceneAsked;
        public static bool quit;
        internal static bool clicking;
        internal static readonly List<Object> destroyed = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator body, float until, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly List<(GameObject target, string message, Collider other)> contacts = new List<(GameObject, string, Collider)>();
        static bool loading;

        /// <summary>A new player: empty scene and PlayerPrefs, time at 0.</summary>
        public static void Reset()
        {
            objects.Clear(); drawn.Clear(); destroyed.Clear(); routines.Clear(); contacts.Clear(); PlayerPrefs.ints.Clear();
            click = null; sceneAsked = null; quit = false;
            Time.timeScale = 1; Time.time = 0; Time.frameCount = 0;
        }

        /// <summary>Drops the scene, builds the next one, then wakes it, as a scene load does.</summary>
        public static void Load(Action build)
        {
            foreach (var o in objects.ToArray()) Remove(o);
            routines.Clear(); contacts.Clear();
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (var o in objects.ToArray()) Wake(o);
        }

        /// <summary>Has the next physics step send message (OnTriggerEnter, OnTriggerStay) to target about other.</summary>
        public static void Touch(GameObject target, string message, Collider other) => contacts.Add((target, message, other));

        public static void Frame()
        {
            Time.frameCount++;
            // Time advances a fixed 1/60 s per frame, scaled by timeScale, where Unity uses the
            // real frame duration.
            Time.time += Time.timeScale / 60f;
            if (Time.timeScale > 0)
                foreach (var (target, message, other) in contacts.Where(c => c.target.activeInHierarchy)) target.SendMessage(message, other);
            contacts.Clear();
            foreach (var b in Live()) if (!b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in Live()) b.Call("Update");
            var waiting = routines.ToArray();
            routines.Clear();
            foreach (var r in waiting.Where(r => r.owner.gameObject.activeInHierarchy))
                if (r.frame < Time.frameCount && Time.time >= r.until) Step(r.owner, r.body);
                else routines.Add(r);
            drawn.Clear();
            if (click != null) { clicking = true; foreach (var b in Live()) b.Call("OnGUI"); clicking = false; }
            foreach (var b in Live()) b.Call("OnGUI");
            click = null;
            foreach (var o in destroyed.ToArray()) Remove(o);
            destroyed.Clear();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).Where(b => b.awoken && b.gameObject.activeInHierarchy);

        internal static void Step(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext()) routines.Add((owner, body, Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0), Time.frameCount));
        }

        internal static void Draw(string kind, Rect rect, string text)
        {
            if (!clicking) drawn.Add((kind, rect, text));
        }

        /// <summary>Awake for each behaviour under g that has come active and not woken yet.</summary>
        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (var child in g.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Remove(Object obj)
        {
            if (obj is Component c) { c.gameObject.components.Remove(c); return; }
            var g = (GameObject)obj;
            g.destroyed = true;
            foreach (var child in g.transform.children.ToArray()) Remove(child.gameObject);
            g.transform.parent = null;
            objects.Remove(g);
        }
    }

    public class Object
    {
        public virtual string name { get; set; }
        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
        public static void DestroyImmediate(Object obj) => Engine.Remove(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            // UI graphics lay out in a RectTransform, which takes the place of the plain Transform.
            if (typeof(UI.Graphic).IsAssignableFrom(componentType) && !(transform is RectTransform))
            {
                var old = transform;
                components.Remove(old);
                transform = (Transform)Attach(new RectTransform { localPosition = old.localPosition, localScale = old.localScale, forward = old.forward });
                transform.parent = old.parent;
                foreach (var child in old.children.ToArray()) child.parent = transform;
                old.parent = null;
            }
            var component = Attach((Component)Activator.CreateInstance(componentType));
            Engine.Wake(this);
            return component;
        }

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// An undefined tag just gives an empty array here; Unity throws for a tag that is not
        /// defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        /// <summary>Calls the method of that name, with value if it takes one, on each behaviour here.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method name that no behaviour has is skipped silently here; Unity's SendMessage,
            // requiring a receiver by default, logs an error.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 forward = new Vector3(0, 0, 1);

        public Vector3 position
        {
            // Parent rotation and scale are ignored: world position is the parent's position plus
            // localPosition, unlike Unity, which applies the parent's full transform.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = value - (parentTransform?.position ?? Vector3.zero);
        }

        /// <summary>Reparents, keeping the world position, as Unity does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                Engine.Wake(gameObject);
            }
        }

        /// <summary>The descendant at a path of child names such as "a/b", active or not; null if none.</summary>
        public Transform Find(string n)
        {
            var found = this;
            foreach (var part in n.Split('/')) found = found?.children.FirstOrDefault(c => c.name == part);
            return found;
        }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public Vector2 anchorMin, anchorMax, anchoredPosition, sizeDelta;

        /// <summary>Anchors to one edge of the parent, inset from it, with that size along the edge's axis.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            float anchor = edge == Edge.Right || edge == Edge.Top ? 1 : 0;
            float offset = anchor == 0 ? inset + size / 2 : -inset - size / 2;
            if (edge == Edge.Left || edge == Edge.Right) { anchorMin.x = anchorMax.x = anchor; anchoredPosition.x = offset; sizeDelta.x = size; }
            else { anchorMin.y = anchorMax.y = anchor; anchoredPosition.y = offset; sizeDelta.y = size; }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield now, then on from each frame its wait is over, on game time.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        internal void Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    /// <summary>A sphere round its object's position, for Physics.Raycast.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider along the ray within maxDistance, leaving out one the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var dir = direction.normalized;
            foreach (var c in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()))
            {
                var to = c.transform.position - origin;
                float along = Vector3.Dot(to, dir), r2 = c.radius * c.radius, off2 = Vector3.Dot(to, to) - along * along;
                if (Vector3.Dot(to, to) <= r2 || along < 0 || off2 > r2) continue;
                float distance = along - (float)Math.Sqrt(r2 - off2);
                if (distance <= maxDistance) { maxDistance = distance; hitInfo.transform = c.transform; }
            }
            return hitInfo.transform != null;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        /// <summary>
        /// A zero vector gives NaN components here; Unity's normalized returns the zero vector when
        /// the length is tiny.
        /// </summary>
        public Vector3 normalized { get { float m = (float)Math.Sqrt(Dot(this, this)); return new Vector3(x / m, y / m, z / m); } }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 center => new Vector2(x + width / 2, y + height / 2);
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0, 1);
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public readonly int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class AudioClip : Object { }
    public class GUIStyle { }
    public class HideInInspector : Attribute { }
    /// <summary>
    /// Only these two key codes exist here; Unity's KeyCode covers the whole keyboard, mouse and
    /// joysticks.
    /// </summary>
    public enum KeyCode { Tab = 9, Escape = 27 }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1, time;
        public static int frameCount;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>IMGUI: a button is true in the pass that handles a click inside its rect.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            Engine.Draw("button", position, text);
            return Engine.clicking && position.Contains(Engine.click.Value);
        }
        public static void Label(Rect position, string text, GUIStyle style = null) => Engine.Draw("label", position, text);
        public static void Box(Rect position, string text, GUIStyle style = null) => Engine.Draw("box", position, text);
        public static void DrawTexture(Rect position, Texture image) => Engine.Draw("texture", position, image?.name);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Only ints, kept in memory and cleared by Engine.Reset; Unity keeps PlayerPrefs across
        /// runs.
        /// </summary>
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static bool HasKey(string key) => ints.ContainsKey(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() { Console.WriteLine("OS: quit"); Engine.quit = true; }
        public static void OpenURL(string url) => Console.WriteLine("browser: open " + url);
        public static void ExternalEval(string script) => Console.WriteLine("browser: run " + script);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine($"speaker: play {clip?.name} at {position}");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Any name or index is accepted and merely recorded for the host; Unity refuses a scene
        /// that is not in the build settings.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.sceneAsked = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneAsked = sceneBuildIndex;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
