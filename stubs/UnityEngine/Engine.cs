// Stand-in for the Unity engine's player loop: object registry, lifecycle messages, frames,
// coroutines, Invoke, destruction, Instantiate and scene loading. The host (example/) registers
// the scenes, calls Frame once a frame and reads Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class PendingInvoke
        {
            public string method;
            public float at;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<string> pendingLoads = new List<string>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string building;

        /// <summary>Where the engine prints (logs, scene loads, sounds); the host may redirect it.</summary>
        public static Action<string> Output = Console.WriteLine;

        /// <summary>The build list: scene names by index.</summary>
        public static readonly List<string> BuildList = new List<string>();

        public static bool QuitRequested;

        public static string ActiveScene { get; private set; }

        /// <summary>Counts the scenes loaded (not added), so the host sees a reload of the same scene.</summary>
        public static int SceneLoads { get; private set; }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static bool HasScene(string name) { return scenes.ContainsKey(name); }

        /// <summary>Clears every object, pending load, input and time: a fresh start.</summary>
        public static void Reset()
        {
            building = null;
            foreach (var root in Roots().ToList()) DestroyNow(root);
            objects.Clear();
            kept.Clear();
            toDestroy.Clear();
            pendingLoads.Clear();
            asyncLoads.Clear();
            Physics.contacts.Clear();
            ActiveScene = null;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
        }

        internal static void Register(GameObject go)
        {
            go.sceneName = building ?? ActiveScene;
            objects.Add(go);
        }

        public static IEnumerable<GameObject> Objects() { return objects.Where(g => !g.destroyed).ToList(); }
        public static IEnumerable<GameObject> Roots() { return Objects().Where(g => g.transform.parent == null); }

        internal static IEnumerable<Component> AllComponents()
        {
            return Objects().SelectMany(g => g.components.ToList()).Where(c => c);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return AllComponents().OfType<MonoBehaviour>().ToList();
        }

        // ---- lifecycle ----

        internal static void Refresh(GameObject root)
        {
            if (building != null || root == null) return;
            var subtree = new HashSet<GameObject>(root.transform.SelfAndDescendants().Select(t => t.gameObject));
            foreach (var go in objects.Where(subtree.Contains).ToList()) RefreshObject(go);
        }

        static void RefreshObject(GameObject go)
        {
            if (go.destroyed) return;
            bool active = go.activeInHierarchy;
            if (active) go.awoken = true;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                bool live = go.activeInHierarchy && mb.enabled && mb.awoken && !mb.destroyed;
                if (live && !mb.live)
                {
                    mb.live = true;
                    Call(mb, "OnEnable");
                }
                else if (!live && mb.live)
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                    if (!go.activeInHierarchy) mb.StopAllCoroutines();
                }
            }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a method by name (private ones too, most derived first).</summary>
        internal static object Call(object target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Output(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Send(GameObject go, string method, object arg)
        {
            // An inactive object gets nothing, as in Unity, but when no component has the method
            // it is skipped silently, where Unity's SendMessage by default logs that the message
            // has no receiver.
            if (!go || !go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                if (mb && Method(mb.GetType(), method) != null) Call(mb, method, arg);
        }

        // ---- frames ----

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.Advance(dt);
            LoadPending();
            foreach (var mb in Behaviours())
            {
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, "Start");
                }
            }
            // Physics advances once a frame by the frame's delta, while Unity steps physics at its
            // own fixed interval, which can be zero or several times in one frame.
            Physics.Step(Time.deltaTime);
            foreach (var mb in Behaviours())
                if (mb && mb.live && mb.started) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (var mb in Behaviours())
                if (mb && mb.live && mb.started) Call(mb, "LateUpdate");
            RunCoroutines(true);
            EndOfFrame();
            Input.EndFrame();
        }

        static void RunInvokes()
        {
            foreach (var mb in Behaviours())
            {
                foreach (var inv in mb.invokes.ToList())
                {
                    if (!mb || !mb.invokes.Contains(inv) || inv.at > Time.time + 1e-4f) continue;
                    if (inv.repeat > 0) inv.at += inv.repeat;
                    else mb.invokes.Remove(inv);
                    if (mb.gameObject.activeInHierarchy || inv.repeat <= 0) Call(mb, inv.method);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, methodName = name };
            // The routine is started and takes its first step even when the owner's object is
            // inactive, whereas Unity refuses to start a coroutine there and logs an error.
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.waiting = null;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                co.waiting = y ?? co;
                return;
            }
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w == co) return true;
            if (w is WaitForSeconds) return Time.time + 1e-4f >= co.resumeAt;
            if (w is AsyncOperation op) return op.isDone;
            if (w is Coroutine other) return other.done;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var mb in Behaviours())
            {
                foreach (var co in mb.coroutines.ToList())
                {
                    if (co.done || !mb || !mb.gameObject.activeInHierarchy) { mb.coroutines.Remove(co); continue; }
                    if (co.waiting != null && Ready(co, endOfFrame)) Step(co);
                }
            }
        }

        // ---- destruction ----

        internal static void Destroy(Object o)
        {
            if (o && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void EndOfFrame()
        {
            var list = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var o in list) DestroyNow(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
                foreach (var g in all)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                        DestroyBehaviour(mb);
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) c.destroyed = true;
                }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) DestroyBehaviour(mb);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            if (mb.live)
            {
                mb.live = false;
                Call(mb, "OnDisable");
            }
            if (mb.awoken) Call(mb, "OnDestroy");
            mb.StopAllCoroutines();
            mb.invokes.Clear();
        }

        internal static void KeepOnLoad(Object o)
        {
            var go = o is Component c ? c.gameObject : o as GameObject;
            if (go) kept.Add(go.transform.root.gameObject);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            var srcRoot = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject CloneObject(Transform src, Transform newParent)
            {
                var copy = new GameObject(src == srcRoot.transform ? src.name + "(Clone)" : src.name);
                copy.tag = src.gameObject.tag;
                copy.layer = src.gameObject.layer;
                copy.active = src.gameObject.active;
                map[src.gameObject] = copy;
                map[src] = copy.transform;
                copy.transform.parentTransform = newParent;
                if (newParent != null) newParent.children.Add(copy.transform);
                copy.transform.localPosition = src.localPosition;
                copy.transform.localRotation = src.localRotation;
                copy.transform.localScale = src.localScale;
                foreach (var c in src.gameObject.components.Where(c => !(c is Transform)))
                {
                    var nc = (Component)Activator.CreateInstance(c.GetType());
                    copy.Attach(nc);
                    map[c] = nc;
                }
                foreach (var child in src.children) CloneObject(child, copy.transform);
                return copy;
            }
            var root = CloneObject(srcRoot.transform, null);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (parent != null) root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            Refresh(root);
            return original is Component ? map[original] : root;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Fields of UnityEngine and DG types are copied even when readonly or private, so
                // for example a clone of a playing AudioSource copies its private end time and
                // reports isPlaying, where a Unity clone starts stopped unless it plays on awake.
                bool engineType = t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace.StartsWith("DG"));
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !engineType || !Serialized(f.FieldType)) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        /// <summary>What Unity's serializer keeps: values, strings, engine objects, arrays and lists of them, [Serializable] classes.</summary>
        static bool Serialized(Type t)
        {
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
            // Any struct passes here, and arrays and lists pass at any depth of nesting, whereas
            // Unity keeps a custom struct only if it is marked [Serializable] and doesn't
            // serialize a list or array of lists or arrays.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            // An object of a [Serializable] class, whether held directly or inside a list or
            // array, is returned as the same reference, so original and clone share it, while
            // Unity's Instantiate gives the clone its own copy.
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return v;
        }

        // ---- scenes ----

        internal static void RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: the host has no such scene"); return; }
            Output("[load requested] " + name);
            pendingLoads.Add(name);
        }

        internal static string NameOf(int index)
        {
            if (index >= 0 && index < BuildList.Count) return BuildList[index];
            Debug.LogError("Scene with build index " + index + " couldn't be loaded");
            return null;
        }

        /// <summary>Loads a scene now: the start of a run, or a pending load.</summary>
        public static void Load(string name, bool additive)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: the host has no such scene");
                return;
            }
            if (!additive)
            {
                foreach (var root in Roots().Where(r => !kept.Contains(r)).ToList()) DestroyNow(root);
                ActiveScene = name;
                SceneLoads++;
            }
            Output("[scene loaded] " + name + (additive ? " (additive)" : ""));
            int first = objects.Count;
            building = name;
            try { build(); }
            finally { building = null; }
            foreach (var go in objects.Skip(first).ToList()) RefreshObject(go);
        }

        static void LoadPending()
        {
            var loads = pendingLoads.ToList();
            pendingLoads.Clear();
            foreach (var name in loads) Load(name, false);
            var op = asyncLoads.FirstOrDefault();
            if (op == null) return;
            // Progress climbs a fixed 0.3 a frame, 0 to 0.3 to 0.6 to 0.9, so the scene loads on
            // the fourth frame at the earliest if activation is allowed, whereas Unity's progress
            // follows the real loading work.
            if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
            else if (op.allowSceneActivation)
            {
                asyncLoads.Remove(op);
                if (op.sceneName != null) Load(op.sceneName, op.additive);
                op.progress = 1f;
                op.isDone = true;
            }
        }
    }
}
