// Stand-in for Unity, not Unity: the frame loop, messages, coroutines, Time, Input, scenes and the camera.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long, scaled by timeScale, unlike Unity, where deltaTime
        /// is the measured frame time; 60 frames make one second of game time.
        /// </summary>
        internal const float frameTime = 1f / 60f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        internal static int pendingScene = -1, activeScene = -1;
        internal static bool building, quit;
        internal static double fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene && !g.destroyed && g.activeInHierarchy).ToList();
        internal static List<T> Components<T>() => Live().SelectMany(g => g.components).OfType<T>().ToList();
        static List<Behaviour> Behaviours() => Components<Behaviour>();

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }

        internal static void Call(object target, MethodInfo m, params object[] args)
        {
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args.Take(m.GetParameters().Length).ToArray()); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void Send(Behaviour b, string message, params object[] args)
        {
            if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) return;
            MethodInfo m = Method(b.GetType(), message);
            if (m != null) Call(b, m, args);
        }

        internal static void SendAll(GameObject g, string message, params object[] args)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Send(b, message, args);
        }

        // As Unity deserializes: serialized lists, arrays, strings, events and [Serializable] classes are never null.
        internal static void Serialize(object o)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(o) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(o, "");
                    else if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                        && (ft.IsDefined(typeof(SerializableAttribute), false) || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(o, Activator.CreateInstance(ft));
                }
        }

        internal static void Wake(GameObject g)
        {
            if (building || !g.inScene || !g.activeInHierarchy) return;
            foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                MethodInfo m = Method(b.GetType(), "Awake");
                if (m != null) Call(b, m);
            }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Destroy(Object o)
        {
            if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                SendAll(g, "OnDestroy");
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
            coroutines.RemoveAll(r => r.owner.destroyed);
        }

        internal static GameObject Copy(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = Clone(source, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return copy;
        }

        static GameObject Clone(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // Components are copied field by field, so a list or array is shared by original
                // and clone, unlike Unity's Instantiate, which gives the copy its own serialized
                // values; only fields pointing straight at a copied object or component are
                // redirected to the copy.
                var clone = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                clone.gameObject = copy;
                if (clone is Behaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
            if (!source.activeSelf) copy.SetActive(false);
            return copy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); more = false; }
            if (!more) return;
            // Any yielded value but WaitForSeconds, whether null or a nested IEnumerator, resumes
            // one frame later, unlike Unity, which runs a nested IEnumerator to its end first.
            c.wakeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
            c.wakeFrame = Time.frameCount + 1;
            coroutines.Add(c);
        }

        internal static void Frame()
        {
            Time.frameCount++;
            Time.realtimeSinceStartupAsDouble += frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Behaviours().Where(b => !b.started && b.enabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            float dt = Time.deltaTime;
            while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (Behaviour b in Behaviours()) Send(b, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            foreach (Behaviour b in Behaviours().Where(b => b.started)) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.owner.destroyed && c.owner.gameObject.activeInHierarchy && Time.frameCount >= c.wakeFrame && Time.time >= c.wakeAt - 1e-5) Step(c);
            Camera main = Camera.main;
            // The main camera's object gets two new 1×1 textures rather than the rendered image
            // Unity would pass.
            if (main != null) SendAll(main.gameObject, "OnRenderImage", new RenderTexture(1, 1, 0), new RenderTexture(1, 1, 0));
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            if (pendingScene >= 0) Load();
        }

        internal static void Load()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList()) DestroyNow(g);
            var before = new HashSet<GameObject>(objects);
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            activeScene = index;
            foreach (GameObject g in objects.Where(g => !before.Contains(g) && g.transform.parent == null).ToList()) Wake(g);
            SceneManager.Loaded(new Scene(index));
        }

        internal static void Reset()
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            objects.Clear(); toDestroy.Clear(); coroutines.Clear(); scenes.Clear();
            pendingScene = activeScene = -1; building = quit = false; fixedTime = 0;
            Time.time = Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0; Time.realtimeSinceStartupAsDouble = 0;
            Input.held.Clear(); Input.before.Clear();
            Physics.ignored.Clear(); Physics.contacts.Clear(); Physics.triggers.Clear(); Physics.gravity = new Vector3(0, -9.81f, 0);
            SceneManager.Loaded(default, true);
            Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
            Random.InitState(0);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        static float scale = 1;
        public static float timeScale { get => scale; set { if (value >= 0 && value <= 100) scale = value; } } // out of range: kept
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static double realtimeSinceStartupAsDouble { get; internal set; }
        public static float unscaledTime => (float)realtimeSinceStartupAsDouble;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, LeftShift, RightShift, LeftControl, RightControl, LeftAlt,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Hold(IEnumerable<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        static KeyCode Code(string name) => name == " " ? KeyCode.Space : (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(Code(name));
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Code(name));
        /// <summary>
        /// Only Jump, read from Space, is known here; any other name gives false, unlike Unity,
        /// which reads buttons from the input settings and throws for an unknown one.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        /// <summary>
        /// Keys give -1, 0 or 1 at once with no smoothing, unlike Unity's ramped GetAxis; any name
        /// but Horizontal reads the vertical keys, and holding D and A together gives 0.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            float plus = GetKey(horizontal ? KeyCode.D : KeyCode.W) || GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0;
            float minus = GetKey(horizontal ? KeyCode.A : KeyCode.S) || GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0;
            return plus - minus;
        }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9f;
        public float farClipPlane = 1000;
        public static Camera main => Engine.Live().Where(g => g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = 2 * p.z * MathF.Tan(fieldOfView * MathF.PI / 360);
            return new Vector3(0.5f + p.x / (height * aspect), 0.5f + p.y / height, p.z);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; }
        public Scene(int buildIndex) { this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static void Loaded(Scene scene, bool clear = false)
        {
            if (clear) sceneLoaded = null;
            else sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);
    }
}
