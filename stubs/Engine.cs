// Stand-in for the Unity engine's player loop: the life cycle messages, SendMessage's calls,
// coroutines, destroys and level loads. Engine.Frame is the stand-in's own entry, not Unity's:
// the host calls it to run one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // The stand-in's own: runs one frame of the given seconds of unscaled time.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.elapsed += Time.deltaTime;
            List<MonoBehaviour> running = GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in running)
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in running) if (Live(b)) Call(b, "Update");
            // FixedUpdate runs exactly once per frame, after Update and with the same deltaTime.
            // Unity instead runs it at a fixed step, zero or more times, before Update.
            foreach (MonoBehaviour b in running) if (Live(b)) Call(b, "FixedUpdate");
            foreach (Coroutine c in coroutines.ToArray()) if (!c.stopped && c.Ready) Step(c);
            coroutines.RemoveAll(c => c.stopped);
            foreach (Object o in pendingDestroys.ToArray()) DestroyNow(o);
            pendingDestroys.Clear();
            if (Application.loading)
            {
                Application.loading = false;
                // A load here only destroys the root objects not marked to be kept, at the end of
                // the frame, and brings in no scene objects. Unity also loads the new scene; here
                // the host builds it.
                foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(g);
            }
        }

        static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        // Calls a message by name, public or not, with no argument or one; an IEnumerator result
        // is started as a coroutine. False when the behaviour has no such method.
        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
                methods[(b.GetType(), name)] = m = b.GetType()
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) b.StartCoroutine(routine);
            return true;
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        // Runs a change to the hierarchy, then Awake/OnEnable or OnDisable on each object whose
        // activeInHierarchy it changed; an object that goes inactive loses its coroutines.
        internal static void Change(GameObject root, Action change)
        {
            List<GameObject> tree = root.Tree();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i]) foreach (Component c in tree[i].components.ToArray()) Wake(c);
                if (!now && before[i]) foreach (Component c in tree[i].components.ToArray()) Sleep(c);
            }
        }

        static void Sleep(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && b.enabled) Call(b, "OnDisable");
            foreach (Coroutine co in coroutines.Where(co => co.owner == c)) co.stopped = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                Change(g, () => g.activeSelfValue = false);
                foreach (GameObject t in g.Tree())
                {
                    t.destroyed = true;
                    GameObject.all.Remove(t);
                }
                g.transform.Link(null);
            }
            else if (o is Component c)
            {
                if (c.gameObject.activeInHierarchy) Sleep(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Step(Coroutine c)
        {
            c.waitFor = null;
            c.resumeAt = Time.elapsed;
            if (!c.routine.MoveNext())
            {
                c.stopped = true;
                return;
            }
            object current = c.routine.Current;
            if (current is WaitForSeconds wait) c.resumeAt = Time.elapsed + wait.seconds;
            else if (current is IEnumerator nested) c.waitFor = c.owner.StartCoroutine(nested);
            else if (current is Coroutine other) c.waitFor = other;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped;
        internal Coroutine waitFor;
        internal double resumeAt;
        internal bool Ready { get { return waitFor != null ? waitFor.stopped : Time.elapsed >= resumeAt - 1e-4; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
