// Stand-in for the Unity engine's player loop (lifecycle calls, coroutines, Invoke, Destroy, Instantiate): not the engine, just enough for the game's scripts to run.
// The host drives it: Engine.Reset() for a fresh world, Engine.Step(dt) for one frame, Engine.SetApplicationPause(bool).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> s_Objects = new List<GameObject>();
        internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
        static List<(Object obj, double at)> s_Pending = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        const double Eps = 1e-6;

        // Exceptions thrown by game callbacks and coroutines: logged and kept here; the frame goes on, as in Unity.
        public static List<Exception> Errors = new List<Exception>();

        // Drops every object (no callbacks) and resets Time, Input, Screen, Application (not persistentDataPath) and AndroidDevice.
        public static void Reset()
        {
            foreach (var go in s_Objects) { go.m_Dead = true; foreach (var c in go.m_Comps) c.m_Dead = true; }
            s_Objects = new List<GameObject>();
            s_Behaviours = new List<MonoBehaviour>();
            s_Coroutines = new List<Coroutine>();
            s_Invokes = new List<InvokeTimer>();
            s_Pending = new List<(Object, double)>();
            Errors = new List<Exception>();
            Time.Reset();
            Input.Reset();
            Screen.width = 1080; Screen.height = 1920;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.systemLanguage = SystemLanguage.English;
            Application.platform = RuntimePlatform.Android;
            Application.isPlaying = true;
            AndroidDevice.Reset();
        }

        // One frame: pending Start, Update, Invoke timers (scaled time), coroutines, then the Destroy()ed objects go.
        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();
            s_Behaviours.RemoveAll(b => b.m_Dead);
            var behaviours = s_Behaviours.ToArray();
            foreach (var b in behaviours)
                if (!b.m_Started && b.m_Awoken && b.isActiveAndEnabled)
                {
                    b.m_Started = true;
                    if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e);
                }
            foreach (var b in behaviours)
                if (b.m_Started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var inv in s_Invokes.ToArray())
                if (Time.s_Time >= inv.At - Eps && s_Invokes.Remove(inv))
                {
                    if (FindMethod(inv.Owner.GetType(), inv.Name) == null) Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Name + " couldn't be called.");
                    else Call(inv.Owner, inv.Name);
                }
            foreach (var c in s_Coroutines.ToArray()) Resume(c);
            foreach (var p in s_Pending.ToArray())
                if (p.at <= Time.s_Time + Eps) { s_Pending.Remove(p); DestroyNow(p.obj); }
        }

        // Calls OnApplicationPause(paused) on every awoken behaviour of an active object.
        public static void SetApplicationPause(bool paused)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Dead && b.m_Awoken && b.gameObject.activeInHierarchy) Call(b, "OnApplicationPause", paused);
        }

        #region Calls by name (private methods too, most derived first)
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                found = Array.Find(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                    m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters);
            return s_Methods[(type, name)] = found;
        }

        internal static object Call(Object target, string name, object arg = null)
        {
            var m = FindMethod(target.GetType(), name);
            return m == null ? null : Invoke(target, m, arg);
        }

        internal static object Invoke(Object target, MethodInfo m, object arg)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e) { Errors.Add(e); Debug.LogException(e); }
        #endregion

        #region Lifecycle: Awake + OnEnable at activation, OnDisable at deactivation (coroutines stop)
        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            s_Behaviours.Add(b);
            if (b.gameObject.activeInHierarchy) AwakeEnable(b);
        }

        static void AwakeEnable(MonoBehaviour b)
        {
            if (!b.m_Awoken) { b.m_Awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.m_Dead && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void HierarchyChanged(GameObject go, bool was)
        {
            if (was == go.activeInHierarchy) return;
            if (was) Deactivate(go); else Activate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.m_Comps.ToArray())
                if (c is MonoBehaviour b && !b.m_Dead && go.activeInHierarchy) AwakeEnable(b);
            foreach (var t in go.m_Transform.m_Children.ToArray())
                if (go.activeInHierarchy && t.gameObject.activeSelf) Activate(t.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Comps.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (b.m_Awoken && b.enabled) Call(b, "OnDisable");
                    s_Coroutines.RemoveAll(x => x.m_Owner == b && (x.m_Done = true));
                }
            foreach (var t in go.m_Transform.m_Children.ToArray())
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }
        #endregion

        #region Destroy: at the end of the frame (after t seconds of scaled time); OnDisable, OnDestroy, then fake null
        internal static void MarkDestroy(Object obj, float t) { if (obj != null) s_Pending.Add((obj, Time.s_Time + t)); }

        /// <summary>
        /// Other objects, such as a ScriptableObject, are only marked dead in the last branch, with
        /// no OnDisable or OnDestroy call, while Unity calls both on them.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // A Transform matches none of these branches and is left as it was with no log,
            // whereas Unity logs an error and keeps the component.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                Kill(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    if (b.m_Awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
                    if (b.m_Awoken) Call(b, "OnDestroy");
                }
                c.gameObject.m_Comps.Remove(c);
                Forget(c);
            }
            else if (!(obj is Component)) obj.m_Dead = true;
        }

        static void Kill(GameObject go)
        {
            foreach (var t in go.m_Transform.m_Children.ToArray()) Kill(t.gameObject);
            foreach (var c in go.m_Comps.ToArray())
                if (c is MonoBehaviour b && b.m_Awoken) Call(b, "OnDestroy");
            foreach (var c in go.m_Comps) Forget(c);
            go.m_Dead = true;
            s_Objects.Remove(go);
        }

        static void Forget(Component c)
        {
            c.m_Dead = true;
            s_Coroutines.RemoveAll(x => x.m_Owner == c && (x.m_Done = true));
            s_Invokes.RemoveAll(i => i.Owner == c);
        }
        #endregion

        #region Coroutines: null = next frame, WaitForSeconds (scaled), WaitForSecondsRealtime, nested IEnumerator, Coroutine
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner };
            c.m_Stack.Push(routine ?? throw new NullReferenceException("routine is null"));
            s_Coroutines.Add(c);
            Run(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (c.m_Done || c.m_Frame == Time.frameCount) return;
            switch (c.m_Wait)
            {
                case WaitForSeconds _: if (Time.s_Time < c.m_WakeAt - Eps) return; break;
                case WaitForSecondsRealtime _: if (Time.s_Unscaled < c.m_WakeAt - Eps) return; break;
                case Coroutine other: if (!other.m_Done) return; break;
            }
            Run(c);
        }

        static void Run(Coroutine c)
        {
            c.m_Frame = Time.frameCount;
            c.m_Wait = null;
            while (c.m_Stack.Count > 0)
            {
                var e = c.m_Stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); Finish(c); return; }
                if (c.m_Done) return;
                if (!more) { c.m_Stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                if (y is WaitForSeconds w) c.m_WakeAt = Time.s_Time + w.m_Seconds;
                if (y is WaitForSecondsRealtime r) c.m_WakeAt = Time.s_Unscaled + r.m_Seconds;
                return;
            }
            Finish(c);
        }

        // A finished coroutine resumes the ones waiting on it in the same frame.
        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
            foreach (var w in s_Coroutines.ToArray())
                if (w.m_Wait == c && !w.m_Done) Run(w);
        }
        #endregion

        #region Instantiate
        // Clones the whole hierarchy; references to objects inside it (also in arrays/lists) point at the clones.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                // MemberwiseClone leaves the copy's lists, arrays and other reference fields
                // shared with the original, while Unity's Instantiate copies serialized fields
                // into new containers.
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(src, parent, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, map, 0);
            root.name = src.name + "(Clone)";
            if (parent == null) root.m_Transform.localPosition = src.m_Transform.position;
            if (root.activeInHierarchy) Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { layer = src.layer };
            go.SetActiveRaw(src.activeSelf);
            var st = src.m_Transform;
            var t = st is RectTransform ? go.m_Transform.ReplaceWithRect() : go.m_Transform;
            t.localPosition = st.localPosition; t.rotation = st.rotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform r) { r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.sizeDelta = sr.sizeDelta; }
            if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
            map[src] = go; map[st] = t;
            foreach (var c in src.m_Comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                if (c is Behaviour sb) ((Behaviour)n).SetEnabledRaw(sb.enabled);
                if (n is MonoBehaviour nb) s_Behaviours.Add(nb);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var child in st.m_Children) CloneTree(child.gameObject, t, map, pairs);
            return go;
        }

        // Game types copy what Unity serializes (public or [SerializeField], not [NonSerialized], no delegates or
        // dictionaries); other fields keep their initial values. Stand-in types copy plain values only (no listeners).
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (t.Assembly == typeof(Object).Assembly)
                    {
                        var v = f.GetValue(src);
                        if (v == null || v is string || f.FieldType.IsValueType) f.SetValue(dst, v);
                        else if (v is Object o) f.SetValue(dst, map.TryGetValue(o, out var n) ? n : o);
                    }
                    else if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            return !t.IsAbstract && !t.IsInterface && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return arr;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map, depth));
                    return copy;
            }
            var type = v.GetType();
            if (type.IsValueType || depth >= 10) return v;
            var dst = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, dst, map, depth + 1);
            return dst;
        }
        #endregion
    }

    internal sealed class InvokeTimer
    {
        public MonoBehaviour Owner;
        public string Name;
        public double At;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_WakeAt;
        internal int m_Frame;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float m_Seconds;
        public WaitForSecondsRealtime(float time) { m_Seconds = time; }
    }
}
