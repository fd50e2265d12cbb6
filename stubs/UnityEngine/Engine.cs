// Stand-in for the Unity player loop: the driver UnityEngine.Engine (frames, life cycle messages, Destroy,
// Invoke, coroutines, scene loads, prefabs, pointer input) used by the player and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this much unscaled time, whereas Unity's frame time follows
        /// the real clock and varies from frame to frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;
        internal const int DefaultSeed = 12345;

        internal static int prefabDepth;
        internal static int deferDepth;
        internal static int frameDepth;
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> timedDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static PointerState pointer;

        /// <summary>Called once per frame after Update (physics triggers, nav agents, tweens). Survives Reset.</summary>
        public static event Action FrameHooks;

        /// <summary>Error lines (exceptions caught in game messages, failed Invoke/StartCoroutine/LoadScene) since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>Name of the active scene ("" before the first load).</summary>
        public static string LoadedScene { get; private set; } = "";

        /// <summary>All live scene objects, active or not (no assets).</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                foreach (GameObject go in scene.ToArray())
                {
                    if (!go.destroyed) yield return go;
                }
            }
        }

        // ---------- 驱动 ----------

        /// <summary>One frame of 1/30 s (deltaTime = 1/30 × timeScale).</summary>
        public static void Step()
        {
            frameDepth++;
            try
            {
                Time.Advance(FrameTime);
                if (pendingScene != null) LoadNow(pendingScene);
                StartPhase();
                // FixedUpdate runs exactly once per frame here. Unity runs it once per fixed
                // timestep (0.02 s by default), so a Unity frame can see none, one or several
                // FixedUpdate calls.
                Phase(FixedUpdate);
                Phase(Update);
                RunCoroutines(false);
                RunInvokes();
                // Hooks such as the colliders' trigger update run here, after Update. Unity
                // handles trigger contacts in its physics step right after FixedUpdate, before
                // Update.
                if (FrameHooks != null)
                {
                    foreach (Action hook in FrameHooks.GetInvocationList())
                    {
                        try { hook(); }
                        catch (Exception e) { LogException(hook.Method.DeclaringType.Name, hook.Method.Name, e); }
                    }
                }
                Phase(LateUpdate);
                RunCoroutines(true);
            }
            finally
            {
                frameDepth--;
            }
            EndSection();
        }

        /// <summary>Steps for that much unscaled time.</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < n; i++) Step();
        }

        /// <summary>An active scene object by name, or by path "a/b/c" (the first segment may be any active object).</summary>
        public static GameObject Find(string nameOrPath)
        {
            if (string.IsNullOrEmpty(nameOrPath)) return null;
            bool rootOnly = nameOrPath.StartsWith("/");
            string[] parts = nameOrPath.TrimStart('/').Split('/');
            foreach (GameObject go in Live())
            {
                if (go.name != parts[0] || (rootOnly && go.transform.m_parent != null)) continue;
                GameObject found = Walk(go, parts, 1);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Walk(GameObject go, string[] parts, int i)
        {
            if (i == parts.Length) return go;
            foreach (Transform c in go.transform.children.ToArray())
            {
                if (c.m_go.name != parts[i] || !c.m_go.m_active) continue;
                GameObject found = Walk(c.m_go, parts, i + 1);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Empties the scene (DontDestroyOnLoad objects too), Invokes, coroutines, clock, Random seed, PlayerPrefs cache and pointer.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToArray()) MarkDestroyed(go);
            scene.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingScene = null;
            pointer = null;
            LoadedScene = "";
            prefabDepth = deferDepth = frameDepth = 0;
            Time.Reset();
            Random.InitState(DefaultSeed);
            PlayerPrefs.ResetCache();
            Errors.Clear();
        }

        /// <summary>Builds a prefab asset: every GameObject made while build runs is an asset (not in the scene, no messages).</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            prefabDepth++;
            try
            {
                GameObject root = new GameObject(name);
                build?.Invoke(root);
                return root;
            }
            finally
            {
                prefabDepth--;
            }
        }

        // ---------- 指针 ----------

        class PointerState
        {
            public PointerEventData data;
            public GameObject target;
            public float moved;
            public bool dragging;
        }

        /// <summary>Pointer down at go's screen point (its transform.position x/y).</summary>
        public static void Press(GameObject go)
        {
            Check(go, "Press");
            if (pointer != null) throw new InvalidOperationException("Press: the pointer is already pressed (call Release first)");
            // No raycast is made: the pressed target is go itself, wherever other objects lie.
            // Unity's input module picks whatever is under the pointer position instead.
            Vector2 pos = go.transform.position;
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.position = pos;
            pointer = new PointerState { data = data, target = go };
            Section(() =>
            {
                GameObject down = HandlerObject<IPointerDownHandler>(go);
                data.pointerPress = down != null ? down : HandlerObject<IPointerClickHandler>(go);
                data.pointerDrag = HandlerObject<IDragHandler>(go);
                if (down != null) Dispatch<IPointerDownHandler>(down, h => h.OnPointerDown(data));
            });
        }

        /// <summary>Moves the held pointer by pixels and sends OnBeginDrag (first move) and OnDrag.</summary>
        public static void Move(float dx, float dy)
        {
            if (pointer == null) throw new InvalidOperationException("Move: no pointer is pressed");
            PointerState p = pointer;
            Section(() =>
            {
                p.data.delta = new Vector2(dx, dy);
                p.data.position += p.data.delta;
                p.moved += p.data.delta.magnitude;
                if (p.data.pointerDrag == null) return;
                // The drag begins on the first move of any size. Unity's input module holds
                // OnBeginDrag back until the pointer has moved past the event system's drag
                // threshold.
                if (!p.dragging)
                {
                    p.dragging = true;
                    Dispatch<IBeginDragHandler>(p.data.pointerDrag, h => h.OnBeginDrag(p.data));
                }
                Dispatch<IDragHandler>(p.data.pointerDrag, h => h.OnDrag(p.data));
            });
        }

        /// <summary>OnPointerUp, OnPointerClick (moved less than 10 px), OnEndDrag.</summary>
        public static void Release()
        {
            if (pointer == null) throw new InvalidOperationException("Release: no pointer is pressed");
            PointerState p = pointer;
            pointer = null;
            Section(() =>
            {
                p.data.delta = Vector2.zero;
                if (p.data.pointerPress != null) Dispatch<IPointerUpHandler>(p.data.pointerPress, h => h.OnPointerUp(p.data));
                // The click is decided by the total path length on the object pressed, not by
                // raycasting the release point as Unity does. For example, moving 6 px right and
                // then 6 px left adds up to 12, so no click is sent even though the pointer ends
                // where it started.
                if (p.moved < 10 && p.target != null)
                {
                    GameObject click = HandlerObject<IPointerClickHandler>(p.target);
                    if (click != null) Dispatch<IPointerClickHandler>(click, h => h.OnPointerClick(p.data));
                }
                if (p.dragging && p.data.pointerDrag != null) Dispatch<IEndDragHandler>(p.data.pointerDrag, h => h.OnEndDrag(p.data));
                p.data.pointerPress = null;
                p.data.pointerDrag = null;
            });
        }

        /// <summary>Press + Release.</summary>
        public static void Click(GameObject go)
        {
            Press(go);
            Release();
        }

        static void Check(GameObject go, string what)
        {
            if (go == null) throw new InvalidOperationException(what + ": the object is null or destroyed");
            if (go.isAsset) throw new InvalidOperationException(what + ": '" + go.name + "' is a prefab asset, not a scene object");
            if (!go.activeInHierarchy) throw new InvalidOperationException(what + ": '" + go.name + "' is not active");
        }

        static bool Handles<T>(Component c) where T : class
        {
            return c is T && !c.destroyed && (!(c is Behaviour b) || b.isActiveAndEnabled);
        }

        // 自己或最近的父物体中有 T 处理者的那个
        static GameObject HandlerObject<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.m_parent)
            {
                foreach (Component c in t.m_go.components)
                {
                    if (Handles<T>(c)) return t.m_go;
                }
            }
            return null;
        }

        static void Dispatch<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!Handles<T>(c)) continue;
                try { call(c as T); }
                catch (Exception e) { LogException(c.GetType().Name, "On" + typeof(T).Name.Substring(1).Replace("Handler", ""), e); }
            }
        }

        // 帧外的事件处理 (点击, 直接加载场景) 也像帧内一样: 销毁和加载场景在结束时才做
        static void Section(Action a)
        {
            frameDepth++;
            try { a(); }
            finally { frameDepth--; }
            EndSection();
        }

        static void EndSection()
        {
            if (frameDepth > 0) return;
            frameDepth++;
            try
            {
                for (int guard = 0; guard < 10; guard++)
                {
                    FlushDestroys();
                    if (pendingScene == null) break;
                    LoadNow(pendingScene);
                }
            }
            finally
            {
                frameDepth--;
            }
        }

        // ---------- 场景 ----------

        internal static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        internal static void LoadScene(string name)
        {
            if (name == null || !scenes.ContainsKey(name))
            {
                Error("Scene '" + name + "' couldn't be loaded because it has not been registered");
                return;
            }
            pendingScene = name;
            // Outside a frame the load finishes before LoadScene returns, and inside a frame it
            // finishes at that frame's end. Unity finishes a LoadScene call only in the next
            // frame.
            if (frameDepth == 0) EndSection();
        }

        static void LoadNow(string name)
        {
            pendingScene = null;
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.destroyed && go.transform.m_parent == null && !go.keepOnLoad) DestroyNow(go);
            }
            LoadedScene = name;
            deferDepth++;
            try { scenes[name](); }
            catch (Exception e) { LogException("Scene", name, e); }
            finally { deferDepth--; }
            if (deferDepth > 0) return;
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy) WakeObject(go);
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c) go = c.m_go;
            if ((object)go != null) go.transform.root.m_go.keepOnLoad = true;
        }

        // ---------- 物体登记与查找 ----------

        internal static void Register(GameObject go) { scene.Add(go); }

        // 场景中活动的物体 (创建顺序)
        internal static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in scene.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy) yield return go;
            }
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in Live())
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        // ---------- 生命周期 ----------

        static bool Alive(GameObject go) { return !go.isAsset && !go.destroyed && go.activeInHierarchy; }

        internal static void Added(Component c)
        {
            if (deferDepth == 0 && Alive(c.m_go)) Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Life(c, Awake);
            }
            if (!c.destroyed && !c.onEnableCalled && c.IsEnabled && Alive(c.m_go))
            {
                startPending = true;
                c.onEnableCalled = true;
                Life(c, OnEnable);
            }
        }

        static void WakeObject(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (Alive(go)) Wake(c);
            }
        }

        static void WakeTree(GameObject root)
        {
            foreach (GameObject go in new List<GameObject>(root.Tree(false))) WakeObject(go);
        }

        static void SleepTree(GameObject root)
        {
            foreach (GameObject go in new List<GameObject>(root.Tree(true)))
            {
                foreach (Component c in go.components.ToArray()) Sleep(c);
            }
        }

        static void Sleep(Component c)
        {
            if (c is MonoBehaviour mb) StopCoroutines(mb);
            if (!c.onEnableCalled) return;
            c.onEnableCalled = false;
            Life(c, OnDisable);
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || go.destroyed || deferDepth > 0 && !wasActive) return;
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) WakeTree(go);
            else SleepTree(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_go == null || b.destroyed) return;
            if (b.m_enabled)
            {
                if (deferDepth == 0 && Alive(b.m_go)) Wake(b);
            }
            else if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Life(b, OnDisable);
            }
        }

        static void StartPhase()
        {
            for (int round = 0; round < 10 && startPending; round++)
            {
                startPending = false;
                foreach (GameObject go in scene.ToArray())
                {
                    if (!Alive(go)) continue;
                    List<Component> list = go.components;
                    for (int i = 0; i < list.Count; i++)
                    {
                        Component c = list[i];
                        if (c.started || !c.awoken || c.destroyed || !c.IsEnabled || !Alive(go)) continue;
                        c.started = true;
                        object r = Life(c, Start);
                        if (r is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine, "Start");
                    }
                }
            }
        }

        static void Phase(int message)
        {
            if (!declared[message]) return;
            foreach (GameObject go in scene.ToArray())
            {
                if (!Alive(go)) continue;
                List<Component> list = go.components;
                for (int i = 0; i < list.Count; i++)
                {
                    Component c = list[i];
                    if (!c.started || c.destroyed || !c.IsEnabled || !Alive(go)) continue;
                    Life(c, message);
                }
            }
        }

        // ---------- 消息 (按名字, 任何可见性, 最近的声明) ----------

        internal class Msg
        {
            public MethodInfo method;
            public int parameters;
            public Func<Component, object> fast;
        }

        const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5, OnDisable = 6, OnDestroy = 7;
        static readonly string[] lifeNames = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy" };
        static readonly Dictionary<(Type, string), Msg> messageCache = new Dictionary<(Type, string), Msg>();
        static readonly Dictionary<Type, Msg[]> lifeCache = new Dictionary<Type, Msg[]>();
        static readonly bool[] declared = new bool[lifeNames.Length];
        static bool startPending;

        internal static Msg Lookup(Type type, string name)
        {
            if (messageCache.TryGetValue((type, name), out Msg found)) return found;
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n > 1) continue;
                    if (found == null || found.parameters > n) found = new Msg { method = m, parameters = n };
                }
            }
            if (found != null && found.parameters == 0)
            {
                // 编译成委托, 每帧调用快一些
                ParameterExpression p = Expression.Parameter(typeof(Component));
                Expression call = Expression.Call(Expression.Convert(p, found.method.DeclaringType), found.method);
                Expression body = found.method.ReturnType == typeof(void)
                    ? Expression.Block(call, Expression.Constant(null))
                    : (Expression)Expression.Convert(call, typeof(object));
                found.fast = Expression.Lambda<Func<Component, object>>(body, p).Compile();
            }
            messageCache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the message on c if its class declares it; returns the method's result.</summary>
        internal static object Message(Component c, string name, object value)
        {
            Msg m = Lookup(c.GetType(), name);
            return m == null ? null : Call(c, m, value);
        }

        // 生命周期消息: 只认无参数的方法
        static object Life(Component c, int which)
        {
            Msg[] life = c.life;
            if (life == null)
            {
                Type type = c.GetType();
                if (!lifeCache.TryGetValue(type, out life))
                {
                    life = new Msg[lifeNames.Length];
                    for (int i = 0; i < life.Length; i++)
                    {
                        Msg m = Lookup(type, lifeNames[i]);
                        life[i] = m != null && m.parameters == 0 ? m : null;
                        declared[i] |= life[i] != null;
                    }
                    lifeCache[type] = life;
                }
                c.life = life;
            }
            return life[which] == null ? null : Call(c, life[which], null);
        }

        internal static object Call(Component c, Msg m, object value)
        {
            try
            {
                if (m.fast != null) return m.fast(c);
                return m.method.Invoke(c, m.parameters == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                LogException(c.GetType().Name, m.method.Name, e.InnerException);
            }
            catch (Exception e)
            {
                LogException(c.GetType().Name, m.method.Name, e);
            }
            return null;
        }

        internal static void LogException(string type, string method, Exception e)
        {
            string at = "";
            if (e.StackTrace != null)
            {
                string first = e.StackTrace.Split('\n')[0].Trim();
                at = " (" + first + ")";
            }
            Error(e.GetType().Name + " in " + type + "." + method + ": " + e.Message + at);
        }

        internal static void Error(string line)
        {
            Errors.Add(line);
            Debug.LogError(line);
        }

        // ---------- Destroy ----------

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) timedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
            else if (frameDepth > 0) pendingDestroy.Add(obj);
            else DestroyNow(obj);
        }

        static void FlushDestroys()
        {
            for (int i = 0; i < timedDestroy.Count; i++)
            {
                if (timedDestroy[i].Value > Time.now + 1e-6) continue;
                pendingDestroy.Add(timedDestroy[i].Key);
                timedDestroy.RemoveAt(i--);
            }
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>(go.Tree(true));
                if (!go.isAsset)
                {
                    foreach (GameObject g in tree)
                    {
                        foreach (Component c in g.components.ToArray()) Sleep(c);
                    }
                    foreach (GameObject g in tree)
                    {
                        foreach (Component c in g.components.ToArray())
                        {
                            if (c.awoken && !c.destroyed) Life(c, OnDestroy);
                        }
                    }
                }
                Transform p = go.transform.m_parent;
                if (p != null) p.children.Remove(go.transform);
                go.transform.m_parent = null;
                foreach (GameObject g in tree) MarkDestroyed(g);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                Sleep(c);
                if (c.awoken && !c.m_go.isAsset) Life(c, OnDestroy);
                c.destroyed = true;
                c.m_go.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            scene.Remove(go);
        }

        // ---------- Invoke ----------

        class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;
            public bool done;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.now + Math.Max(0, time), repeat = repeat });
        }

        static void RunInvokes()
        {
            List<InvokeEntry> due = new List<InvokeEntry>();
            foreach (InvokeEntry e in invokes)
            {
                if (e.due <= Time.now + 1e-6) due.Add(e);
            }
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (InvokeEntry e in due)
            {
                if (e.done) continue;
                if (e.target == null)
                {
                    e.done = true;
                    continue;
                }
                if (e.repeat > 0) e.due += e.repeat;
                else e.done = true;
                Msg m = Lookup(e.target.GetType(), e.method);
                if (m == null || m.parameters != 0)
                {
                    e.done = true;
                    Error("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                Call(e.target, m, null);
            }
            invokes.RemoveAll(e => e.done);
        }

        // ---------- 协程 ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (owner.m_go.isAsset || !owner.m_go.activeInHierarchy || owner.destroyed)
            {
                Error("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, method = method ?? "coroutine" };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if ((object)co.owner == owner) co.done = true;
            }
        }

        static void Advance(Coroutine co)
        {
            co.resumeAt = -1;
            co.waitFor = null;
            co.endOfFrame = false;
            co.frame = Time.frameCount;
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(co.owner.GetType().Name, co.method, e);
                    co.done = true;
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner)
                {
                    co.stack.Push(inner);
                    continue;
                }
                if (y is WaitForSeconds w) co.resumeAt = Time.now + w.seconds;
                else if (y is Coroutine other) co.waitFor = other;
                else if (y is WaitForEndOfFrame) co.endOfFrame = true;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner == null)
                {
                    co.done = true;
                    continue;
                }
                if (co.endOfFrame != endOfFrame) continue;
                bool ready;
                if (co.waitFor != null) ready = co.waitFor.done;
                else if (co.resumeAt >= 0) ready = Time.now >= co.resumeAt - 1e-6;
                else ready = endOfFrame || co.frame < Time.frameCount;
                if (ready) Advance(co);
            }
            // 等待的协程结束了: 同一帧里继续
            for (bool again = true; again;)
            {
                again = false;
                foreach (Coroutine co in coroutines.ToArray())
                {
                    if (co.done || co.waitFor == null || !co.waitFor.done) continue;
                    Advance(co);
                    again = true;
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---------- Instantiate ----------

        internal static Object Copy(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject;
            if ((object)src == null && original is Component comp) src = comp.m_go;
            if ((object)src == null)
            {
                Object clone = original.Clone();
                clone.name = original.name + "(Clone)";
                return clone;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            deferDepth++;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component from) Copier.CopyFields(from, (Component)pair.Value, map);
                }
                Transform t = copy.transform;
                if (parent != null) t.SetParent(parent, false);
                if (parent == null || worldStays)
                {
                    t.position = src.transform.position;
                    t.rotation = src.transform.rotation;
                }
                if (position.HasValue) t.position = position.Value;
                if (rotation.HasValue) t.rotation = rotation.Value;
            }
            finally
            {
                deferDepth--;
            }
            if (deferDepth == 0 && !copy.isAsset && copy.activeInHierarchy) WakeTree(copy);
            return (object)src == original ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_active = src.m_active;
            map[src] = go;
            if (src.transform.GetType() != typeof(Transform))
            {
                go.transform.ReplaceWith((Transform)Activator.CreateInstance(src.transform.GetType(), true));
            }
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.m_go, map);
                cc.transform.m_parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }
    }
}
