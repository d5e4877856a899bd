// Stand-in for the Unity engine's player loop: lifecycle messages (Awake, OnEnable, Start, FixedUpdate,
// Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, delayed Destroy, Instantiate's copy and
// scene loading. One frame is 0.02 s x Time.timeScale. play drives it through Step().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Play")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    /// <summary>
    /// Runs a fixed imitation of the player loop. Each Step advances Time by 0.02 s × timeScale,
    /// calls Start on new behaviours, then runs as many FixedUpdate, Physics2D and fixed-phase
    /// coroutine passes as the accumulated time allows. It then runs Update, due timers and Invoke
    /// calls, update-phase coroutines, Animator ticks and LateUpdate. At the end of the frame it
    /// drains destroyQueue and loads any pending scene. The shared lists and depth counters decide
    /// which objects are assets, which wait for the end of a Loading scope, and which wake at once.
    /// </summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<(float time, Action action)> timers = new List<(float, Action)>();
        internal static int assetDepth;
        static int loadingDepth;
        static readonly List<Component> pendingWake = new List<Component>();
        static float fixedAccumulator;

        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float time, repeat;
        }

        /// <summary>Every object of the loaded scene, parents before children.</summary>
        internal static List<GameObject> SceneObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject root in roots.ToList()) Walk(root.transform, all);
            return all;
        }
        static void Walk(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform c in t.children.ToList()) Walk(c, all);
        }

        /// <summary>Objects made inside this scope are assets (prefabs): they get no messages until copied.</summary>
        internal static IDisposable Assets() { assetDepth++; return new Scope(() => assetDepth--); }

        /// <summary>Objects made inside this scope wake (Awake, OnEnable) together when it ends, as a loaded scene does.</summary>
        internal static IDisposable Loading()
        {
            loadingDepth++;
            return new Scope(() =>
            {
                if (--loadingDepth > 0) return;
                foreach (Component c in pendingWake.ToList()) Wake(c);
                pendingWake.Clear();
            });
        }
        sealed class Scope : IDisposable
        {
            readonly Action end;
            public Scope(Action end) { this.end = end; }
            public void Dispose() => end();
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.asset || !c.gameObject.activeInHierarchy) return;
            if (loadingDepth > 0) pendingWake.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
            else if (c is Animator an && an.enabled) an.Enter();
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (go.asset) return;
            var list = new List<GameObject>();
            Walk(go.transform, list);
            foreach (GameObject g in list)
            {
                if (g != go && !g.activeSelf) continue;
                foreach (Component c in g.components.ToList())
                {
                    if (active)
                    {
                        if (loadingDepth > 0) pendingWake.Add(c);
                        else Wake(c);
                    }
                    else
                    {
                        if (c is MonoBehaviour mb)
                        {
                            if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                            foreach (Coroutine co in mb.coroutines.ToList()) co.Stop();
                        }
                        if (c is Animator an) an.ResetParameters();
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy || b.gameObject.asset) return;
            if (!mb.awoken) { Wake(mb); return; }
            Call(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyComponent(c, go.activeInHierarchy);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (active && mb.awoken && mb.enabled) Call(mb, "OnDisable");
                foreach (Coroutine co in mb.coroutines.ToList()) co.Stop();
                if (mb.awoken) Call(mb, "OnDestroy");
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        internal static void Schedule(float delay, Action action) => timers.Add((Time.time + delay, action));

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
            invokes.Add(new Invocation { owner = mb, method = method, time = Time.time + time, repeat = repeat });

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The method of that name on the most derived class that declares it, private ones too.</summary>
        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Sends a message; true when the object has such a method. An exception prints and the run goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            Run(mb, m, arg);
            return true;
        }

        static object Run(object target, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) };
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return null;
        }

        static object Convert(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            try { return System.Convert.ChangeType(arg, type); }
            catch { return type.IsValueType ? Activator.CreateInstance(type) : null; }
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- the frame ----
        static List<MonoBehaviour> Behaviours() =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.destroyed && mb.enabled && mb.started && mb.gameObject.activeInHierarchy) Call(mb, message);
        }

        internal static void Step()
        {
            Time.frameCount++;
            // Real time moves by exactly 0.02 s per step, unlike Unity, which reads the real clock
            // for realtimeSinceStartup.
            Time.realtimeSinceStartup += 0.02f;
            float dt = 0.02f * Time.timeScale;
            Time.time += dt;

            Input.BeginFrame();
            StartNew();
            fixedAccumulator += dt;
            // There is no cap on the number of fixed steps per frame, unlike Unity's
            // Time.maximumDeltaTime. A high timeScale gives many FixedUpdate passes in one Step;
            // for example, 0.02 × 5 = 0.1 s gives 5 passes at a 0.02 s fixedDeltaTime. The 1e-6
            // tolerance keeps float rounding from dropping a pass.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                foreach (Coroutine co in coroutines.ToList()) co.Tick(Coroutine.Phase.Fixed);
            }
            Time.deltaTime = dt;
            Each("Update");
            foreach (var t in timers.Where(t => t.time <= Time.time).ToList())
            {
                timers.Remove(t);
                Guard(t.action);
            }
            foreach (Invocation inv in invokes.Where(i => i.time <= Time.time).ToList())
            {
                if (inv.owner == null) { invokes.Remove(inv); continue; }
                // A repeat of zero or less makes this a one-shot call.
                if (inv.repeat > 0) inv.time += inv.repeat;
                else invokes.Remove(inv);
                if (inv.owner.gameObject.activeInHierarchy) Call(inv.owner, inv.method);
            }
            foreach (Coroutine co in coroutines.ToList()) co.Tick(Coroutine.Phase.Update);
            foreach (GameObject g in SceneObjects())
                if (g.activeInHierarchy)
                    foreach (Animator an in g.components.OfType<Animator>().ToList())
                        if (an.enabled && !an.destroyed) an.Tick(dt);
            Each("LateUpdate");
            Input.EndFrame();
            EndOfFrame();
        }

        /// <summary>Start, once, for each enabled behaviour before its first Update.</summary>
        static void StartNew()
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            coroutines.RemoveAll(c => c.done);
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>A new run: no objects, time 0, no keys held, empty PlayerPrefs.</summary>
        internal static void Reset()
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            timers.Clear();
            fixedAccumulator = 0;
            PlayerPrefs.values.Clear();
            Time.time = Time.realtimeSinceStartup = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Input.Reset();
            Application.quit = false;
        }

        /// <summary>Unloads the scene (all but DontDestroyOnLoad objects) and builds the next one.</summary>
        internal static void LoadScene(Action build)
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            timers.Clear();
            using (Loading()) build();
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            int saved = assetDepth;
            assetDepth = 0;
            GameObject copy;
            try { copy = Copy(source, map); }
            finally { assetDepth = saved; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy)
            {
                var list = new List<GameObject>();
                Walk(copy.transform, list);
                foreach (GameObject g in list)
                    if (g.activeInHierarchy)
                        foreach (Component c in g.components.ToList())
                            if (loadingDepth > 0) pendingWake.Add(c); else Wake(c);
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = source.tag;
            go.layer = source.layer;
            roots.Remove(go);
            go.SetActiveQuiet(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = go;
                go.components.Add(nc);
                map[c] = nc;
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledQuiet(b.enabled);
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = Copy(child.gameObject, map);
                roots.Remove(cc);
                cc.transform.SetParentQuiet(go.transform);
            }
            roots.Add(go);
            return go;
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Serialized(from.GetType()))
            {
                if (!Serializable(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) nl.Add(CopyValue(e, map));
                    return nl;
            }
            Type t = v.GetType();
            if (t.IsValueType) return v;
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
