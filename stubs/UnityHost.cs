// Stand-in for the Unity engine: the frame loop, lifecycle, coroutines, Invoke, Instantiate, Destroy, scenes, and the host's handle on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        public static string DataPath = Env("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-data"));
        public static string ServerBase = Env("GAME_SERVER", "http://127.0.0.1:8085");
        public static string PlayerId = Environment.GetEnvironmentVariable("GAME_PLAYER");

        static string Env(string name, string fallback) =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)) ? fallback : Environment.GetEnvironmentVariable(name);

        public static void RegisterScene(string name, Action build) => Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));

        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            Engine.prefabDepth++;
            try
            {
                var go = new GameObject(name);
                build(go);
                return go;
            }
            finally { Engine.prefabDepth--; }
        }

        public static void RegisterResource(string path, Object asset) => Resources.assets[path] = asset;

        public static void Frame(float seconds = 1f / 30f) => Engine.Frame(seconds);

        public static void Run(float seconds, float frame = 1f / 30f)
        {
            int n = (int)Math.Ceiling(seconds / frame - 1e-4);
            for (int i = 0; i < n; i++) Engine.Frame(frame);
        }

        // Sends OnApplicationPause(paused) to the live scripts, as when the app goes to and from the background.
        public static void Pause(bool paused) => Engine.Broadcast("OnApplicationPause", paused, true);

        // Holds one touch at a screen point (moving), or lifts it (null).
        public static void Touch(Vector2? position) =>
            Input.touches = position.HasValue ? new[] { new Touch { position = position.Value, phase = TouchPhase.Moved } } : new Touch[0];

        public static void Reset() => Engine.Reset();
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> all = new List<Component>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int prefabDepth, building, frameCount;
        internal static string sceneName = "";
        static bool inFrame;
        static int pendingScene = -1;

        internal static bool Alive(Component c) => !c.m_Destroyed && c.gameObject.activeInHierarchy;

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.comps.Add(c);
            if (!go.asset) all.Add(c);
        }

        // ---- lifecycle ----

        static MethodInfo Find(Type t, string name, int args)
        {
            if (methods.TryGetValue((t, name, args), out MethodInfo m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
                foreach (var x in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (x.Name == name && x.GetParameters().Length == args) { m = x; break; }
            return methods[(t, name, args)] = m;
        }

        static void Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
        {
            try { mi.Invoke(m, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        static void Call(MonoBehaviour m, string name)
        {
            var mi = Find(m.GetType(), name, 0);
            if (mi != null) Invoke(m, mi, null);
        }

        // Brings a script in line with its object: Awake once when first active, OnEnable/OnDisable as it turns on or off.
        internal static void Life(MonoBehaviour m)
        {
            if (m.m_Destroyed || m.gameObject.asset || building > 0) return;
            bool on = m.gameObject.activeInHierarchy && !m.gameObject.m_Destroyed;
            if (on && !m.m_Awoken)
            {
                m.m_Awoken = true;
                Call(m, "Awake");
            }
            bool want = on && m.enabled;
            if (want && !m.m_Live) { m.m_Live = true; Call(m, "OnEnable"); }
            else if (!want && m.m_Live) { m.m_Live = false; Call(m, "OnDisable"); }
        }

        internal static void Refresh(GameObject go)
        {
            if (go.asset || building > 0) return;
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour m) Life(m);
            foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        // SendMessage: every script on the object with a method of that name (1 or 0 parameters), private ones too.
        internal static void Send(GameObject go, string name, object arg, bool requireReceiver = true)
        {
            if (!go.activeInHierarchy) return;
            bool found = false;
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour m) || m.m_Destroyed) continue;
                var mi = Find(m.GetType(), name, 1) ?? Find(m.GetType(), name, 0);
                if (mi == null) continue;
                found = true;
                var ps = mi.GetParameters();
                if (ps.Length == 0) Invoke(m, mi, null);
                else if (ps[0].ParameterType.IsInstanceOfType(arg)) Invoke(m, mi, new[] { arg });
                else Debug.LogError($"SendMessage {name}: {arg.GetType().Name} does not fit {mi}");
            }
            if (!found && requireReceiver) Debug.LogError($"SendMessage {name} has no receiver on {go.name}");
        }

        // To every live script that has the method.
        internal static void Broadcast(string name, object arg, bool hasArg)
        {
            foreach (var c in all.ToArray())
                if (c is MonoBehaviour m && !m.m_Destroyed && m.m_Awoken && m.gameObject.activeInHierarchy
                    && Find(m.GetType(), name, hasArg ? 1 : 0) is MethodInfo mi)
                    Invoke(m, mi, hasArg ? new[] { arg } : null);
        }

        // ---- frames ----

        internal static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            inFrame = true;
            try
            {
                StartPending();
                // Physics steps once per frame by the scaled frame time, and only Update runs
                // below. Unity instead steps physics on a fixed timestep and also calls
                // FixedUpdate and LateUpdate, which this stub never calls.
                Physics2D.Simulate(Time.deltaTime);
                int n = all.Count;
                for (int i = 0; i < n; i++)
                    if (all[i] is MonoBehaviour m && m.m_Live && m.m_Started && !m.m_Destroyed) Call(m, "Update");
                foreach (var inv in invokes.ToArray())
                {
                    if (Time.time < inv.at) continue;
                    invokes.Remove(inv);
                    if (Find(inv.owner.GetType(), inv.method, 0) is MethodInfo mi) Invoke(inv.owner, mi, null);
                }
                foreach (var co in coroutines.ToArray())
                {
                    if (co.done || co.frame == frameCount) continue;
                    if (co.owner.m_Destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                    if (Time.time >= co.wakeAt) Step(co);
                }
                coroutines.RemoveAll(c => c.done);
            }
            finally { inFrame = false; }
            EndOfFrame();
        }

        static void StartPending()
        {
            for (int i = 0; i < all.Count; i++)
                if (all[i] is MonoBehaviour m && m.m_Live && !m.m_Started && !m.m_Destroyed)
                {
                    m.m_Started = true;
                    Call(m, "Start");
                }
        }

        static void EndOfFrame()
        {
            var due = doomed.ToArray();
            doomed.Clear();
            foreach (var d in due) DestroyNow(d);
            Purge();
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                Load(s);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        // Runs the routine to its next yield: WaitForSeconds waits scaled time, anything else (a WWW) a frame.
        static void Step(Coroutine co)
        {
            try { co.done = !co.routine.MoveNext(); }
            catch (Exception ex) { Debug.LogError(ex); co.done = true; }
            co.frame = frameCount;
            // Only WaitForSeconds delays for longer than a frame. A yielded WWW, nested
            // IEnumerator or Coroutine resumes on the very next frame, whereas Unity waits for the
            // download or the nested routine to finish.
            co.wakeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        // ---- destroy ----

        internal static void Destroy(Object obj)
        {
            if (obj is not null) doomed.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.SetParentRaw(null);
                Kill(go);
            }
            else if (obj is Component c)
            {
                Gone(c);
                c.gameObject.comps.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var t in go.transform.children.ToArray()) Kill(t.gameObject);
            foreach (var c in go.comps.ToArray()) Gone(c);
            go.m_Destroyed = true;
        }

        static void Gone(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (m.m_Live) { m.m_Live = false; Call(m, "OnDisable"); }
                if (m.m_Awoken && !m.m_Destroyed) Call(m, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        static void Purge()
        {
            objects.RemoveAll(g => g.m_Destroyed);
            all.RemoveAll(c => c.m_Destroyed);
            invokes.RemoveAll(i => i.owner.m_Destroyed);
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
            // Between frames the scene is built at once, before this call returns, while Unity
            // always loads it on the next frame. Inside a frame it waits for EndOfFrame, after
            // that frame's doomed objects are destroyed.
            if (inFrame) pendingScene = index;
            else Load(index);
        }

        // Destroys all but DontDestroyOnLoad roots, builds the scene with lifecycle held back, wakes it, then OnLevelWasLoaded.
        static void Load(int index)
        {
            foreach (var g in objects.ToArray())
                if (!g.m_Destroyed && !g.keep && g.transform.parent == null) Kill(g);
            Purge();
            sceneName = scenes[index].Key;
            Time.timeSinceLevelLoad = 0;
            building++;
            try { scenes[index].Value(); }
            finally { building--; }
            foreach (var c in all.ToArray()) if (c is MonoBehaviour m) Life(m);
            Broadcast("OnLevelWasLoaded", index, true);
        }

        internal static void Reset()
        {
            foreach (var g in objects.ToArray()) if (!g.m_Destroyed && g.transform.parent == null) Kill(g);
            objects.Clear();
            all.Clear();
            invokes.Clear();
            coroutines.Clear();
            doomed.Clear();
            Physics2D.Clear();
            PlayerPrefs.prefs = null;
            Input.touches = new Touch[0];
            pendingScene = -1;
            sceneName = "";
            Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1f;
        }

        // ---- instantiate ----

        // Copies an object with its children and components; serialized fields are copied and references
        // into the copied tree point at the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject || original is Component)
            {
                var src = original as GameObject ?? ((Component)original).gameObject;
                var copy = CloneTree(src, null, map);
                copy.name = src.name + "(Clone)";
                foreach (var kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, 0);
                if (position.HasValue) copy.transform.localPosition = position.Value;
                if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
                Refresh(copy);
                return map[original];
            }
            var o = (Object)JsonUtility.New(original.GetType());
            CopyFields(original, o, map, 0);
            o.name = original.name + "(Clone)";
            return o;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParentRaw(parent);
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, k);
                map[c] = k;
            }
            foreach (var t in src.transform.children) CloneTree(t.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in JsonUtility.Fields(src.GetType()))
                if (Dup(f.GetValue(src), map, depth, out object v)) f.SetValue(dst, v);
        }

        // A copy of a serialized value; false for what Unity doesn't serialize (the field keeps its initial value).
        static bool Dup(object v, Dictionary<Object, Object> map, int depth, out object r)
        {
            r = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out Object m)) r = m; return true; }
            var t = v.GetType();
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (Dup(a.GetValue(i), map, depth, out object x)) n.SetValue(x, i);
                r = n;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) n.Add(Dup(e, map, depth, out object x) ? x : null);
                r = n;
                return true;
            }
            // Nested plain classes are copied only down to eight levels (depth 0 to 7), and deeper
            // ones keep their initial values. Unity's serialization depth limit is 10.
            if (!JsonUtility.IsComposite(t) || depth > 7) return false;
            r = JsonUtility.New(t);
            CopyFields(v, r, map, depth + 1);
            return true;
        }
    }
}
