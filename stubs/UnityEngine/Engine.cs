// Stand-in for the Unity player loop (the engine cannot be had): the scene, the frame loop, script
// messages, coroutines, Invoke timers, destroys, level loads, and the host's entry points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Every frame advances game time by this step times Time.timeScale.
        public const float FrameStep = 0.02f;

        // Raised by Reset, for plug-in stand-ins that keep global state.
        public static event Action Resetting;

        internal static readonly List<GameObject> Scene = new List<GameObject>();
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        private static readonly SortedDictionary<int, KeyValuePair<string, Action>> Scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<Timer> Timers = new List<Timer>();
        private static readonly List<KeyValuePair<Object, double>> Doomed = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> MethodCache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();
        private static bool _inFrame;
        private static int _pendingLevel = -1;
        private static double _fixedTime;

        private sealed class Timer
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Due;
            public float Rate;   // below zero: once
        }

        // ---- host API ----

        // Empties the scene, the registered scenes and prefabs, and resets time, level and log callback.
        public static void Reset()
        {
            foreach (GameObject go in Scene)
                Forget(go);
            foreach (GameObject go in Prefabs.Values)
                foreach (GameObject g in Tree(go))
                    Forget(g);
            Scene.Clear();
            Prefabs.Clear();
            Assets.Clear();
            Scenes.Clear();
            Coroutines.Clear();
            Timers.Clear();
            Doomed.Clear();
            _pendingLevel = -1;
            _fixedTime = 0;
            _inFrame = false;
            Time.Reset();
            Application.Reset();
            Resources.Reset();
            Input.Reset();
            GUI.Reset();
            if (Resetting != null)
                Resetting();
        }

        public static void RegisterScene(int index, string name, Action build)
        {
            Scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        // A root object held as an asset: Resources.Load(path) gives it, Instantiate copies it
        // into the scene; nothing on it (or parented under it) wakes.
        public static GameObject CreatePrefab(string path, string name)
        {
            var go = new GameObject(name, true);
            Prefabs[path] = go;
            return go;
        }

        // An art asset (a blank clip, texture...) held under a Resources path: Resources.Load(path)
        // gives it, with or without a type that fits.
        public static void RegisterAsset(string path, Object asset)
        {
            Assets[path] = asset;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                RunFrame();
        }

        public static void RunFrame()
        {
            _inFrame = true;
            try
            {
                Input.BeginFrame();
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb._started && mb._awoken && mb._enabled && Live(mb))
                    {
                        mb._started = true;
                        Call(mb, "Start", null);
                    }
                // At most ten FixedUpdate passes run per frame; Unity bounds this catch-up by
                // Time.maximumDeltaTime rather than by a count.
                for (int i = 0; i < 10 && Time.fixedDeltaTime > 0f && Reached(_fixedTime); i++)
                {
                    Each("FixedUpdate");
                    _fixedTime += Time.fixedDeltaTime;
                }
                Input.DispatchMouse();
                Each("Update");
                RunTimers();
                RunCoroutines(Coroutine.Wait.Frame);
                Each("LateUpdate");
                Render();
                GUI.BeginFrame();
                Each("OnGUI");
                RunCoroutines(Coroutine.Wait.EndOfFrame);
                // Queued destroys are carried out here, after OnGUI and the end-of-frame
                // coroutines, so a script destroyed during Update still gets LateUpdate, its
                // render callbacks and OnGUI in that frame; Unity carries out destroys after the
                // Update loop, before rendering.
                foreach (var entry in Doomed.ToArray())
                    if (Reached(entry.Value))
                    {
                        Doomed.Remove(entry);
                        DestroyNow(entry.Key);
                    }
            }
            finally
            {
                _inFrame = false;
            }
            if (_pendingLevel >= 0)
            {
                int level = _pendingLevel;
                _pendingLevel = -1;
                Load(level);
            }
            Time._time += 0.02 * Time.timeScale;
            Time.frameCount++;
        }

        // Rendering, after LateUpdate: renderers that started or stopped being seen hear of it
        // (every script, enabled or not); then each enabled camera, in depth order, "renders" (the
        // screen starts from its background) and sends its object's enabled scripts OnPostRender
        // and OnRenderImage(source, destination).
        private static void Render()
        {
            foreach (GameObject go in Scene.ToArray())
                foreach (Component c in go._components.ToArray())
                {
                    Renderer r = c as Renderer;
                    if (r == null || r._destroyed)
                        continue;
                    bool seen = r.isVisible;
                    if (r._seen == seen && r._seenBefore)
                        continue;
                    bool first = !r._seenBefore;
                    r._seen = seen;
                    r._seenBefore = true;
                    if (seen || !first)
                        Message(new List<GameObject> { go }, seen ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
                }
            List<Camera> cameras = Camera.Enabled();
            cameras.Sort((a, b) => a.depth.CompareTo(b.depth));
            foreach (Camera cam in cameras)
            {
                if (!cam || !cam.enabled || !Live(cam))
                    continue;
                RenderTexture source = null;
                // Nothing is drawn: clearing to the background colour is all a camera does here,
                // where Unity renders the camera's view before these callbacks.
                GL.Clear(cam.backgroundColor);
                foreach (Component c in cam.gameObject._components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb._destroyed || !mb._enabled || !mb._started)
                        continue;
                    Call(mb, "OnPostRender", null);
                    MethodInfo image = mb.GetType().GetMethod("OnRenderImage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(RenderTexture), typeof(RenderTexture) }, null);
                    if (image != null && !mb._destroyed)
                    {
                        // OnRenderImage gets a blank texture made here as its source, with the
                        // camera's targetTexture as destination; in Unity the source holds the
                        // camera's rendered image.
                        source = source ?? new RenderTexture(Screen.width, Screen.height, 24);
                        InvokeWith(mb, image, new object[] { source, cam.targetTexture });
                    }
                }
            }
        }

        // Game time has come to t (allowing for rounding in the sum of steps).
        private static bool Reached(double t)
        {
            return Time._time + 1e-6 >= t;
        }

        // ---- scene ----

        internal static bool Live(GameObject go)
        {
            return go != null && !go._isAsset && go.activeInHierarchy;
        }

        internal static bool Live(Component c)
        {
            return !c._destroyed && Live(c._go);
        }

        // The object and everything below it, parents first.
        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform._children)
                    list.Add(child._go);
            return list;
        }

        internal static HashSet<GameObject> LiveSet(GameObject root)
        {
            var set = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
            foreach (GameObject go in Tree(root))
                if (Live(go))
                    set.Add(go);
            return set;
        }

        // After an activation or parent change: OnDisable for what stopped being live, Awake and
        // OnEnable for what became live.
        internal static void ApplyLive(GameObject root, HashSet<GameObject> before)
        {
            List<GameObject> tree = Tree(root);
            foreach (GameObject go in tree)
                if (before.Contains(go) && !Live(go))
                    foreach (Component c in go._components.ToArray())
                        if (c is MonoBehaviour)
                            Sleep((MonoBehaviour)c);
            foreach (GameObject go in tree)
                if (!before.Contains(go) && Live(go))
                    foreach (Component c in go._components.ToArray())
                        if (Live(go))
                            Wake(c);
        }

        internal static void SetAsset(GameObject root, bool asset)
        {
            foreach (GameObject go in Tree(root))
            {
                go._isAsset = asset;
                if (asset)
                    Scene.Remove(go);
                else if (!Scene.Contains(go))
                    Scene.Add(go);
            }
        }

        // Puts a freshly copied tree into the scene and wakes it.
        internal static void Place(GameObject clone)
        {
            SetAsset(clone, false);
            ApplyLive(clone, new HashSet<GameObject>(ReferenceEqualityComparer.Instance));
        }

        internal static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb._destroyed)
                return;
            if (!mb._awoken)
            {
                mb._awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb._enabled && !mb._onEnabled && Live(mb))
            {
                mb._onEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb._onEnabled)
            {
                mb._onEnabled = false;
                Call(mb, "OnDisable", null);
            }
        }

        // The object went inactive: OnDisable, and its coroutines stop.
        private static void Sleep(MonoBehaviour mb)
        {
            Disable(mb);
            StopCoroutines(mb, null);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb._awoken && Live(mb) && mb._enabled)
                Wake(mb);
            else if (mb._awoken && Live(mb))
                Disable(mb);
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go._components)
                        if (c is MonoBehaviour && !c._destroyed)
                            list.Add((MonoBehaviour)c);
            return list;
        }

        private static void Each(string method)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb._started && mb._enabled && Live(mb))
                    Call(mb, method, null);
        }

        // Sends to every live script (OnLevelWasLoaded, OnApplicationQuit).
        internal static void SendToAll(string method, object value)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (Live(mb))
                    Call(mb, method, value);
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            if (obj)
                Doomed.Add(new KeyValuePair<Object, double>(obj, Time._time + delay));
        }

        // OnDisable, then OnDestroy for what had woken; a game object takes its children along.
        internal static void DestroyNow(Object obj)
        {
            // A Transform is skipped without any message; Unity logs an error for it and points to
            // destroying its game object instead.
            if (!obj || obj is Transform)
                return;
            GameObject go = obj as GameObject;
            if (go == null && !(obj is Component))
            {
                obj._destroyed = true;
                return;
            }
            List<GameObject> tree = go != null ? Tree(go) : new List<GameObject>();
            var doomed = new List<Component>();
            foreach (GameObject g in tree)
                doomed.AddRange(g._components);
            if (go == null)
                doomed.Add((Component)obj);
            foreach (Component c in doomed)
                if (c is MonoBehaviour)
                    Disable((MonoBehaviour)c);
            foreach (Component c in doomed)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb._awoken)
                    Call(mb, "OnDestroy", null);
                if (mb != null)
                {
                    StopCoroutines(mb, null);
                    CancelTimers(mb, null);
                }
                c._destroyed = true;
            }
            if (go == null)
            {
                ((Component)obj)._go._components.Remove((Component)obj);
                return;
            }
            if ((object)go.transform._parent != null)
                go.transform._parent._children.Remove(go.transform);
            go.transform._parent = null;
            foreach (GameObject g in tree)
            {
                Scene.Remove(g);
                g._destroyed = true;
            }
        }

        // Reset drops objects without any script messages.
        private static void Forget(GameObject go)
        {
            foreach (Component c in go._components)
                c._destroyed = true;
            go._destroyed = true;
        }

        // ---- levels and quitting ----

        internal static int SceneCount { get { return Scenes.Count; } }

        internal static int SceneIndex(string name)
        {
            foreach (var entry in Scenes)
                if (entry.Value.Key == name)
                    return entry.Key;
            return -1;
        }

        // Inside a frame the load happens at the frame's end, as in Unity; from the host, at once.
        internal static void LoadLevel(int index)
        {
            if (!Scenes.ContainsKey(index))
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (_inFrame)
                _pendingLevel = index;
            else
                Load(index);
        }

        private static void Load(int index)
        {
            foreach (GameObject go in Scene.ToArray())
                if (!go._destroyed && (object)go.transform._parent == null && !go._dontDestroy)
                    DestroyNow(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = Scenes[index].Key;
            if (Scenes[index].Value != null)
                Scenes[index].Value();
            SendToAll("OnLevelWasLoaded", index);
        }

        internal static GameObject Prefab(string path)
        {
            GameObject go;
            return Prefabs.TryGetValue(path, out go) && go ? go : null;
        }

        // ---- script methods by name ----

        // Methods of that name on the script's class and its bases, any access level.
        private static List<MethodInfo> Methods(Type type, string name)
        {
            Dictionary<string, List<MethodInfo>> byName;
            if (!MethodCache.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, List<MethodInfo>>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                            continue;
                        List<MethodInfo> list;
                        if (!byName.TryGetValue(m.Name, out list))
                            byName[m.Name] = list = new List<MethodInfo>();
                        list.Add(m);
                    }
                MethodCache[type] = byName;
            }
            List<MethodInfo> found;
            return byName.TryGetValue(name, out found) ? found : null;
        }

        // With a value, a one-parameter method that takes it, else a parameterless one.
        internal static MethodInfo Pick(Type type, string name, object value)
        {
            List<MethodInfo> methods = Methods(type, name);
            if (methods == null)
                return null;
            MethodInfo none = null, one = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                    none = none ?? m;
                else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))
                    one = one ?? m;
            }
            return value != null ? one ?? none : none ?? one;
        }

        // Calls the method; an exception is logged, as Unity does, and the frame goes on.
        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            return InvokeWith(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        private static object InvokeWith(MonoBehaviour mb, MethodInfo m, object[] arguments)
        {
            try
            {
                return m.Invoke(mb, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // A method returning IEnumerator runs as a coroutine (Start, OnMouseDown, messages).
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Pick(mb.GetType(), name, value);
            if (m == null)
                return false;
            IEnumerator routine = Invoke(mb, m, value) as IEnumerator;
            if (routine != null && !mb._destroyed)
                StartCoroutine(mb, routine, null);
            return true;
        }

        // SendMessage and its kin: every script of each active object, enabled or not.
        internal static void Message(List<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
                if (Live(go))
                    foreach (Component c in go._components.ToArray())
                        if (c is MonoBehaviour && !c._destroyed)
                            received |= Call((MonoBehaviour)c, name, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null || mb._destroyed)
                return null;
            if (!Live(mb._go))
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(mb, routine, name);
            Coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs the coroutine to its next yield and notes what it waits for.
        private static void Step(Coroutine co)
        {
            while (!co._done)
            {
                bool more;
                try
                {
                    more = co._routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (co._done)
                    return;
                if (!more)
                {
                    co._done = true;
                    Coroutines.Remove(co);
                    foreach (Coroutine waiter in co._waiters.ToArray())
                        if (!waiter._done)
                            Step(waiter);
                    return;
                }
                object y = co._routine.Current;
                co._frame = _inFrame ? Time.frameCount : Time.frameCount - 1;
                co._wait = Coroutine.Wait.Frame;
                if (y is WaitForSeconds)
                {
                    co._wait = Coroutine.Wait.Seconds;
                    co._until = Time._time + ((WaitForSeconds)y)._seconds;
                }
                else if (y is WaitForEndOfFrame)
                    co._wait = Coroutine.Wait.EndOfFrame;
                else if (y is IEnumerator && !co._owner._destroyed)
                    y = StartCoroutine(co._owner, (IEnumerator)y, null);
                Coroutine inner = y as Coroutine;
                if (inner != null)
                {
                    if (inner._done)
                        continue;
                    co._wait = Coroutine.Wait.Nested;
                    inner._waiters.Add(co);
                }
                return;
            }
        }

        private static void RunCoroutines(Coroutine.Wait stage)
        {
            foreach (Coroutine co in Coroutines.ToArray())
            {
                if (co._done)
                    continue;
                bool due = stage == Coroutine.Wait.EndOfFrame
                    ? co._wait == Coroutine.Wait.EndOfFrame
                    : co._frame < Time.frameCount && (co._wait == Coroutine.Wait.Frame
                        || co._wait == Coroutine.Wait.Seconds && Reached(co._until));
                if (due)
                    Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (Coroutine co in Coroutines.ToArray())
                if (co._owner == (object)mb && (name == null || co._name == name))
                {
                    co._done = true;
                    Coroutines.Remove(co);
                }
        }

        // ---- Invoke timers (they keep running while the script is disabled) ----

        internal static void AddTimer(MonoBehaviour mb, string name, float delay, float rate)
        {
            Timers.Add(new Timer { Owner = mb, Name = name, Due = Time._time + delay, Rate = rate });
        }

        internal static void CancelTimers(MonoBehaviour mb, string name)
        {
            Timers.RemoveAll(t => t.Owner == (object)mb && (name == null || t.Name == name));
        }

        private static void RunTimers()
        {
            foreach (Timer t in Timers.ToArray())
            {
                if (!Timers.Contains(t) || !Reached(t.Due))
                    continue;
                if (t.Owner._destroyed)
                {
                    Timers.Remove(t);
                    continue;
                }
                if (t.Rate < 0f)
                    Timers.Remove(t);
                else
                    t.Due += Math.Max(t.Rate, 0.001f);
                if (!Call(t.Owner, t.Name, null))
                    Debug.LogError("Trying to Invoke method: " + t.Owner.GetType().Name + "." + t.Name + " couldn't be called.");
            }
        }
    }
}
