// Stand-in for the Unity engine: the engine's internal state (objects, messages, coroutines, cloning, destroying, levels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Component> deferred = new List<Component>();
        internal static int building;
        static long steps;

        // Messages: private or public, looked up through the base classes.
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            var m = Method(type, name, 1);
            if (m != null && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) return m;
            return Method(type, name, 0) ?? m;
        }

        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        internal static void LogException(Exception e) => Console.Error.WriteLine(e);

        internal static object Send(MonoBehaviour b, string msg, params object[] args)
        {
            var m = Method(b.GetType(), msg, args.Length);
            return m == null ? null : Invoke(b, m, args);
        }

        internal static void Walk(GameObject go, Action<GameObject> f)
        {
            f(go);
            foreach (var t in go.transform.children.ToArray()) Walk(t.gameObject, f);
        }

        // Awake / OnEnable / OnDisable as the component's state demands; deferred while a level builds.
        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (building > 0) { if (!deferred.Contains(c)) deferred.Add(c); return; }
            bool live = !b.destroyed && b.go.activeInHierarchy;
            if (live && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                live = !b.destroyed && b.go.activeInHierarchy;
            }
            if (!live) StopCoroutines(x => x.owner == (object)b);
            bool en = live && b.enabled;
            if (en != b.onEnabled)
            {
                b.onEnabled = en;
                Send(b, en ? "OnEnable" : "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject root) => Walk(root, go => { foreach (var c in go.components.ToArray()) Refresh(c); });

        internal static void EndBuild()
        {
            if (--building > 0) return;
            while (deferred.Count > 0)
            {
                var c = deferred[0];
                deferred.RemoveAt(0);
                Refresh(c);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray());

        internal static void StartPhase()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var b in Behaviours())
                {
                    if (b.started || !b.onEnabled || b.destroyed) continue;
                    b.started = any = true;
                    if (Send(b, "Start") is IEnumerator r) StartCoroutine(b, r, null);
                }
            }
        }

        internal static void Call(string msg)
        {
            foreach (var b in Behaviours())
                if (b.started && b.onEnabled && !b.destroyed) Send(b, msg);
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, owner = owner, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                coroutines.Remove(c);
                if (c.waiter != null && !c.waiter.done) Step(c.waiter);
                return;
            }
            object y = c.routine.Current;
            c.wait = y; c.frame = Time.frameCount; c.stamp = ++steps;
            if (y is WaitForSeconds w) c.until = Time.timeD + w.seconds;
            if (y is Coroutine child && !child.done) child.waiter = c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToArray()) { c.done = true; coroutines.Remove(c); }
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            long phase = steps;
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.stamp > phase) continue;
                object y = c.wait;
                bool ready = endOfFrame ? y is WaitForEndOfFrame
                    : !(y is WaitForEndOfFrame) && c.frame < Time.frameCount && (y switch
                    {
                        WaitForSeconds _ => Time.timeD >= c.until - 1e-9,
                        Coroutine child => child.done,
                        AsyncOperation op => op.isDone,
                        WWW www => www.isDone,
                        _ => true
                    });
                if (ready) Step(c);
            }
        }

        // Destroying
        internal static void DestroyPending()
        {
            foreach (var e in destroyQueue.ToArray())
                if (e.at <= Time.timeD + 1e-9) { destroyQueue.Remove(e); DestroyNow(e.obj); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Walk(go, all.Add);
                foreach (var g in all) foreach (var c in g.components.ToArray()) Kill(c);
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in all) { g.destroyed = true; objects.Remove(g); }
            }
            else if (obj is Component c && !(c is Transform))
            {
                Kill(c);
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour b)
            {
                StopCoroutines(x => x.owner == (object)b);
                if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        // Instantiate: clone the hierarchy, point references inside it at the clone's parts.
        internal static Object Clone(Object original, Vector3? pos, Quaternion rot)
        {
            var srcRoot = original is Component oc ? oc.gameObject : original as GameObject;
            if (srcRoot == null) throw new ArgumentException("Instantiate supports GameObjects and Components");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component src, Component dst)>();
            building++;
            try
            {
                GameObject CloneGo(GameObject src, Transform parent)
                {
                    var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
                    map[src] = dst;
                    if (parent != null) dst.transform.SetParent(parent, false);
                    if (!src.activeSelf) dst.SetActive(false);
                    foreach (var c in src.components.ToArray())
                    {
                        if (c.destroyed) continue;
                        var d = c is Transform ? dst.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                        if (!(c is Transform)) { d.go = dst; dst.components.Add(d); }
                        map[c] = d;
                        pairs.Add((c, d));
                    }
                    foreach (var t in src.transform.children.ToArray()) CloneGo(t.gameObject, dst.transform);
                    return dst;
                }
                var root = CloneGo(srcRoot, null);
                root.name = srcRoot.name + "(Clone)";
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
                root.transform.position = pos ?? srcRoot.transform.position;
                root.transform.rotation = pos.HasValue ? rot : srcRoot.transform.rotation;
                foreach (var (_, dst) in pairs) Refresh(dst);
            }
            finally { EndBuild(); }
            return map[original];
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            return v;
        }

        // Levels
        internal static readonly List<(string name, Action build)> levels = new List<(string, Action)>();
        internal static int pendingLevel = -1;
        internal static AsyncOperation pendingAsync;
        internal static readonly List<AsyncOperation> unloads = new List<AsyncOperation>();
        internal static int loadedLevel = -1;

        internal static int LevelIndex(string name)
        {
            int i = levels.FindIndex(l => l.name == name);
            if (i < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return i;
        }

        internal static void LevelPhase()
        {
            foreach (var op in unloads) { op.done = true; op.prog = 1; }
            unloads.Clear();
            if (pendingAsync != null)
            {
                var op = pendingAsync;
                op.prog = 0.9f;
                if (op.allowSceneActivation)
                {
                    pendingAsync = null;
                    pendingLevel = op.level;
                    LoadNow(op.additive);
                    op.prog = 1; op.done = true;
                }
            }
            LoadNow();
        }

        // An additive load keeps what the current level holds.
        static void LoadNow(bool additive = false)
        {
            if (pendingLevel < 0) return;
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (var go in objects.ToArray())
                if (!additive && !go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            var survivors = Behaviours().ToArray();
            loadedLevel = index;
            Time.levelStart = Time.timeD;
            building++;
            try { levels[index].build(); }
            catch (Exception e) { LogException(e); }
            finally { EndBuild(); }
            foreach (var b in survivors)
                if (!b.destroyed && b.go.activeInHierarchy) Send(b, "OnLevelWasLoaded", index);
        }

        internal static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); deferred.Clear(); levels.Clear(); unloads.Clear();
            building = 0; pendingLevel = -1; pendingAsync = null; loadedLevel = -1;
            AudioSource.playing.Clear();
        }
    }
}
