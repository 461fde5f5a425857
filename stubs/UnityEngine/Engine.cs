// Plain stand-in for the Unity engine: the scene's objects and the frame loop that calls the
// scripts' magic methods (Awake, Start, FixedUpdate, Update, LateUpdate, OnPreCull, OnGUI), with
// Invoke and Destroy timers and level loads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<string> events = new List<string>();
        internal static readonly List<Exception> errors = new List<Exception>();
        internal static object pendingLevel;

        internal static void Record(string e) { events.Add(e); }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        // Calls a magic method by name; like Unity, an exception in one script is logged and the
        // frame goes on.
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                errors.Add(e.InnerException);
                Console.WriteLine(e.InnerException);
            }
        }

        // The components of type T on the active objects of the scene.
        internal static List<T> Live<T>() where T : Component
        {
            return objects.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            if (b is MonoBehaviour mb)
            {
                Call(mb, "Awake");
                if (b.enabled && !b.destroyed) Call(mb, "OnEnable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb) Call(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Disable(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && b.enabled) Call(b, "OnDisable");
        }

        // Wakes or disables the behaviours under go when its activeInHierarchy changed.
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            Propagate(go, now);
        }

        static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
                if (active)
                {
                    if (c is Behaviour b && b.awoken) { if (b.enabled) EnabledChanged(b); }
                    else Awaken(c);
                }
                else Disable(c);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Propagate(child.gameObject, active);
        }

        internal static List<MonoBehaviour> Running()
        {
            return Live<MonoBehaviour>().Where(b => b.enabled && b.awoken).ToList();
        }

        static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Running().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in pending)
                    if (b.enabled && b.gameObject.activeInHierarchy) // else it starts once running again
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour b in Running())
                if (b && b.enabled && b.started && b.gameObject.activeInHierarchy) Call(b, name);
        }

        internal static void Frame()
        {
            Time.Advance();
            RunStarts();
            // FixedUpdate runs exactly once per frame here whenever time is not stopped; Unity
            // runs it zero, one or several times per frame to keep a fixed timestep.
            if (Time.timeScale > 0)
            {
                CallAll("FixedUpdate");
                Physics.Step();
            }
            CallAll("Update");
            RunInvokes();
            CallAll("LateUpdate");
            foreach (Camera cam in Camera.Active())
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
                    Call(b, "OnPreCull");
            GUI.BeginPass();
            foreach (MonoBehaviour b in Running())
                if (b && b.enabled && b.started)
                {
                    GUI.BeginCall();
                    Call(b, "OnGUI");
                }
            GUI.EndPass();
            RunDestroys();
            LoadPendingLevel();
            Input.EndFrame();
        }

        internal static void ScheduleInvoke(MonoBehaviour b, string method, float t)
        {
            invokes.Add((b, method, Time.exactTime + t));
        }

        internal static void CancelInvoke(MonoBehaviour b, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, b) && i.method == method);
        }

        static void RunInvokes()
        {
            var due = invokes.Where(i => i.due <= Time.exactTime + 1e-9).OrderBy(i => i.due).ToList();
            foreach (var i in due)
            {
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method);
            }
        }

        internal static void ScheduleDestroy(Object o, float t) { destroys.Add((o, Time.exactTime + t)); }

        static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.exactTime + 1e-9).ToList())
            {
                destroys.Remove(d);
                if (!d.target) continue;
                if (d.target is Component c && !(c is Transform))
                {
                    if (c.gameObject.activeInHierarchy) Disable(c);
                    c.gameObject.components.Remove(c);
                }
                d.target.DestroyNow();
            }
        }

        static void LoadPendingLevel()
        {
            if (pendingLevel == null) return;
            object level = pendingLevel;
            pendingLevel = null;
            Clear();
            // A name that is not in the level list still clears the scene and gives index -1 here;
            // Unity logs an error and keeps the current scene.
            int index = level is int i ? i : Application.levels.IndexOf((string)level);
            Application.loadedLevel = index;
            Application.loadedLevelName = level is string s ? s : index >= 0 && index < Application.levels.Count ? Application.levels[index] : "";
            Record("LoadLevel " + Application.loadedLevelName);
            EngineHost.SceneBuilder?.Invoke(Application.loadedLevelName);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToList())
                if (go && go.transform.parent == null) go.DestroyNow();
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
        }
    }
}
