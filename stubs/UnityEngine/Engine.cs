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

        // Exceptions thrown by game callbacks: logged and kept here, the frame goes on (as in Unity).
        public static List<Exception> Errors = new List<Exception>();

        // Drops every object (no callbacks) and resets Time, Input, Screen, Application (not persistentDataPath) and the device.
        public static void Reset()
        {
            foreach (var go in s_Objects)
            {
                go.m_Dead = true;
                foreach (var c in go.m_Comps) c.m_Dead = true;
            }
            s_Objects = new List<GameObject>();
            s_Behaviours = new List<MonoBehaviour>();
            s_Coroutines = new List<Coroutine>();
            s_Invokes = new List<InvokeTimer>();
            s_Pending = new List<(Object, double)>();
            Errors = new List<Exception>();
            Time.Reset();
            Input.Reset();
            Screen.width = 1080; Screen.height = 1920; Screen.dpi = 480f; Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.systemLanguage = SystemLanguage.English;
            Application.platform = RuntimePlatform.Android;
            Application.isPlaying = true;
            Application.targetFrameRate = -1;
            EventSystems.EventSystem.current = null;
            AndroidDevice.Reset();
        }

        // One frame: Start, Update, Invoke timers, coroutines, LateUpdate, end-of-frame coroutines, then pending Destroy.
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
                    if (Call(b, "Start") is IEnumerator e) StartCoroutine(b, e, "Start");
                }
            foreach (var b in behaviours)
                if (b.m_Started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var inv in s_Invokes.ToArray())
            {
                if (inv.Owner.m_Dead) { s_Invokes.Remove(inv); continue; }
                if (Time.s_Time < inv.At - Eps) continue;
                if (inv.Rate > 0f) inv.At += inv.Rate; else s_Invokes.Remove(inv);
                if (FindMethod(inv.Owner.GetType(), inv.Name) == null) Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.Name + " couldn't be called.");
                else Call(inv.Owner, inv.Name);
            }
            foreach (var c in s_Coroutines.ToArray())
                if (!(c.m_Wait is WaitForEndOfFrame)) Resume(c, false);
            foreach (var b in behaviours)
                if (b.m_Started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            foreach (var c in s_Coroutines.ToArray())
                if (c.m_Wait is WaitForEndOfFrame) Resume(c, true);
            foreach (var p in s_Pending.ToArray())
                if (p.at <= Time.s_Time + Eps) { s_Pending.Remove(p); DestroyNow(p.obj); }
        }

        // Calls OnApplicationPause(paused) on every live behaviour of an active object.
        public static void SetApplicationPause(bool paused)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Dead && b.m_Awoken && b.gameObject.activeInHierarchy) Call(b, "OnApplicationPause", paused);
        }

        #region Calls
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) { found = m; break; }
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

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }
        #endregion

        #region Lifecycle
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
            bool now = go.activeInHierarchy;
            if (was == now) return;
            if (now) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.m_Comps.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (c is MonoBehaviour b && !b.m_Dead) AwakeEnable(b);
            }
            foreach (var t in go.m_Transform.m_Children.ToArray())
                if (go.activeInHierarchy && t.gameObject.activeSelf) Activate(t.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_Comps.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (b.m_Awoken && b.enabled) Call(b, "OnDisable");
                    StopCoroutines(b, x => true);
                }
            foreach (var t in go.m_Transform.m_Children.ToArray())
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }
        #endregion

        #region Destroy
        internal static void MarkDestroy(Object obj, float t)
        {
            if (obj == null) return;
            s_Pending.Add((obj, Time.s_Time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy) Deactivate(go);
                    go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                    Kill(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour b)
                    {
                        if (b.m_Awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
                        StopCoroutines(b, x => true);
                        if (b.m_Awoken) Call(b, "OnDestroy");
                        s_Invokes.RemoveAll(i => i.Owner == b);
                    }
                    c.gameObject.m_Comps.Remove(c);
                    c.m_Dead = true;
                    break;
                default:
                    if (obj is ScriptableObject) Call(obj, "OnDestroy");
                    obj.m_Dead = true;
                    break;
            }
        }

        static void Kill(GameObject go)
        {
            foreach (var t in go.m_Transform.m_Children.ToArray()) Kill(t.gameObject);
            foreach (var c in go.m_Comps.ToArray())
                if (c is MonoBehaviour b && b.m_Awoken) Call(b, "OnDestroy");
            foreach (var c in go.m_Comps)
            {
                c.m_Dead = true;
                if (c is MonoBehaviour b) { StopCoroutines(b, x => true); s_Invokes.RemoveAll(i => i.Owner == b); }
            }
            go.m_Dead = true;
            s_Objects.Remove(go);
        }
        #endregion

        #region Invoke and coroutines
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
            => s_Invokes.Add(new InvokeTimer { Owner = owner, Name = name, At = Time.s_Time + time, Rate = rate });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Root = routine, m_Name = name };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Run(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (c.m_Owner == owner && match(c)) Finish(c);
        }

        static void Resume(Coroutine c, bool endOfFrame)
        {
            if (c.m_Done || (!endOfFrame && c.m_Frame == Time.frameCount)) return;
            switch (c.m_Wait)
            {
                case WaitForSeconds w: if (Time.s_Time < c.m_WakeAt - Eps) return; break;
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
                return;
            }
            Finish(c);
        }

        static void Finish(Coroutine c)
        {
            if (c.m_Done) return;
            c.m_Done = true;
            s_Coroutines.Remove(c);
            foreach (var w in s_Coroutines.ToArray())
                if (w.m_Wait == c && !w.m_Done) Run(w);
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3 pos, Quaternion rot)? pose)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, map, 0);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var src = original as GameObject ?? ((Component)original).gameObject;
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(src, null, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, map, 0);
            root.name = src.name + "(Clone)";
            if (parent != null) { root.m_Transform.m_Parent = parent; parent.m_Children.Add(root.m_Transform); }
            if (pose.HasValue) { root.m_Transform.position = pose.Value.pos; root.m_Transform.rotation = pose.Value.rot; }
            else if (worldPositionStays) root.m_Transform.position = src.m_Transform.position;
            if (root.activeInHierarchy) Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.SetActiveRaw(src.activeSelf);
            var st = src.m_Transform;
            var t = st is RectTransform ? go.m_Transform.ReplaceWithRect() : go.m_Transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (st is RectTransform sr && t is RectTransform r) { r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.sizeDelta = sr.sizeDelta; r.pivot = sr.pivot; }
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

        // Game types copy what Unity serializes (public or [SerializeField], not [NonSerialized]); other
        // fields keep their initial values. Stand-in types copy plain values only (no runtime listeners).
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            var stubs = typeof(Object).Assembly;
            for (var t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (t.Assembly == stubs)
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
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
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
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map, depth));
                    return copy;
            }
            var type = v.GetType();
            if (type.IsValueType || depth >= 10) return v;
            var dst = Activator.CreateInstance(type, true);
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
        public float Rate;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_Name;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_WakeAt;
        internal int m_Frame;
        internal bool m_Done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double m_End = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (m_End < 0) m_End = Time.s_Unscaled + waitTime;
                if (Time.s_Unscaled < m_End - 1e-6) return true;
                m_End = -1;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }
}
