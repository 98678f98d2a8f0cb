// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only the members the
// game's scripts call, plus the host's part in Host: scenes built in code and loaded by name, a
// player loop stepped in real time, and a text "screen" of the active hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Unity's null: a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Destroying a component here only marks it destroyed and leaves it in its GameObject's
        /// list, so GetComponent can still return it; Unity removes the component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Host.pending.Add((obj, Time.time + t));

        public static T FindObjectOfType<T>() where T : Object => Host.All<T>().FirstOrDefault();

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            // The clone keeps the source's name here; Unity's Instantiate appends "(Clone)" to it.
            GameObject copy = Host.Clone(original as GameObject ?? (original as Component).gameObject, map, pairs);
            foreach (var (from, to) in pairs) {
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(to, Host.Remap(f.GetValue(from), map));
                    }
                }
            }
            copy.transform.SetParent(parent, worldPositionStays);
            Host.Wake(copy);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name) {
            this.name = name;
            // Every object gets a RectTransform here; Unity's new GameObject gets a plain
            // Transform.
            Attach(new RectTransform());
            Host.roots.Add(this);
        }

        internal Component Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active = value;
            if (value) Host.Wake(this); else Host.Disable(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component {
            var c = (T)Attach(Activator.CreateInstance<T>());
            Host.Wake(this);
            return c;
        }

        /// <summary>
        /// The path here must start at a root object; Unity's GameObject.Find with a bare name also
        /// searches below the roots.
        /// </summary>
        public static GameObject Find(string path) => Host.Find(path, true);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual string Describe() => "";
    }

    public class Behaviour : Component {
        /// <summary>
        /// A plain field here: setting it calls neither OnEnable nor OnDisable, while Unity's
        /// enabled property calls them.
        /// </summary>
        public bool enabled = true;
        internal override string Describe() => enabled || this is MonoBehaviour ? "" : " (" + GetType().Name + " off)";
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, on, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) {
            var c = new Coroutine();
            if (!gameObject.activeInHierarchy) return c;
            c.stack.Push(routine);
            routines.Add(c);
            if (!c.Step()) routines.Remove(c);
            return c;
        }

        public void StopCoroutine(Coroutine c) {
            c.stack.Clear();
            routines.Remove(c);
        }

        public void StopAllCoroutines() {
            routines.ForEach(c => c.stack.Clear());
            routines.Clear();
        }

        // Unity calls its messages by name, private ones and those of base classes too.
        internal object Call(string message) {
            for (Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (m != null) return m.Invoke(this, null);
            }
            return null;
        }
    }

    public class Coroutine {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float wakeAt;

        // Runs the routine up to its next yield; false once it has ended.
        internal bool Step() {
            if (Time.time < wakeAt) return true;
            while (stack.Count > 0) {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) {
                    stack.TryPop(out _);
                    continue;
                }
                if (top.Current is WaitForSeconds w) {
                    wakeAt = Time.time + w.seconds;
                    return true;
                }
                if (top.Current is IEnumerator inner) {
                    stack.Push(inner);
                    continue;
                }
                // Any other yielded value, a Coroutine too, waits one frame here; Unity waits for
                // a yielded Coroutine to finish.
                return true;
            }
            return false;
        }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Kept as set, so angles may be negative or beyond 360; Unity reads localEulerAngles back
        /// in 0 to 360.
        /// </summary>
        public Vector3 localEulerAngles;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public Quaternion localRotation => Quaternion.Euler(localEulerAngles);
        public void Rotate(Vector3 eulers) => localEulerAngles += eulers;

        /// <summary>
        /// worldPositionStays is ignored, as there are no world positions here; Unity changes the
        /// local values to keep the world pose when it is true.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true) {
            if (parentTransform != null) parentTransform.children.Remove(this); else Host.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this); else Host.roots.Add(gameObject);
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => default;
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        /// <summary>
        /// Exact comparison here; Unity's Vector3 == also counts nearly equal vectors as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    // Only rotations about Z, the one axis the game's 2D objects turn on.
    public struct Quaternion {
        public float x, y, z, w;
        public static Quaternion Euler(Vector3 e) => new Quaternion { z = (float)Math.Sin(e.z * Math.PI / 360), w = (float)Math.Cos(e.z * Math.PI / 360) };
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
    }

    public static class Time {
        public static float deltaTime, time;
    }

    public static class Mathf {
        public static float Round(float f) => (float)Math.Round(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// Settable fields with fixed values here; in Unity these are read-only properties set by the
    /// device and app.
    /// </summary>
    public static class Application {
        public static string identifier = "com.example.game";
        public static string installerName = "com.android.vending";
        public static string persistentDataPath = ".";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class JsonUtility {
        /// <summary>
        /// System.Text.Json here: private [SerializeField] fields are left out, while public
        /// properties and dictionaries are read and written; Unity's JsonUtility does the opposite
        /// on all three.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class TextAsset : Object {
        public string text;
    }

    public static class Resources {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        // Host: keeps a built object out of the scene as a prefab under its name.
        public static void Add(GameObject prefab) {
            Host.roots.Remove(prefab);
            prefabs[prefab.name] = prefab;
        }

        // Text assets are the files in Resources/ beside the program.
        public static T Load<T>(string path) where T : Object {
            // A missing file throws here; Unity's Resources.Load gives null for a path it can't
            // find.
            if (typeof(T) == typeof(TextAsset)) return new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")) } as T;
            return prefabs.TryGetValue(path, out Object o) ? (T)o : null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    // The pointer, driven by the host: a press and a release are each seen for one frame.
    public static class Input {
        public static Vector3 mousePosition;
        static bool down, up;

        /// <summary>
        /// The button argument is ignored, so any button counts; Unity tells buttons 0, 1 and 2
        /// apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;

        public static void Press(Vector3 at, bool release) {
            mousePosition = at;
            if (release) up = true; else down = true;
        }

        internal static void EndFrame() => down = up = false;
    }

    public class Animator : Behaviour { }

    public class CanvasGroup : Component {
        public float alpha = 1;
    }

    // The host's part: what the Unity player does around the game's scripts.
    public static class Host {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> pending = new List<(Object, float)>();
        static bool loading = true;
        static DateTime lastFrame = DateTime.Now;

        // Builds the scene named by SceneManager.LoadScene.
        public static Action Build;

        internal static void Load() {
            foreach (GameObject go in roots.ToList()) Kill(go);
            pending.Clear();
            DG.Tweening.DOTween.KillAll();
            loading = true;
            Build?.Invoke();
            loading = false;
            roots.ToList().ForEach(Wake);
            lastFrame = DateTime.Now;
            Wait(0.03f);
        }

        // Frames in real time until the seconds have passed, at least one.
        public static void Wait(float seconds) {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            do {
                Thread.Sleep(10);
                DateTime now = DateTime.Now;
                Step((float)(now - lastFrame).TotalSeconds);
                lastFrame = now;
            } while (DateTime.Now < end);
        }

        static void Step(float dt) {
            Time.deltaTime = dt;
            Time.time += dt;
            List<MonoBehaviour> all = All<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in all.Where(b => b.on && b.enabled && !b.started)) {
                b.started = true;
                if (b.Call("Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in all.Where(b => b.on && b.enabled)) b.Call("Update");
            foreach (MonoBehaviour b in all) {
                foreach (Coroutine c in b.routines.ToList()) {
                    if (b.routines.Contains(c) && !c.Step()) b.routines.Remove(c);
                }
            }
            DG.Tweening.DOTween.Update(dt);
            Input.EndFrame();
            foreach (var p in pending.ToList().Where(p => p.at <= Time.time)) {
                pending.Remove(p);
                if (p.obj is GameObject go) Kill(go); else p.obj.destroyed = true;
            }
        }

        internal static IEnumerable<T> All<T>() => roots.ToList().SelectMany(Active).SelectMany(g => g.components.OfType<T>());

        static IEnumerable<GameObject> Active(GameObject go) =>
            go.active ? go.transform.children.ToList().SelectMany(c => Active(c.gameObject)).Prepend(go) : Enumerable.Empty<GameObject>();

        static IEnumerable<MonoBehaviour> Behaviours(GameObject go) =>
            go.components.OfType<MonoBehaviour>().Concat(go.transform.children.ToList().SelectMany(c => Behaviours(c.gameObject))).ToList();

        // Awake and OnEnable as Unity calls them when an object becomes active.
        internal static void Wake(GameObject go) {
            if (loading || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) {
                if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
                if (b.enabled && !b.on && go.activeInHierarchy) { b.on = true; b.Call("OnEnable"); }
            }
            go.transform.children.ToList().ForEach(c => Wake(c.gameObject));
        }

        internal static void Disable(GameObject go) {
            foreach (MonoBehaviour b in Behaviours(go).Where(b => b.on)) {
                b.on = false;
                b.StopAllCoroutines();
                b.Call("OnDisable");
            }
        }

        static void Kill(GameObject go) {
            if (go.destroyed) return;
            Disable(go);
            foreach (MonoBehaviour b in Behaviours(go).Where(b => b.awoken)) b.Call("OnDestroy");
            go.transform.SetParent(null);
            roots.Remove(go);
            Mark(go);
        }

        static void Mark(GameObject go) {
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.children.ForEach(c => Mark(c.gameObject));
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            foreach (Component c in source.components) {
                Component n = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in source.transform) Clone(child.gameObject, map, pairs).transform.SetParent(copy.transform);
            return copy;
        }

        // References inside the cloned hierarchy point at the clones; lists are copied.
        internal static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            // Arrays are not generic types, so an array field ends up shared by original and
            // clone; Unity's Instantiate gives the clone its own array.
            if (!(value is IList list) || !value.GetType().IsGenericType) return value;
            var copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object e in list) copy.Add(Remap(e, map));
            return copy;
        }

        // A path from a root, as in GameObject.Find; the host may also find inactive objects.
        public static GameObject Find(string path, bool activeOnly = false) {
            string[] names = path.Trim('/').Split('/');
            foreach (GameObject root in roots.Where(r => r.name == names[0])) {
                Transform t = root.transform;
                for (int i = 1; i < names.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.name == names[i]);
                if (t != null && (!activeOnly || t.gameObject.activeInHierarchy)) return t.gameObject;
            }
            return null;
        }

        // The screen: the active hierarchy with texts, states, scales and Z angles.
        public static string Screen() {
            var sb = new StringBuilder();
            roots.ToList().ForEach(r => Print(r, 0, sb));
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb) {
            if (!go.active) return;
            Transform t = go.transform;
            sb.Append(' ', depth * 2).Append(go.name);
            go.components.ForEach(c => sb.Append(c.Describe()));
            if (t.localScale != Vector3.one) sb.Append(" scale " + t.localScale.x.ToString("0.##"));
            float z = (t.localEulerAngles.z % 360 + 540) % 360 - 180;
            if (Math.Abs(z) > 0.01) sb.Append(" z " + z.ToString("0"));
            sb.AppendLine();
            foreach (Transform child in t) Print(child.gameObject, depth + 1, sb);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        static Scene active;
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Loads at once and runs frames for 0.03 s before returning; Unity's LoadScene finishes
        /// the load in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) {
            active.name = sceneName;
            Host.Load();
        }
    }
}
