// Stand-in for Unity 4's player loop, driven by the host (not a Unity type): scenes and assets, the
// frame (Start, FixedUpdate and physics, Update, Invoke, OnGUI, end-of-frame Destroy and LoadLevel),
// Awake when a behaviour becomes active, OnDestroy when it goes, input, and logging. Script messages
// are found by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Every frame lasts exactly 0.02 s of real time, so deltaTime is 0.02 times timeScale and
        /// realtimeSinceStartup grows in even steps, unlike Unity, where both follow the clock.
        /// </summary>
        const float FrameTime = 0.02f;
        const double Eps = 1e-5;

        /// <summary>Where Debug.Log, LogError and script exceptions print.</summary>
        public static Action<string> Log = Console.WriteLine;

        /// <summary>Texts drawn by GUI.Label in the last frame.</summary>
        public static List<string> GuiLabels = new List<string>();

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_scripts = new List<MonoBehaviour>();
        internal static readonly List<Camera> s_cameras = new List<Camera>();
        internal static readonly List<Collider> s_colliders = new List<Collider>();
        internal static int s_assetDepth;
        internal static string s_pendingLevel;
        static int s_holdDepth;
        static int s_frame;
        static bool s_dirty;
        static readonly List<MonoBehaviour> s_awakeQueue = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();

        /// <summary>Every live GameObject that is not an asset.</summary>
        public static IEnumerable<GameObject> SceneObjects { get { return s_objects.Where(g => !g.m_destroyed).ToList(); } }

        /// <summary>Destroys every scene object, clears time, input and GUI records, sets the data folder and the random seed.</summary>
        public static void Reset(string dataPath, int seed)
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && (object)go.transform.m_parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_objects.Clear();
            s_scripts.Clear();
            s_cameras.Clear();
            s_colliders.Clear();
            s_awakeQueue.Clear();
            s_destroys.Clear();
            s_invokes.Clear();
            s_contacts.Clear();
            s_holdDepth = 0;
            s_assetDepth = 0;
            s_pendingLevel = null;
            Time.Reset();
            Input.Reset();
            GuiLabels.Clear();
            QuitRequested = false;
            QualitySettings.s_level = 5;
            Application.s_loadedLevelName = "";
            Application.persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load();
            Random.s_rng = new System.Random(seed);
        }

        public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }

        /// <summary>Objects made while build runs are assets: no callbacks, not found, never destroyed by a load.</summary>
        public static void BuildAssets(Action build)
        {
            s_assetDepth++;
            try
            {
                build();
            }
            finally
            {
                s_assetDepth--;
            }
        }

        /// <summary>Loads a scene at once: destroys the root objects not kept by DontDestroyOnLoad, then builds it.</summary>
        public static void LoadLevel(string name)
        {
            Action build;
            if (!s_scenes.TryGetValue(name, out build))
            {
                Write("Error: Level '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in s_objects.ToArray())
            {
                if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_keep)
                {
                    DestroyNow(go);
                }
            }
            Compact();
            Application.s_loadedLevelName = name;
            Hold();
            try
            {
                build();
            }
            finally
            {
                Release();
            }
        }

        /// <summary>Runs frames for that much real time (a paused game still runs frames).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void SetTouch(float x) { Input.SetMouse(new Vector3(x, Screen.height / 2f, 0f)); }

        /// <summary>One frame of 0.02 s real time.</summary>
        public static void Frame()
        {
            s_frame++;
            Time.s_realtime += FrameTime;
            Time.s_deltaTime = FrameTime * Time.timeScale;
            Time.s_time += Time.s_deltaTime;
            Input.NextFrame();
            // Fixed steps catch up with no cap, unlike Unity, which limits the catch-up with
            // Time.maximumDeltaTime: at timeScale 3 a frame adds 0.06 s and runs three
            // FixedUpdates, and at timeScale 0 it runs none.
            while (Time.s_fixedTime + Time.fixedDeltaTime <= Time.s_time + Eps)
            {
                RunStarts();
                Time.s_fixedTime += Time.fixedDeltaTime;
                Time.s_inFixedStep = true;
                try
                {
                    KeepBodyPositions();
                    SendToAll("FixedUpdate");
                    PhysicsStep();
                }
                finally
                {
                    Time.s_inFixedStep = false;
                }
            }
            RunStarts();
            // No LateUpdate follows Update here, unlike Unity, which sends it to each running
            // script after every Update.
            SendToAll("Update");
            RunInvokes();
            GuiLabels.Clear();
            // OnGUI is sent once a frame with no event, unlike Unity, which calls it at least
            // twice a frame (layout and repaint) and again for input events.
            SendToAll("OnGUI");
            EndOfFrame();
        }

        internal static void Write(string text)
        {
            if (Log != null)
            {
                Log(text);
            }
        }

        // ---- Registration, Awake and Start ----

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour)
            {
                s_scripts.Add((MonoBehaviour)c);
                if (c.m_gameObject.activeInHierarchy)
                {
                    RequestAwake((MonoBehaviour)c);
                }
            }
            else if (c is Camera)
            {
                s_cameras.Add((Camera)c);
            }
            else if (c is Collider)
            {
                s_colliders.Add((Collider)c);
            }
        }

        /// <summary>Holds Awake calls (while a scene is built or a copy is made) until the matching Release.</summary>
        internal static void Hold() { s_holdDepth++; }

        internal static void Release()
        {
            if (--s_holdDepth > 0)
            {
                return;
            }
            MonoBehaviour[] queue = s_awakeQueue.ToArray();
            s_awakeQueue.Clear();
            foreach (MonoBehaviour b in queue)
            {
                DoAwake(b);
            }
        }

        static void RequestAwake(MonoBehaviour b)
        {
            if (s_holdDepth > 0)
            {
                s_awakeQueue.Add(b);
            }
            else
            {
                DoAwake(b);
            }
        }

        static void DoAwake(MonoBehaviour b)
        {
            if (b.m_awoken || b.m_destroyed || b.m_gameObject.m_asset || !b.m_gameObject.activeInHierarchy)
            {
                return;
            }
            b.m_awoken = true;
            Call(b, "Awake", null);
        }

        /// <summary>Awakes the not yet awoken behaviours of an active object and its active children.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (!go.m_active || go.m_asset || go.m_destroyed)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour && !((MonoBehaviour)c).m_awoken)
                {
                    RequestAwake((MonoBehaviour)c);
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                AwakeTree(child.m_gameObject);
            }
        }

        /// <summary>
        /// Enabling or disabling a behaviour or its object sends no OnEnable or OnDisable here,
        /// unlike Unity.
        /// </summary>
        static bool Runs(MonoBehaviour b)
        {
            return !b.m_destroyed && b.m_enabled && b.m_gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in s_scripts.ToArray())
            {
                if (!b.m_started && b.m_awoken && Runs(b))
                {
                    b.m_started = true;
                    Call(b, "Start", null);
                }
            }
        }

        static void SendToAll(string message)
        {
            foreach (MonoBehaviour b in s_scripts.ToArray())
            {
                if (b.m_started && Runs(b))
                {
                    Call(b, message, null);
                }
            }
        }

        // ---- Messages found by name ----

        class Message
        {
            public MethodInfo method;
            public bool takesArgument;
        }

        static readonly Dictionary<Type, Dictionary<string, Message>> s_methods = new Dictionary<Type, Dictionary<string, Message>>();

        /// <summary>An instance method with that name and at most one parameter, private ones and base classes included.</summary>
        static Message FindMethod(Type type, string name)
        {
            Dictionary<string, Message> byName;
            if (!s_methods.TryGetValue(type, out byName))
            {
                s_methods[type] = byName = new Dictionary<string, Message>();
            }
            Message found;
            if (byName.TryGetValue(name, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        found = new Message { method = m, takesArgument = m.GetParameters().Length == 1 };
                        break;
                    }
                }
            }
            byName[name] = found;
            return found;
        }

        /// <summary>Calls the named method if the script has it; an exception is logged and the frame goes on.</summary>
        static bool Call(MonoBehaviour b, string name, object arg)
        {
            Message m = FindMethod(b.GetType(), name);
            if (m == null)
            {
                return false;
            }
            try
            {
                m.method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.takesArgument ? new object[] { arg } : null, null);
            }
            catch (Exception e)
            {
                Write(e.GetType().Name + ": " + e.Message + " (in " + b.GetType().Name + "." + name + ")\n" + e.StackTrace);
            }
            return true;
        }

        /// <summary>A message to every behaviour of the object, enabled or not (as Unity's physics messages).</summary>
        static void SendMessage(GameObject go, string name, object arg)
        {
            for (int i = 0; i < go.m_components.Count; i++)
            {
                MonoBehaviour b = go.m_components[i] as MonoBehaviour;
                if ((object)b != null && !b.m_destroyed)
                {
                    Call(b, name, arg);
                }
            }
        }

        // ---- Invoke ----

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float rate;
            public int frame;
            public bool called;
            public bool dead;
        }

        static readonly List<Invocation> s_invokes = new List<Invocation>();

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float rate)
        {
            if (b.m_destroyed || (object)b.m_gameObject == null || b.m_gameObject.m_asset)
            {
                return;
            }
            double now = Time.s_inFixedStep ? Time.s_fixedTime : Time.s_time;
            s_invokes.Add(new Invocation { target = b, method = method, time = now + time, rate = rate, frame = s_frame });
        }

        internal static void CancelInvokes(MonoBehaviour b, string method)
        {
            foreach (Invocation i in s_invokes)
            {
                if (ReferenceEquals(i.target, b) && i.method == method)
                {
                    i.dead = true;
                }
            }
        }

        /// <summary>
        /// Every due call runs, earliest first; a repeating one whose rate is below a frame runs as often as its
        /// time says. A call made with no delay waits for the next frame.
        /// </summary>
        static void RunInvokes()
        {
            while (true)
            {
                List<Invocation> due = s_invokes
                    .Where(i => !i.dead && i.time <= Time.s_time + Eps && (i.called || i.frame != s_frame))
                    .OrderBy(i => i.time).ToList();
                if (due.Count == 0)
                {
                    break;
                }
                foreach (Invocation next in due)
                {
                    if (next.dead || next.target.m_destroyed)
                    {
                        next.dead = true;
                        continue;
                    }
                    next.called = true;
                    if (next.rate > 0f)
                    {
                        next.time += next.rate;
                    }
                    else
                    {
                        next.dead = true;
                    }
                    if (!Call(next.target, next.method, null))
                    {
                        Write("Error: Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
                    }
                }
            }
            s_invokes.RemoveAll(i => i.dead || i.target.m_destroyed);
        }

        // ---- Destroy and end of frame ----

        internal static void DestroyLater(Object obj, float delay)
        {
            s_destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            s_dirty = true;
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                go.m_transform.SetParentRaw(null);
                MarkDestroyed(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                if ((object)c.m_gameObject != null)
                {
                    c.m_gameObject.m_components.Remove(c);
                }
                c.m_destroyed = true;
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        /// <summary>Marks the tree destroyed; its awoken behaviours get OnDestroy.</summary>
        static void MarkDestroyed(GameObject go)
        {
            go.m_destroyed = true;
            foreach (Component c in go.m_components.ToArray())
            {
                c.m_destroyed = true;
                if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken)
                {
                    Call((MonoBehaviour)c, "OnDestroy", null);
                }
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                MarkDestroyed(child.m_gameObject);
            }
        }

        static void EndOfFrame()
        {
            if (s_destroys.Count > 0)
            {
                KeyValuePair<Object, double>[] due = s_destroys.Where(d => d.Value <= Time.s_time + Eps).ToArray();
                s_destroys.RemoveAll(d => d.Value <= Time.s_time + Eps);
                foreach (KeyValuePair<Object, double> d in due)
                {
                    DestroyNow(d.Key);
                }
            }
            if (s_pendingLevel != null)
            {
                string level = s_pendingLevel;
                s_pendingLevel = null;
                LoadLevel(level);
            }
            Compact();
        }

        /// <summary>Drops destroyed objects from the engine's lists.</summary>
        static void Compact()
        {
            if (!s_dirty)
            {
                return;
            }
            s_dirty = false;
            s_objects.RemoveAll(o => o.m_destroyed);
            s_scripts.RemoveAll(o => o.m_destroyed);
            s_cameras.RemoveAll(o => o.m_destroyed);
            s_colliders.RemoveAll(o => o.m_destroyed);
            s_invokes.RemoveAll(i => i.target.m_destroyed);
        }
    }
}
