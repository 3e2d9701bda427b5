// Stand-in for the Unity engine's player loop: messages, frames, Invoke, coroutines, Instantiate, Destroy and scene loads, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public long seq;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Task> requests = new List<Task>();
        internal static long seq;
        internal static bool buildingAssets;
        internal static int deferDepth;
        internal static bool deferring { get { return deferDepth > 0; } }
        internal static string activeScene = string.Empty;
        internal static string guiPress;
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static List<Action> posted = new List<Action>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;

        /// <summary>Where Debug output and scene-load lines go.</summary>
        public static TextWriter output = Console.Out;
        /// <summary>Labels of the GUI buttons and labels drawn in the last GUI pass.</summary>
        public static List<string> guiButtons = new List<string>();
        public static List<string> guiLabels = new List<string>();

        /// <summary>Raised once a frame after the Update calls.</summary>
        public static event Action onFrame;

        /// <summary>Every live GameObject, in creation order.</summary>
        public static IList<GameObject> liveObjects { get { return objects.ToList(); } }

        /// <summary>Registers what the editor's scene file would hold: build creates its objects.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Builds a prefab asset (never alive itself) and makes Resources.Load find it under path.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            buildingAssets = true;
            try
            {
                var go = build();
                if (path != null) prefabs[path] = go;
                return go;
            }
            finally { buildingAssets = false; }
        }

        public static void PressGui(string label) { guiPress = label; }

        /// <summary>Runs the action at the start of the next frame.</summary>
        public static void Post(Action action) { posted.Add(action); }

        static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

        /// <summary>
        /// Like a domain reload: every static field of the assembly goes back to the value it had
        /// at the first call (collections come back empty).
        /// </summary>
        public static void ResetStatics(Assembly assembly)
        {
            bool first = initial.Count == 0;
            foreach (var type in assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                if (first) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsInitOnly) continue;
                    if (first) initial[f] = f.GetValue(null);
                    var value = initial[f];
                    f.SetValue(null, (value is IList && !(value is Array)) || value is IDictionary ? Activator.CreateInstance(value.GetType()) : value);
                }
            }
        }

        internal static void Write(string line) { output.WriteLine(line); }

        internal static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogErrorFormat("Scene '{0}' couldn't be loaded because it has not been added to the build settings", name);
                return;
            }
            pendingScene = name;
        }

        /// <summary>One frame of the player loop, dt seconds long.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            requests.RemoveAll(t => t.IsCompleted);
            if (requests.Count > 0) Task.WaitAny(requests.ToArray(), TimeSpan.FromSeconds(dt));

            var now = posted;
            posted = new List<Action>();
            foreach (var action in now) Try(action);

            var behaviours = Behaviours();
            foreach (var b in behaviours)
                if (b.awoken && !b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (var b in behaviours)
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, "Update");

            var due = invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ThenBy(i => i.seq).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var i in due)
                if (i.target != null) Call(i.target, i.method);

            foreach (var co in coroutines.ToArray())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
                else if (co.frame != Time.frameCount && co.Ready()) Step(co);
            }

            onFrame?.Invoke();

            guiButtons.Clear();
            guiLabels.Clear();
            // OnGUI runs once a frame here; Unity calls it several times a frame, once for each
            // GUI event such as layout and repaint.
            foreach (var b in Behaviours())
                if (b.awoken && b.isActiveAndEnabled) Send(b, "OnGUI");
            guiPress = null;

            var dying = destroys.Where(d => d.Value <= Time.time).ToList();
            destroys.RemoveAll(dying.Contains);
            foreach (var d in dying) DestroyNow(d.Key);

            LoadPendingScene();
        }

        /// <summary>Loads the requested scene now; a load asked for while the new scene wakes is done too.</summary>
        public static void LoadPendingScene()
        {
            while (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (var go in objects.ToArray())
                    if (go.transform.parent == null && !go.keep) DestroyNow(go);
                activeScene = name;
                Write("== " + name);
                int first = objects.Count;
                deferDepth++;
                try { scenes[name](); }
                finally { deferDepth--; }
                foreach (var go in objects.Skip(first).ToArray())
                    if (go.transform.parent == null) Activate(go);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void Try(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[key] = found;
            return found;
        }

        /// <summary>Sends a message as Unity does: found by name on the type or its bases, private ones too.</summary>
        internal static void Send(Component c, string message)
        {
            var m = FindMethod(c.GetType(), message);
            if (m == null) return;
            // A message method that returns IEnumerator, such as a coroutine Start, is only
            // invoked here, so its body never runs; Unity starts such a method as a coroutine.
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Call(MonoBehaviour target, string method)
        {
            if (FindMethod(target.GetType(), method) == null)
                Debug.LogErrorFormat("Trying to Invoke method: {0}.{1} couldn't be called.", target.GetType().Name, method);
            else Send(target, method);
        }

        internal static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || c.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (c is MonoBehaviour) Send(c, "Awake");
            }
            if (b.enabled && !b.onEnabled && c.gameObject.activeInHierarchy)
            {
                b.onEnabled = true;
                if (c is MonoBehaviour) Send(c, "OnEnable");
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var c in go.components.ToArray())
                if (c is AudioSource a && a.playOnAwake && a.enabled && !a.isPlaying) a.Play();
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour b && b.onEnabled) SetEnabled(b, false);
            foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
            coroutines.RemoveAll(co => co.owner.gameObject == go);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (value) Wake(b);
            else if (b.onEnabled)
            {
                b.onEnabled = false;
                if (b is MonoBehaviour) Send(b, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float due)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, due));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                objects.Remove(go);
                if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.onEnabled) SetEnabled(b, false);
                    if (b.awoken && b is MonoBehaviour) Send(b, "OnDestroy");
                }
                c.destroyed = true;
                invokes.RemoveAll(i => i.target == (object)c);
                coroutines.RemoveAll(co => co.owner == (object)c);
            }
            else obj.destroyed = true;
        }

        internal static void Step(Coroutine co)
        {
            co.frame = Time.frameCount;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.stack.Clear();
                    break;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = top.Current;
                if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        /// <summary>Instantiate: clones the whole tree; fields that point inside the tree point at the clones.</summary>
        internal static Object Clone(Object original)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            deferDepth++;
            try
            {
                copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            }
            finally { deferDepth--; }
            if (!deferring && copy.activeInHierarchy) Activate(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            map[source] = go;
            map[source.transform] = go.transform;
            // Only local position and scale carry over to the clone's Transform here; Unity's
            // Instantiate copies the whole Transform, rotation included.
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                go.transform._parent = parent;
                parent.children.Add(go.transform);
            }
            go.SetActive(source.activeSelf);
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields, and the engine components' own state.</summary>
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || (typeof(Delegate).IsAssignableFrom(f.FieldType) && !engine)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is UnityEventBase ev) return ev.CloneWith(map);
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            // Lists and plain class values end up shared between the original and the clone here;
            // Unity's Instantiate serializes them, so each clone gets its own copy.
            return value;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;

        internal bool Ready()
        {
            if (wait is WaitForSeconds) return Time.time >= resumeAt;
            if (wait is CustomYieldInstruction custom) return !custom.keepWaiting;
            if (wait is Coroutine other) return other.done;
            // Any other yielded value resumes at the next frame here; Unity also waits on things
            // such as an AsyncOperation until it is done.
            return true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// There is no time scale here: time and deltaTime advance by exactly the dt given to Frame,
    /// whereas Unity scales them by Time.timeScale and caps deltaTime at Time.maximumDeltaTime.
    /// </summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
