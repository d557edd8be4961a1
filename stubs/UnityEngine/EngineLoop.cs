// The engine stand-in's own frame loop (not a Unity API): advances Time, runs Start/Update/OnGUI, Invokes, coroutines, destroys, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each Step moves Time on by one frame and then, in order: advances scene loads, starts
    /// behaviours that became ready, calls Update, fires due Invokes, resumes coroutines whose wait
    /// is over, runs OnGUI and carries out due destroys. Starting is repeated for up to ten rounds,
    /// so behaviours that a Start enables also start that frame. Run(seconds) steps at a fixed 30
    /// frames a second, so 1 second gives 30 steps.
    /// </summary>
    public static class EngineLoop
    {
        internal sealed class Invocation { public MonoBehaviour owner; public string name; public float due; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<int, (string name, string prefab)> scenes = new Dictionary<int, (string, string)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();

        public static event Action<int> SceneLoaded;
        internal static void RaiseSceneLoaded(int index) => SceneLoaded?.Invoke(index);

        // Live root objects (active and inactive) in creation order.
        public static IEnumerable<GameObject> Roots => objects.Where(o => !o.destroyed && o.transform.parent == null).ToArray();

        public static void RegisterScene(int index, string name, string prefab) => scenes[index] = (name, prefab);

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Ceiling(seconds * 30 - 1e-4); i < n; i++) Step(1f / 30);
        }

        public static void Step(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            foreach (AsyncOperation op in loads.ToArray()) op.Advance();
            for (int round = 0; round < 10; round++)
            {
                var pending = behaviours.Where(b => !b.started && b.awoken && !b.destroyed && b.enabledSelf && b.go.activeInHierarchy).ToArray();
                if (pending.Length == 0) break;
                foreach (MonoBehaviour b in pending) if (!b.started && !b.destroyed) { b.started = true; b.Call("Start"); }
            }
            Broadcast("Update");
            foreach (Invocation i in invokes.ToArray())
                if (i.due <= Time.time && invokes.Remove(i) && i.owner) i.owner.Call(i.name);
            foreach (Coroutine c in coroutines.ToArray()) if (!c.done && Ready(c)) Resume(c);
            GUILayout.BeginFrame();
            Broadcast("OnGUI");
            for (int round = 0; round < 10; round++)
            {
                var due = destroys.Where(d => d.due <= Time.time).ToArray();
                if (due.Length == 0) break;
                destroys.RemoveAll(d => d.due <= Time.time);
                foreach (var d in due) if (d.obj) d.obj.DestroyNow();
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.enabledSelf && b.go.activeInHierarchy) b.Call(message);
        }

        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, Time.time + delay));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.go.running)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, name);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (which(c)) { c.done = true; coroutines.Remove(c); }
        }

        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds _ => Time.frameCount > c.waitFrame && Time.time >= c.resumeAt,
            Coroutine sub => sub.done,
            IEngineWait w => !w.keepWaiting,
            _ => Time.frameCount > c.waitFrame,
        };

        static void Resume(Coroutine c)
        {
            while (!c.done)
            {
                if (!c.owner || !c.owner.go.running) { StopCoroutines(x => x == c); return; }
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (c.done) return;
                if (!more)
                {
                    c.done = true;
                    coroutines.Remove(c);
                    if (c.waiters != null) foreach (Coroutine w in c.waiters) if (w.wait == c) Resume(w);
                    return;
                }
                object y = c.routine.Current;
                c.waitFrame = Time.frameCount;
                if (y is WaitForSeconds s) c.resumeAt = Time.time + s.seconds;
                if (y is IEnumerator e2) y = StartCoroutine(c.owner, e2, null);
                c.wait = y;
                if (!(y is Coroutine sub)) return;
                if (!sub.done) { (sub.waiters ??= new List<Coroutine>()).Add(c); return; }
            }
        }

        // For tests: destroys everything and resets time, prefs, scenes, coroutines.
        public static void Reset()
        {
            foreach (GameObject root in Roots) root.DestroyNow();
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); loads.Clear(); scenes.Clear(); destroys.Clear();
            SceneLoaded = null;
            Time.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
            Resources.cache.Clear();
        }
    }
}
