// Stand-in for Unity's player loop: frames, life-cycle calls, coroutines, Invoke, deferred Destroy and scene loads, plus hooks for the player and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static float GameSpeed = float.TryParse(Environment.GetEnvironmentVariable("GAME_SPEED"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 1f;
        public static Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        public static Action<Scene> AfterBuild;

        internal sealed class Invocation { public MonoBehaviour b; public string name; public float at, rate; public bool dead; }
        internal sealed class TypeData { public MethodInfo awake, onEnable, start, update, lateUpdate, fixedUpdate, onDisable, onDestroy; }

        internal static List<SceneData> scenes = new List<SceneData>();
        internal static SceneData active, building, ddol = new SceneData { name = "DontDestroyOnLoad", loaded = true };
        internal static List<MonoBehaviour> deferred, behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<(Object o, float at)> doomed = new List<(Object, float)>();
        internal static List<(string name, LoadSceneMode mode)> pendingLoads = new List<(string, LoadSceneMode)>();
        internal static List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static bool inFrame;
        static float fixedAcc;
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly Dictionary<Type, TypeData> typeData = new Dictionary<Type, TypeData>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> serialFields = new Dictionary<Type, FieldInfo[]>(), cloneFields = new Dictionary<Type, FieldInfo[]>();

        public static GameObject NewPrefab(string name) => new GameObject(name, true);
        public static void PressKey(KeyCode key) => Input.pending.Add(key);

        public static IEnumerable<GameObject> AllLiveObjects()
        {
            var r = new List<GameObject>();
            void Add(Transform t) { r.Add(t.go); foreach (var c in t.children) Add(c); }
            foreach (var sd in scenes.Append(ddol)) foreach (var g in sd.roots) Add(g.tr);
            return r;
        }

        public static void Run(float gameSeconds)
        {
            float t = 0;
            do { Step(); t += Time.timeScale == 0 ? Time.unscaledDeltaTime : Time.deltaTime; } while (t < gameSeconds);
        }

        public static void Step()
        {
            long start = clock.ElapsedTicks;
            inFrame = true;
            Input.NextFrame();
            // Frame time is fixed rather than measured: 1/targetFrameRate, or 1/30 while it is
            // unset, so at 60 a frame is about 0.0167 s and at timeScale 0.5 deltaTime is about
            // 0.0083; Unity uses the real elapsed time.
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += dt;
            // realtimeSinceStartup also moves by the fixed frame time, ignoring timeScale, instead
            // of following the wall clock as in Unity.
            Time.realtimeSinceStartup += dt;
            Time.frameCount++;
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.started && b.enableCalled && !b.destroyed) { b.started = true; Msg(b, TD(b).start); }
            }
            fixedAcc += Time.deltaTime;
            // At most ten fixed steps run per frame and the rest stays in fixedAcc, where Unity
            // limits catch-up with maximumDeltaTime; with 1/30 s frames and fixedDeltaTime 0.02
            // the first frame runs one step leaving about 0.0133, the next runs two leaving about
            // 0.0067.
            for (int n = 0; fixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0 && n < 10; n++)
            {
                fixedAcc -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Phase(d => d.fixedUpdate);
                Resume(w => w is WaitForFixedUpdate);
                Time.deltaTime = dt * Time.timeScale;
            }
            Phase(d => d.update);
            Resume(w => !(w is WaitForEndOfFrame || w is WaitForFixedUpdate) && w.Ready());
            for (int i = 0, n = invokes.Count; i < n; i++)
            {
                var v = invokes[i];
                if (v.dead || v.b.destroyed) { v.dead = true; continue; }
                if (Time.time < v.at || !v.b.go.activeInHierarchy) continue;
                if (v.rate > 0) v.at += v.rate; else v.dead = true;
                var m = Method(v.b.GetType(), v.name, false);
                if (m == null) Debug.LogError("Trying to Invoke method: " + v.b.GetType().Name + "." + v.name + " couldn't be called.");
                else Call(v.b, m, null);
            }
            Phase(d => d.lateUpdate);
            Resume(w => w is WaitForEndOfFrame);
            for (int i = 0; i < asyncLoads.Count; i++)
            {
                var op = asyncLoads[i];
                // Progress goes 0.3, 0.6, 0.9 over three frames and the scene loads on the fourth;
                // while allowSceneActivation is false it holds at 0.9, as in Unity, and the load
                // waits.
                op.progress = Math.Min(0.9f, 0.3f * ++op.frames);
                if (op.frames <= 3 || !op.allowSceneActivation) continue;
                asyncLoads.RemoveAt(i--);
                SceneManager.Load(op.scene, op.mode);
                try { op.Finish(); } catch (Exception e) { Debug.LogException(e); }
            }
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var (name, mode) in loads) SceneManager.Load(name, mode);
            var keep = new List<(Object, float)>();
            for (int i = 0; i < doomed.Count; i++) if (doomed[i].at <= Time.time) DestroyNow(doomed[i].o); else keep.Add(doomed[i]);
            doomed = keep;
            behaviours.RemoveAll(b => b.destroyed);
            routines.RemoveAll(c => c.done || (c.done = c.owner.destroyed));
            invokes.RemoveAll(v => v.dead);
            inFrame = false;
            if (GameSpeed > 0 && !float.IsPositiveInfinity(GameSpeed))
            {
                // Pacing has no Unity counterpart: the frame sleeps until dt divided by GameSpeed
                // of wall time has passed, so at 1/30 s and GameSpeed 2 a frame lasts about 1/60
                // s; zero, negative or infinite speed runs unpaced.
                double left = dt / GameSpeed - (clock.ElapsedTicks - start) / (double)Stopwatch.Frequency;
                if (left > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(left));
            }
        }

        static bool Ready(this object w) => w switch
        {
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            _ => true
        };

        static void Phase(Func<TypeData, MethodInfo> pick)
        {
            for (int i = 0, n = behaviours.Count; i < n; i++)
            {
                var b = behaviours[i];
                if (b.started && b.enableCalled && !b.destroyed) Msg(b, pick(TD(b)));
            }
        }

        static void Resume(Func<object, bool> ready)
        {
            for (int i = 0, n = routines.Count; i < n; i++)
            {
                var c = routines[i];
                if (c.done || c.owner.destroyed) continue;
                // A routine is not resumed again in the frame it yielded, except one waiting for
                // end of frame; WaitForSeconds waits on the scaled Time.time, so at timeScale 0 it
                // never ends, as in Unity.
                if ((c.wait is WaitForEndOfFrame || c.frame != Time.frameCount) && (!(c.wait is WaitForSeconds) || Time.time >= c.until) && ready(c.wait)) Advance(c);
            }
        }

        public static void Reset()
        {
            foreach (var g in AllLiveObjects()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            scenes.Clear(); ddol.roots.Clear(); active = building = null; deferred = null;
            behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); pendingLoads.Clear(); asyncLoads.Clear();
            Input.pending.Clear(); Input.down.Clear();
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0; Time.frameCount = 0; fixedAcc = 0;
            Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; Application.targetFrameRate = -1;
            inFrame = false;
            PlayerPrefs.Reload();
            Random.Reseed();
        }

        // ---- objects and life cycle ----
        static SceneData Current
        {
            get
            {
                if (building != null) return building;
                if (active == null) scenes.Add(active = new SceneData { name = "Untitled", loaded = true });
                return active;
            }
        }
        internal static void AddRoot(GameObject g) { g.rootScene = Current; g.rootScene.roots.Add(g); }

        static TypeData TD(MonoBehaviour b)
        {
            var t = b.GetType();
            if (typeData.TryGetValue(t, out var d)) return d;
            MethodInfo M(string n) => Method(t, n, false, true);
            return typeData[t] = new TypeData { awake = M("Awake"), onEnable = M("OnEnable"), start = M("Start"), update = M("Update"), lateUpdate = M("LateUpdate"), fixedUpdate = M("FixedUpdate"), onDisable = M("OnDisable"), onDestroy = M("OnDestroy") };
        }

        static bool IsBase(Type t) => t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object) || t == typeof(object);

        internal static MethodInfo Method(Type type, string name, bool withArg, bool noArgsOnly = false)
        {
            var key = (type, name, noArgsOnly ? 2 : withArg ? 1 : 0);
            if (methods.TryGetValue(key, out var r)) return r;
            for (var t = type; r == null && t != null && !IsBase(t); t = t.BaseType)
            {
                var ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= (noArgsOnly ? 0 : 1)).ToList();
                r = ms.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
            }
            return methods[key] = r;
        }

        internal static object Call(object target, MethodInfo m, object arg)
        {
            try
            {
                var ps = m.GetParameters();
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }, null);
            }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        static void Msg(MonoBehaviour b, MethodInfo m)
        {
            if (m == null) return;
            try { if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator e) StartRoutine(b, e, m.Name); }
            catch (Exception e) { Debug.LogException(e); }
        }

        internal static void Queue(MonoBehaviour b)
        {
            if (deferred == null) Wake(b);
            else if (!b.queued) { b.queued = true; deferred.Add(b); }
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.queued = false;
            if (b.destroyed || !b.go.ActiveLive) return;
            if (!b.awoken) { b.awoken = true; behaviours.Add(b); Msg(b, TD(b).awake); }
            if (!b.disabled && !b.enableCalled && !b.destroyed && b.go.ActiveLive) { b.enableCalled = true; Msg(b, TD(b).onEnable); }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.awoken || b.destroyed) return;
            if (b.disabled) Disable(b);
            else if (!b.enableCalled && b.go.ActiveLive) { b.enableCalled = true; Msg(b, TD(b).onEnable); }
        }

        static void Disable(MonoBehaviour b) { if (b.enableCalled) { b.enableCalled = false; Msg(b, TD(b).onDisable); } }

        internal static void Activate(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour b) Queue(b);
            foreach (var ch in g.tr.children.ToArray()) if (!ch.go.inactive) Activate(ch.go);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c is MonoBehaviour b)
                {
                    StopRoutines(b, _ => true);
                    Disable(b);
                }
            foreach (var ch in g.tr.children.ToArray()) if (!ch.go.inactive) Deactivate(ch.go);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                Teardown(g);
                var t = g.tr;
                if (t.parent_ != null) t.parent_.children.Remove(t); else g.rootScene?.roots.Remove(g);
                g.rootScene = null;
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c) { End(c); c.go.components.Remove(c); }
            else o.destroyed = true;
        }

        static void Teardown(GameObject g)
        {
            foreach (var c in g.components.ToArray()) End(c);
            foreach (var ch in g.tr.children.ToArray()) Teardown(ch.go);
            g.destroyed = true;
        }

        static void End(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Disable(b);
                if (b.awoken) Msg(b, TD(b).onDestroy);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e, string name)
        {
            if (e == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!b.go.ActiveLive) { Debug.LogError("Coroutine couldn't be started because the game object '" + b.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = b, root = e, method = name };
            c.stack.Push(e);
            routines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour b, Predicate<Coroutine> which)
        {
            foreach (var c in routines) if (ReferenceEquals(c.owner, b) && which(c)) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            c.wait = null;
            while (!c.done)
            {
                if (c.owner.destroyed) { c.done = true; break; }
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); c.done = true; break; }
                if (c.done) break;
                if (!more) { c.stack.Pop(); c.done = c.stack.Count == 0; continue; }
                var y = e.Current;
                if (y is IEnumerator ie) { c.stack.Push(ie); continue; }
                if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
                c.wait = y;
                c.frame = Time.frameCount;
                break;
            }
        }

        // ---- serialized fields: defaults, cloning, JSON ----
        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        internal static bool IsSerialType(Type t) =>
            !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
            && !(t.Namespace ?? "").StartsWith("System") && (t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && t.Namespace == "UnityEngine");

        internal static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            var ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        static FieldInfo[] Fields(Type type, Dictionary<Type, FieldInfo[]> cache, Func<FieldInfo, bool> keep)
        {
            if (cache.TryGetValue(type, out var r)) return r;
            var levels = new List<FieldInfo[]>();
            for (var t = type; t != null && !IsBase(t) && t != typeof(Transform); t = t.BaseType)
                levels.Insert(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(keep).ToArray());
            return cache[type] = levels.SelectMany(l => l).ToArray();
        }

        internal static FieldInfo[] SerialFields(Type t) => Fields(t, serialFields, Serialized);

        internal static void Defaults(object o, Type type, int depth)
        {
            // Filling stops past depth 7, shallower than Unity's serialization depth limit of 10.
            if (depth > 7) return;
            foreach (var f in SerialFields(type))
            {
                var ft = f.FieldType;
                var v = f.GetValue(o);
                bool cls = !ft.IsValueType && IsSerialType(ft);
                if (v == null)
                {
                    if (ft == typeof(string)) v = "";
                    else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (IsList(ft)) v = Activator.CreateInstance(ft);
                    else if (cls && ft != type) v = New(ft);
                    else continue;
                    f.SetValue(o, v);
                }
                if (cls) Defaults(v, ft, depth + 1);
            }
        }

        internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (var f in CloneFields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
        }

        static FieldInfo[] CloneFields(Type t) => Fields(t, cloneFields, f => f.DeclaringType.Assembly == typeof(Object).Assembly ? !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType) : Serialized(f));

        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (depth > 10) return v;
            if (map.TryGetValue(v, out var done)) return done;
            var t = v.GetType();
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (IsList(t))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) r.Add(CloneValue(e, map, depth + 1));
                return r;
            }
            if (t.IsValueType || !IsSerialType(t)) return v;
            var c = New(t);
            map[v] = c;
            foreach (var f in CloneFields(t)) f.SetValue(c, CloneValue(f.GetValue(v), map, depth + 1));
            return c;
        }
    }
}
