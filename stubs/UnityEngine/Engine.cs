// Stand-in for the Unity engine (not Unity's code): the frame loop, messages, coroutines, invokes,
// time and scene loading. A host (the player, the tests) registers scene builders and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal struct PendingInvoke { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool building;
        internal static string pendingScene;
        internal static string activeScene = "";
        public static int frameCount { get; private set; }
        public const float FrameTime = 1f / 60f;

        /// <summary>Registers the code that builds a scene; it runs each time the scene loads.</summary>
        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        /// <summary>Destroys every object, kept ones too, and clears time and pending work.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            coroutines.Clear(); invokes.Clear(); pendingStarts.Clear(); destroyQueue.Clear();
            Physics2D.contacts.Clear();
            pendingScene = null;
            Time.timeScale = 1f; Time.time = 0f; Time.timeSinceLevelLoad = 0f;
            Input.SetTouches();
        }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Step()
        {
            if (pendingScene != null) LoadPendingScene();
            frameCount++;
            // Each frame lasts exactly 1/60 s times timeScale (a timeScale of 0.5 gives about
            // 0.0083 s), whatever real time the frame took. Unity measures deltaTime from the real
            // length of the frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            RunPendingStarts();
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            // Physics advances once per frame, after Update and the invokes, by the whole frame
            // time, and no FixedUpdate message is ever sent. Unity steps physics in fixed-length
            // steps before Update and calls FixedUpdate with each of those steps.
            Physics2D.Step(Time.deltaTime);
            foreach (Animator a in animators.ToArray())
                if (!a.destroyed && a.enabled && a.gameObject.activeInHierarchy) a.Advance(Time.deltaTime);
            Broadcast("LateUpdate");
            RunCoroutines(true);
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
            if (pendingScene != null) LoadPendingScene();
        }

        /// <summary>Sends OnApplicationPause to every behaviour, as when the app leaves or returns.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (IsLive(b)) Call(b, "OnApplicationPause", paused);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && FindMethod(b.GetType(), message, 0) != null && IsLive(b)) Call(b, message);
        }

        static bool IsLive(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            if (c is Collider2D col) colliders.Add(col);
            if (c is Rigidbody2D body) bodies.Add(body);
            if (c is Animator animator) animators.Add(animator);
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            if (methodCache.TryGetValue((type, name, args), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
            methodCache[(type, name, args)] = found;
            return found;
        }

        /// <summary>Calls a message method by name, private ones too; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException, b, name); }
        }

        static readonly HashSet<string> loggedExceptions = new HashSet<string>();

        /// <summary>Printed once for each place and message, so a fault repeated every frame stays readable.</summary>
        internal static void LogException(Exception e, MonoBehaviour b, string where)
        {
            string text = e.GetType().Name + " in " + b.GetType().Name + "." + where + ": " + e.Message;
            if (loggedExceptions.Add(text)) Console.Error.WriteLine(text);
        }

        // ---------------------------------------------------------------- activation

        internal static void ActivityChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (building || was == now) return;
            if (now) Activate(go); else Deactivate(go, true);
        }

        /// <summary>Awake on first activation, then OnEnable, for every active object of the hierarchy.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (!go.activeInHierarchy) return;
                if (b.enabled && !b.onEnableCalled) Enable(b);
            }
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        static void Enable(MonoBehaviour b)
        {
            b.onEnableCalled = true;
            Call(b, "OnEnable");
            if (!b.started) pendingStarts.Add(b);
        }

        static void Disable(MonoBehaviour b)
        {
            b.onEnableCalled = false;
            Call(b, "OnDisable");
        }

        static void Deactivate(GameObject go, bool root)
        {
            if (!root && !go.active) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                StopCoroutines(b);
                if (b.onEnableCalled) Disable(b);
            }
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject, false);
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (building || !b.awoken || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.onEnableCalled) Enable(b);
            else if (!b.enabled && b.onEnableCalled) Disable(b);
        }

        static void RunPendingStarts()
        {
            while (pendingStarts.Count > 0)
            {
                MonoBehaviour[] batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (MonoBehaviour b in batch)
                    if (!b.started && IsLive(b) && !Doomed(b)) { b.started = true; Call(b, "Start"); }
            }
        }

        /// <summary>True when the behaviour, its object or a parent waits in the destroy queue: it gets no Start.</summary>
        static bool Doomed(MonoBehaviour b)
        {
            if (destroyQueue.Contains(b)) return true;
            for (Transform t = b.transform; t != null; t = t.parent)
                if (destroyQueue.Contains(t.gameObject)) return true;
            return false;
        }

        // ---------------------------------------------------------------- destroy and clone

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go, true);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) { StopAll(b); if (b.onEnableCalled) Disable(b); if (b.awoken) Call(b, "OnDestroy"); }
                c.gameObject.components.Remove(c);
                Unregister(c);
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour b) { StopAll(b); if (b.awoken) Call(b, "OnDestroy"); }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) Unregister(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void StopCoroutines(MonoBehaviour b)
        {
            coroutines.RemoveAll(co => { if (co.owner == b) co.done = true; return co.owner == b; });
        }

        static void StopAll(MonoBehaviour b)
        {
            StopCoroutines(b);
            invokes.RemoveAll(i => i.owner == b);
        }

        static void Unregister(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b) behaviours.Remove(b);
            if (c is Collider2D col) colliders.Remove(col);
            if (c is Rigidbody2D body) bodies.Remove(body);
            if (c is Animator animator) animators.Remove(animator);
        }

        /// <summary>Copies a hierarchy with its components and field values; references inside it point to the copy.</summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (Object copy in map.Values) if (copy is Component c && !(c is Transform)) Remap(c, map);
            clone.transform.SetParent(parent, false);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            bool wasBuilding = building;
            building = true;
            // The copy and every child copy keep the source's name as it is, while Unity's
            // Instantiate adds "(Clone)" to the root copy's name.
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)c.ShallowCopy();
                if (copy is MonoBehaviour b) { b.awoken = false; b.onEnableCalled = false; b.started = false; }
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            building = wasBuilding;
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // The engine's own types hold no references into the hierarchy, so only the game's fields are remapped.
            for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == owner && co.routine == routine) { co.done = true; coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e, co.owner, "coroutine"); more = false; }
            if (co.done || !more) { co.done = true; coroutines.Remove(co); return; }
            object current = co.routine.Current;
            co.waitingOn = null;
            co.atEndOfFrame = false;
            co.resumeAt = 0f;
            co.readyFrame = frameCount + 1;
            // Only WaitForSeconds, WaitForEndOfFrame and a Coroutine get their own waits. Any
            // other yielded value just waits one frame, an IEnumerator included, while Unity runs
            // a yielded IEnumerator as a nested routine and resumes after it ends.
            if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (current is WaitForEndOfFrame) co.atEndOfFrame = true;
            else if (current is Coroutine) co.waitingOn = current;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.done || co.atEndOfFrame != endOfFrame) return false;
            if (endOfFrame) return true;
            if (co.readyFrame > frameCount || !(Time.time >= co.resumeAt)) return false;
            if (co.waitingOn is Coroutine inner) return inner.done;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (Ready(co, endOfFrame)) Advance(co);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Remove(i)) continue;
                if (!i.owner.destroyed) Call(i.owner, i.method);
            }
        }

        // ---------------------------------------------------------------- scenes

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = name;
            Time.timeSinceLevelLoad = 0f;
            building = true;
            // A name that RegisterScene never received throws KeyNotFoundException here, after the
            // old scene's objects are already destroyed. Unity instead logs an error that the
            // scene cannot be loaded.
            try { sceneBuilders[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Activate(go);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This returns the raw deltaTime of the current frame, while Unity returns a value
        /// smoothed over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
