// Stand-in for the Unity player loop (not a Unity type): keeps the scenes by build index, loads one,
// sends the script messages, runs frames at a fixed step with the plain physics of Physics.cs, holds
// keys and sends collisions. The example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Host
    {
        /// <summary>Seconds of one frame; every frame runs one fixed step of scaled time.</summary>
        public const float Step = 0.02f;

        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static int pendingScene = -1;

        public static double ScaledTime { get; private set; }
        public static double RealTime { get; private set; }
        public static long FrameCount { get; private set; }
        public static Scene ActiveScene { get; private set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>Exceptions that scripts threw; Unity logs them and goes on, and so does the host.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        /// <summary>A clean host: no objects, scenes or keys, time at zero, preferences in memory.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Kill(go);
            objects.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); keys.Clear();
            scenes.Clear(); Errors.Clear();
            pendingScene = -1; building = 0;
            ScaledTime = RealTime = 0; FrameCount = 0; QuitRequested = false;
            Time.timeScale = 1f; Time.deltaTime = 0f; GUI.enabled = true;
            ActiveScene = default(Scene);
            Physics.Reset();
            PlayerPrefs.Use(null);
            ResetStatics?.Invoke();
        }

        /// <summary>Kits that keep static state hook their reset here.</summary>
        public static event Action ResetStatics;

        public static void AddScene(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }

        /// <summary>Swaps in the scene at the build index now, keeping the objects marked DontDestroyOnLoad.</summary>
        public static void LoadScene(int buildIndex)
        {
            if (!scenes.TryGetValue(buildIndex, out var scene))
                throw new ArgumentException("no scene at build index " + buildIndex);
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            ActiveScene = new Scene(scene.name, buildIndex);
            building++;
            try { scene.build(); }
            finally { building--; }
            foreach (var go in objects.ToArray()) Sync(go);
        }

        internal static void RequestLoad(int buildIndex) { pendingScene = buildIndex; }

        /// <summary>Keeps a built object out of the scene, as a prefab asset is.</summary>
        public static void MakePrefab(GameObject go)
        {
            foreach (var g in Tree(go)) { g.isPrefab = true; objects.Remove(g); }
        }

        public static void HoldKey(KeyCode key) { keys.Add(key); }
        internal static bool KeyHeld(KeyCode key) { return keys.Contains(key); }

        /// <summary>Sends OnCollisionEnter with the given number of contact points to the object's scripts.</summary>
        public static void Collide(GameObject target, int contacts)
        {
            var points = new ContactPoint[contacts];
            for (int i = 0; i < contacts; i++)
                points[i] = new ContactPoint { point = target.transform.position, normal = Vector3.up };
            Send(target, "OnCollisionEnter", new Collision { contacts = points });
        }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Step);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Frame()
        {
            FrameCount++;
            RealTime += Step;
            float scaled = Step * Time.timeScale;
            ScaledTime += scaled;
            Time.deltaTime = scaled;

            foreach (var mb in Behaviours().ToList())
                if (!mb.started && mb.onEnabled && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
            if (scaled > 0f)
            {
                // FixedUpdate and the physics step run exactly once per frame here, since each
                // frame is one Step of scaled time; Unity runs FixedUpdate zero or more times per
                // frame to keep pace with its fixed timestep.
                ForEachRunning("FixedUpdate");
                Physics.Step(objects);
            }
            ForEachRunning("Update");
            foreach (var call in invokes.Where(i => i.at <= ScaledTime + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed) Guard(() => Call(call.owner, call.method));
            }
            foreach (var c in coroutines.ToList())
                if (!c.done && c.resumeFrame <= FrameCount && c.resumeAt <= ScaledTime + 1e-6) Advance(c);
            coroutines.RemoveAll(c => c.done);
            ForEachRunning("LateUpdate");

            foreach (var o in pendingDestroy.Where(o => o.destroyAt <= ScaledTime + 1e-6).ToList())
            {
                pendingDestroy.Remove(o);
                DestroyNow(o);
            }
            keys.Clear();
            if (pendingScene >= 0)
            {
                int next = pendingScene;
                pendingScene = -1;
                LoadScene(next);
            }
        }

        static void ForEachRunning(string message)
        {
            foreach (var mb in Behaviours().ToList())
                if (mb.started && mb.onEnabled && !mb.destroyed) Send(mb, message);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in objects)
                foreach (var c in go.components)
                    if (c is MonoBehaviour mb) yield return mb;
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static void Register(GameObject go)
        {
            foreach (var g in Tree(go))
                if (!objects.Contains(g)) objects.Add(g);
            Sync(go);
        }

        /// <summary>Sends Awake, OnEnable and OnDisable as the object and its children turn on and off.</summary>
        internal static void Sync(GameObject go)
        {
            if (building > 0 || go.isPrefab || go.destroyed) return;
            foreach (var g in Tree(go).ToList())
            {
                foreach (var c in g.components.ToList())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed || g.destroyed) continue;
                    bool active = g.activeInHierarchy;
                    if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                    if (mb.destroyed || g.destroyed) continue;
                    bool on = g.activeInHierarchy && mb.isEnabled;
                    if (on && !mb.onEnabled) { mb.onEnabled = true; Send(mb, "OnEnable"); }
                    else if (!on && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); }
                    if (!g.activeInHierarchy) StopAll(mb);
                }
            }
        }

        static void StopAll(MonoBehaviour mb)
        {
            foreach (var c in coroutines) if (c.owner == mb) c.done = true;
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        /// <summary>
        /// No OnDestroy message is sent to scripts on any path here; Unity calls OnDestroy on a
        /// destroyed script whose object had been active.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.active = false;
                Sync(go);
                go.active = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (var g in Tree(go).ToList()) Kill(g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Send(mb, "OnDisable"); StopAll(mb); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopAll(mb);
            }
            objects.Remove(g);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var c in coroutines) if (c.owner == owner && c.routine == routine) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.done = true; return; }
            c.resumeFrame = FrameCount + 1;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
            // IEnumerator or Coroutine included, resumes it on the next frame, whereas Unity waits
            // for a yielded coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? ScaledTime + w.seconds : 0;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add((owner, method, ScaledTime + time));
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a method of the script by name, public or not, and passes on what it throws.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            var m = Find(target.GetType(), method);
            if (m == null) throw new MissingMethodException(target.GetType().Name, method);
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>Sends a message to one script if it has the method.</summary>
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            if (Find(mb.GetType(), message) == null) return;
            Guard(() => Call(mb, message, args));
        }

        /// <summary>Sends a message to every script on the object.</summary>
        internal static void Send(GameObject go, string message, params object[] args)
        {
            if (building > 0 || go.isPrefab) return;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, message, args);
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                Errors.Add(e);
                Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }
    }
}
