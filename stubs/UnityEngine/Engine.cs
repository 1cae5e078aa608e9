// Stand-in for the Unity engine's player loop: object lifecycle (Awake, OnEnable, Start, Update,
// FixedUpdate, LateUpdate, OnDisable, OnDestroy), coroutines, invokes, delayed destruction,
// 2D velocity steps and scene loading from builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step lasts exactly this long before Time.timeScale, whereas a Unity frame lasts as
        /// long as the device takes to run it.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        class InvokeEntry { public MonoBehaviour owner; public string method; public float due; public float repeat; }

        static readonly List<GameObject> all = new List<GameObject>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly List<Component> deferred = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOp;
        static bool building;
        static float fixedTime;

        public static int frame { get; private set; }
        public static string activeScene { get; private set; } = "";

        /// <summary>The host registers how each scene is built.</summary>
        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Destroys every object and forgets all state, so a test starts clean.</summary>
        public static void Reset()
        {
            foreach (GameObject g in all.ToArray()) destroyNow(g);
            all.Clear(); awoken.Clear(); started.Clear(); deferred.Clear();
            coroutines.Clear(); invokes.Clear(); doomed.Clear(); errors.Clear();
            pendingScene = null; pendingOp = null; activeScene = ""; frame = 0; fixedTime = 0;
            Time.reset(); Input.reset();
        }

        /// <summary>Unloads the current scene and builds the named one now.</summary>
        public static void LoadSceneNow(string name)
        {
            pendingScene = null;
            foreach (GameObject g in all.ToArray()) if (g.transform.parent == null) destroyNow(g);
            activeScene = name;
            Action builder;
            if (!scenes.TryGetValue(name, out builder)) { Debug.LogError("Scene '" + name + "' has no builder"); return; }
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (Component c in deferred.ToArray())
                if (c && c.gameObject.activeInHierarchy && !awoken.Contains(c)) awake(c);
            deferred.RemoveAll(c => awoken.Contains(c) || !c);
        }

        internal static AsyncOperation requestScene(string name)
        {
            pendingScene = name;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        /// <summary>Runs one frame of 1/60 s, scaled by Time.timeScale.</summary>
        public static void Step()
        {
            frame++;
            Time.advance(FrameTime);
            foreach (MonoBehaviour b in behaviours())
                if (b && b.isActiveAndEnabled && awoken.Contains(b) && started.Add(b)) callMessage(b, "Start");

            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (GameObject g in all.ToArray())
                {
                    Rigidbody2D body = g.GetComponent<Rigidbody2D>();
                    // Bodies move by their velocity alone, before FixedUpdate runs: gravityScale
                    // and colliders play no part and nothing collides, unlike Unity, which applies
                    // gravity and resolves contacts in a physics step after FixedUpdate.
                    if (body && g.activeInHierarchy && !body.isKinematic) g.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                }
                runMessage("FixedUpdate");
                Time.deltaTime = dt;
            }

            runMessage("Update");
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || Time.time + 1e-5f < e.due) continue;
                if (!e.owner) { invokes.Remove(e); continue; }
                if (e.repeat > 0) e.due += e.repeat; else invokes.Remove(e);
                guarded(() => call(e.owner, e.method, null));
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && ready(c)) guarded(() => advance(c));
            foreach (Animator a in all.ToArray().SelectMany(g => g.GetComponents<Animator>()))
                if (a.isActiveAndEnabled) guarded(() => a.tick(Time.deltaTime));
            runMessage("LateUpdate");

            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time + 1e-5f) { doomed.Remove(d); destroyNow(d.Key); }
            Input.endFrame();
            if (pendingScene != null)
            {
                AsyncOperation op = pendingOp;
                LoadSceneNow(pendingScene);
                op.isDone = true;
            }
        }

        static IEnumerable<MonoBehaviour> behaviours()
        {
            return all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        }

        static void runMessage(string message)
        {
            foreach (MonoBehaviour b in behaviours())
                if (b && b.isActiveAndEnabled && started.Contains(b)) callMessage(b, message);
        }

        // ---- objects and lifecycle ----

        /// <summary>Every live object of the loaded scenes, inactive ones too.</summary>
        public static GameObject[] Objects() { return all.Where(g => g).ToArray(); }

        internal static void register(GameObject g) { all.Add(g); }
        internal static IEnumerable<GameObject> objects() { return all.Where(g => g).ToArray(); }
        internal static IEnumerable<Object> findAll(Type t)
        {
            if (t == typeof(GameObject)) return objects().Where(g => g.activeInHierarchy).Cast<Object>();
            return objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => c && t.IsInstanceOfType(c)).Cast<Object>();
        }
        internal static Transform transformOf(Object o) { return o is GameObject g ? g.transform : ((Component)o).transform; }

        internal static void componentAdded(Component c)
        {
            if (!building && c.gameObject.activeInHierarchy) awake(c);
            else deferred.Add(c);
        }

        static void awake(Component c)
        {
            awoken.Add(c);
            deferred.Remove(c);
            callMessage(c, "Awake");
            if (c is Behaviour b && b.isActiveAndEnabled && c) callMessage(c, "OnEnable");
        }

        internal static void activationChanged(GameObject g, bool nowActive)
        {
            if (building && nowActive) return;
            foreach (Component c in g.components.ToArray())
            {
                if (!c) continue;
                if (nowActive)
                {
                    if (!awoken.Contains(c)) awake(c);
                    else if (c is Behaviour b && b.enabled) callMessage(c, "OnEnable");
                }
                else if (awoken.Contains(c))
                {
                    if (c is Behaviour b && b.enabled) callMessage(c, "OnDisable");
                    if (c is MonoBehaviour m) stopCoroutines(m, x => true);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
                if (child.gameObject.activeSelf) activationChanged(child.gameObject, nowActive);
        }

        internal static void enabledChanged(Behaviour b)
        {
            if (!awoken.Contains(b) || !b.gameObject.activeInHierarchy) return;
            callMessage(b, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void destroy(Object o, float delay)
        {
            if (o) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        internal static void destroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) destroyNow(child.gameObject);
                bool active = g.activeInHierarchy;
                foreach (Component c in g.components.ToArray()) destroyComponent(c, active);
                g.destroyed = true;
                if (g.transform.parentTransform != null) g.transform.parentTransform.children.Remove(g.transform);
                all.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is Transform) destroyNow(c.gameObject);
                else { destroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            }
            else o.destroyed = true;
        }

        static void destroyComponent(Component c, bool active)
        {
            if (!c) return;
            if (awoken.Contains(c))
            {
                if (active && c is Behaviour b && b.enabled) callMessage(c, "OnDisable");
                callMessage(c, "OnDestroy");
            }
            if (c is MonoBehaviour m) { stopCoroutines(m, x => true); invokes.RemoveAll(e => e.owner == m); }
            c.destroyed = true;
            awoken.Remove(c); started.Remove(c); deferred.Remove(c);
        }

        // ---- cloning ----

        internal static Object clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = cloneObject(source, map);
            building = wasBuilding;
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) remap(c, map);
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) componentAdded(c);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject cloneObject(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name + (map.Count == 0 ? "(Clone)" : ""),
                source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            copyFields(source.transform, copy.transform, typeof(Transform));
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || !c) continue;
                Component n = copy.addComponent(c.GetType());
                // Every instance field is copied, private and unserialized ones too, unlike
                // Unity's Instantiate, which copies only serialized fields.
                copyFields(c, n, typeof(Component));
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                cloneObject(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static IEnumerable<FieldInfo> fields(Type t, Type stop)
        {
            for (; t != null && t != stop && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static void copyFields(object from, object to, Type stop)
        {
            foreach (FieldInfo f in fields(from.GetType(), stop))
                if (!(from is Transform) || (f.Name != "parentTransform" && f.Name != "children")) f.SetValue(to, f.GetValue(from));
        }

        static void remap(Component c, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in fields(c.GetType(), typeof(Component)))
            {
                object v = f.GetValue(c);
                // Only direct references and arrays are pointed at the copies; a List field stays
                // the same list object that copyFields shared with the original, whereas Unity's
                // Instantiate also remaps references held in lists.
                if (v != null && map.TryGetValue(v, out object n)) f.SetValue(c, n);
                else if (v is Object[] arr && arr.Any(x => x != null && map.ContainsKey(x)))
                {
                    Array copy = (Array)arr.Clone();
                    for (int i = 0; i < arr.Length; i++) if (arr[i] != null && map.TryGetValue(arr[i], out object m)) copy.SetValue(m, i);
                    f.SetValue(c, copy);
                }
            }
        }

        // ---- messages ----

        static MethodInfo find(Type t, string name, int args)
        {
            string key = t.FullName + "." + name + "/" + args;
            if (methods.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type x = t; x != null && found == null; x = x.BaseType)
                found = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            methods[key] = found;
            return found;
        }

        /// <summary>Exceptions thrown by scripts; like Unity, the frame logs them and goes on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        static void guarded(Action a)
        {
            try { a(); }
            catch (Exception e) { errors.Add(e); Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        static void callMessage(Component c, string message) { guarded(() => invoke(c, message, null)); }

        /// <summary>Calls a method by name (with the value, or without when it takes none); true when one was found.</summary>
        internal static bool invoke(Component c, string name, object value)
        {
            MethodInfo m = (value != null ? find(c.GetType(), name, 1) : null) ?? find(c.GetType(), name, 0) ?? find(c.GetType(), name, 1);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { convert(value, m.GetParameters()[0].ParameterType) };
            object result;
            try { result = m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) startCoroutine(mb, routine, name);
            return true;
        }

        static object convert(object value, Type t)
        {
            if (value == null || t.IsInstanceOfType(value)) return value;
            if (value is string s && t != typeof(string)) return Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, t);
        }

        internal static object call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = (value != null ? find(b.GetType(), name, 1) : null) ?? find(b.GetType(), name, 0);
            if (m == null) { Debug.LogError("No method " + name + " on " + b.GetType().Name); return null; }
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { convert(value, m.GetParameters()[0].ParameterType) }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        // ---- coroutines and invokes ----

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (routine == null) { c.done = true; return c; }
            coroutines.Add(c);
            advance(c);
            return c;
        }

        static bool ready(Coroutine c)
        {
            if (!c.owner) { c.done = true; coroutines.Remove(c); return false; }
            switch (c.waitingOn)
            {
                case WaitForSeconds w: return Time.time + 1e-5f >= c.resumeAt;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup + 1e-5f >= c.resumeAt;
                case Coroutine inner: return inner.done;
                case AsyncOperation op: return op.isDone;
                // Any yielded value not matched above, null included, resumes in the next Step
                // after Update, while Unity resumes WaitForEndOfFrame late in the same frame and
                // WaitForFixedUpdate after the physics step.
                default: return frame >= c.resumeFrame;
            }
        }

        static void advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch { c.done = true; coroutines.Remove(c); throw; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            object y = c.routine.Current;
            if (y is IEnumerator nested) y = startCoroutine(c.owner, nested, null);
            c.waitingOn = y;
            c.resumeFrame = frame + 1;
            if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            if (y is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeSinceStartup + r.seconds;
        }

        internal static void stopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
        }

        internal static void addInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void cancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

    }
}
