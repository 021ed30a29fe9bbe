// Stand-in for the Unity engine's player loop: the object list, the life cycle (Awake, OnEnable,
// Start, FixedUpdate, Update, OnDisable), Invoke, coroutines, SendMessage and Destroy at the end
// of the frame. Host (at the bottom) is the host's side: it runs frames and clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public object wait; public float resumeAt; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static bool loading;
        static int frameCount;

        const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Calls a script method, logging an exception the way Unity does instead of stopping.</summary>
        internal static void Call(MonoBehaviour mb, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Stubs.Host.Errors.Add(e.InnerException);
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + mb.GetType().Name + "." + method.Name + ")");
            }
        }

        static MethodInfo Find(Type type, string name, int parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Methods | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m != null) Call(mb, m, null);
        }

        internal static int Send(GameObject go, string name, object value)
        {
            int received = 0;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                MethodInfo m = Find(mb.GetType(), name, 1);
                if (m != null)
                {
                    Call(mb, m, new[] { Convert(value, m.GetParameters()[0].ParameterType) });
                    received++;
                }
                else if ((m = Find(mb.GetType(), name, 0)) != null)
                {
                    Call(mb, m, null);
                    received++;
                }
            }
            return received;
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        static IEnumerable<GameObject> SelfAndChildren(GameObject go, bool activeOnly)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
            {
                if (activeOnly && !child.gameObject.activeSelf) continue;
                foreach (GameObject g in SelfAndChildren(child.gameObject, activeOnly)) yield return g;
            }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake");
            }
            if (mb.enabled && !mb.live && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                Message(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.live)
            {
                mb.live = false;
                Message(mb, "OnDisable");
            }
        }

        /// <summary>Wakes and enables the scripts of an object and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in SelfAndChildren(go, true))
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (g.activeInHierarchy) Activate(mb);
                }
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.m_Active == value) return;
            bool was = go.activeInHierarchy;
            go.m_Active = value;
            if (loading || go.destroyed) return;
            if (!was && go.activeInHierarchy)
            {
                Activate(go);
            }
            else if (was && !value)
            {
                foreach (GameObject g in SelfAndChildren(go, true))
                {
                    routines.RemoveAll(r => r.owner.gameObject == g);
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (loading || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Activate(mb);
            else Deactivate(mb);
        }

        internal static void Invoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = mb, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            Routine r = new Routine { owner = mb, routine = routine, frame = frameCount };
            if (Advance(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.routine.MoveNext();
            }
            catch (Exception e)
            {
                Stubs.Host.Errors.Add(e);
                Console.WriteLine(e.GetType().Name + ": " + e.Message + " (coroutine of " + r.owner.GetType().Name + ")");
                return false;
            }
            if (!more) return false;
            r.wait = r.routine.Current;
            if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.m_Seconds;
            return true;
        }

        static bool Ready(Routine r)
        {
            if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt;
            if (r.wait is WaitUntil u) return u.m_Predicate();
            // Any other yielded value resumes the routine on the next frame, a yielded Coroutine
            // included, whereas Unity waits for a yielded Coroutine to finish first.
            return true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Scripts removed here get OnDisable through Deactivate but never an OnDestroy message,
        /// which Unity sends as well.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in SelfAndChildren(go, false).ToList())
                {
                    foreach (Component c in g.components.ToList()) DestroyNow(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent = null;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    invokes.RemoveAll(i => i.owner == mb);
                    routines.RemoveAll(r => r.owner == mb);
                }
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>Copies the object, its components' fields and its children; references inside the copied tree point at the copies.</summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, parent, map);
            foreach (Component o in map.Values.OfType<Component>())
            {
                foreach (FieldInfo f in Fields(o.GetType()))
                {
                    if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object mapped)) f.SetValue(o, mapped);
                }
            }
            return copy;
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Methods | BindingFlags.DeclaredOnly)) yield return f;
            }
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasLoading = loading;
            loading = true;
            GameObject copy = new GameObject(source.name) { tag = source.tag, m_Active = source.m_Active };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component cc = copy.GetComponent(c.GetType());
                if (!cc || cc.GetType() != c.GetType()) cc = copy.AddComponent(c.GetType());
                // This copies every instance field, private and non-serialized ones included.
                // Unity's Instantiate copies only serialized fields and leaves the rest as they
                // are on a freshly created instance.
                foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(cc, f.GetValue(c));
                if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
            loading = wasLoading;
            return copy;
        }

        internal static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Behaviour> running = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
            Func<Behaviour, bool> runs = b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
            foreach (MonoBehaviour mb in running.OfType<MonoBehaviour>().ToList())
            {
                if (runs(mb) && mb.live && !mb.started)
                {
                    mb.started = true;
                    Message(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame, with that frame's step and before Update.
            // Unity runs it on its own fixed timestep, which can mean zero or several calls in one
            // frame.
            foreach (MonoBehaviour mb in running.OfType<MonoBehaviour>()) if (runs(mb) && mb.started) Message(mb, "FixedUpdate");
            // This is the only per-frame pass after FixedUpdate, and no LateUpdate message is ever
            // sent, unlike Unity. Behaviours that are not scripts, such as NavMeshAgent, move
            // through Tick in this same pass.
            foreach (Behaviour b in running)
            {
                if (!runs(b)) continue;
                if (b is MonoBehaviour mb) { if (mb.started) Message(mb, "Update"); }
                else b.Tick();
            }
            foreach (Invocation i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0) i.time += i.repeat;
                else invokes.Remove(i);
                MethodInfo m = Find(i.owner.GetType(), i.method, 0);
                if (m != null) Call(i.owner, m, null);
            }
            foreach (Routine r in routines.ToList())
            {
                if (r.frame == frameCount || !routines.Contains(r) || !Ready(r)) continue;
                if (!Advance(r)) routines.Remove(r);
            }
            Input.EndFrame();
            foreach (KeyValuePair<Object, float> d in pendingDestroys.Where(d => d.Value <= Time.time + 0.0001f).ToList())
            {
                pendingDestroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        internal static void Clear()
        {
            // Objects are only marked destroyed here: no OnDisable or OnDestroy message is sent,
            // unlike the unloading of a scene in Unity.
            foreach (GameObject go in objects.ToList())
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            pendingDestroys.Clear();
        }
    }
}

namespace Stubs
{
    /// <summary>The host's side of the engine stand-in (not Unity API): runs frames, holds the scene builders, clears the scene.</summary>
    public static class Host
    {
        public const float Step = 0.02f;

        /// <summary>Scene builders by scene name; SceneManager.LoadScene runs them.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Exceptions thrown by scripts, which Unity logs and goes on from.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The file PlayerPrefs are kept in between runs; null keeps them in memory.</summary>
        public static string PrefsFile;

        public static void RunFrame() { Engine.Frame(Step); }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Frame(Step);
        }

        /// <summary>The object of that name, active or not.</summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name); }

        public static void Clear()
        {
            Engine.Clear();
            Errors.Clear();
        }

        /// <summary>
        /// The new scene is built, and its active objects are awoken and enabled, before LoadScene
        /// returns. Unity finishes a LoadScene only in the next frame.
        /// </summary>
        internal static void Build(string sceneName)
        {
            Engine.Clear();
            Engine.loading = true;
            try
            {
                Scenes[sceneName]();
            }
            finally
            {
                Engine.loading = false;
            }
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (go.activeInHierarchy) Engine.Activate(go);
            }
        }
    }
}
