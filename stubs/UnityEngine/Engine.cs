// Stand-in for the Unity engine's player loop: loads a scene, sends the scripts' messages, runs
// coroutines, the physics steps and the tweens, frame by frame. The host (example/) calls Frame or Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's GameObject.Find, which returns only active objects, this lookup gives the
    /// first object of that name whether or not it is active.
    /// </summary>
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator it; public double until; public long frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(double at, Action act)> later = new List<(double, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now, unscaled, fixedTime;
        static long frame;
        static bool loading;
        internal static int? sceneToLoad;

        /// <summary>The scene's objects, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static GameObject Find(string name) => objects.Find(g => g.name == name);

        /// <summary>Like a new process: no scene, no saved prefs, an empty ranking store, default settings.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); doomed.Clear(); routines.Clear(); later.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            PlayerPrefs.DeleteAll();
            NCMB.NCMBServer.Clear();
            NCMB.NCMBServer.Unreachable = false;
            Input.Reset();
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
            Application.quitCalled = false;
            Random.Source = new System.Random().Next;
            sceneToLoad = null;
            fixedTime = 0;
        }

        public static void Load(int index)
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            StopRoutines();
            loading = true;
            SceneManager.scenes[index]();
            loading = false;
            foreach (var g in objects.ToArray())
                if (g.activeInHierarchy) Wake(g);
            StartPending();
        }

        /// <summary>Runs the frames of that much time.</summary>
        public static void Run(double seconds)
        {
            for (double end = unscaled + seconds - 1e-9; unscaled < end;) Frame();
        }

        /// <summary>One frame of 1 / Application.targetFrameRate s (1/60 s while that is 0 or less).</summary>
        public static void Frame()
        {
            double dt = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60), scaled = dt * Time.timeScale;
            frame++;
            unscaled += dt;
            now += scaled;
            foreach (var l in later.ToArray())
                if (l.at <= unscaled + 1e-9) { later.Remove(l); l.act(); }
            for (fixedTime += scaled; fixedTime >= Physics.FixedDelta - 1e-9; fixedTime -= Physics.FixedDelta)
            {
                Send("FixedUpdate");
                Physics.Step(Physics.FixedDelta);
            }
            Send("Update");
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && r.frame < frame && now >= r.until - 1e-6) Step(r);
            DG.Tweening.DOTween.Advance(scaled);
            foreach (var g in doomed) Kill(g);
            doomed.Clear();
            StopRoutines();
            if (sceneToLoad is int index) { sceneToLoad = null; Load(index); }
            Input.EndFrame();
        }

        /// <summary>Runs the action on the game's thread after that many seconds of real time.</summary>
        internal static void After(double seconds, Action act) => later.Add((unscaled + seconds, act));

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator it) => Step(new Routine { owner = owner, it = it });

        static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.it.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            // Any yielded value other than WaitForSeconds just waits one frame here, while Unity
            // gives WaitForEndOfFrame, WaitForFixedUpdate and a yielded Coroutine their own
            // timing.
            r.until = r.it.Current is WaitForSeconds w ? now + w.seconds : 0;
            r.frame = frame;
            routines.Add(r);
        }

        internal static void StopRoutines() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (var c in g.transform.children) Kill(c.gameObject);
        }

        /// <summary>Awake (once) and OnEnable for an object that has become active, and its children.</summary>
        internal static void Enable(GameObject g)
        {
            if (loading || !g.activeInHierarchy) return;
            Wake(g);
            foreach (var c in g.transform.children.ToArray()) Enable(c.gameObject);
        }

        static void Wake(GameObject g)
        {
            foreach (var b in Scripts(g))
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                // OnEnable goes to every script, even one whose enabled is false, where Unity
                // calls OnEnable only on enabled behaviours.
                Call(b, "OnEnable");
            }
        }

        static void StartPending()
        {
            foreach (var g in objects.ToArray())
                foreach (var b in Scripts(g))
                    if (!b.started && b.enabled && g.activeInHierarchy) { b.started = true; Call(b, "Start"); }
        }

        static void Send(string message)
        {
            StartPending();
            foreach (var g in objects.ToArray())
                foreach (var b in Scripts(g))
                    if (b.started && b.enabled && g.activeInHierarchy) Call(b, message);
        }

        static List<MonoBehaviour> Scripts(GameObject g) => g.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);

        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void Trigger(Collider self, Collider other)
        {
            foreach (var b in Scripts(self.gameObject)) Call(b, "OnTriggerEnter", other);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
