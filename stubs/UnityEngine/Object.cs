// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject): not the engine, just enough for the game's scripts to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Dead;
        string m_Name;
        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value;

        // Unity's fake null: a destroyed object compares equal to null.
        static bool IsDead(Object o) => ReferenceEquals(o, null) || o.m_Dead;
        public static bool operator ==(Object a, Object b) => IsDead(a) || IsDead(b) ? IsDead(a) && IsDead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsDead(o);
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && m_Dead);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => m_Dead ? "null" : name + " (" + GetType().FullName + ")";
        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static void Destroy(Object obj, float t = 0f) => Engine.MarkDestroy(obj, t);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent);
        /// <summary>
        /// Only components are collected, so asking for GameObject or a ScriptableObject type gives
        /// an empty array here, unlike Unity, which returns those objects too.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var go in Engine.s_Objects)
                if (go.activeInHierarchy) foreach (var c in go.m_Comps) if (c is T t) list.Add(t);
            return list.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Comps = new List<Component>();
        internal Transform m_Transform;
        bool m_Active = true;
        public int layer;

        public GameObject() : this("New Game Object") { }
        // new GameObject(name, typeof(RectTransform)) gives it a RectTransform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(m_Transform = new Transform());
            Engine.s_Objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        internal void Attach(Component c) { c.m_GameObject = this; m_Comps.Add(c); }
        internal void SetActiveRaw(bool value) => m_Active = value;
        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && !m_Dead && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // A destroyed object ignores the call here, while in Unity calling SetActive on a
            // destroyed GameObject throws a MissingReferenceException.
            if (m_Active == value || m_Dead) return;
            bool was = activeInHierarchy;
            m_Active = value;
            Engine.HierarchyChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || (type == typeof(RectTransform) && m_Transform is RectTransform)) return m_Transform;
            if (type == typeof(RectTransform)) return m_Transform.ReplaceWithRect();
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in m_Comps) if (c is T t) return t; return default; }
        public T GetComponentInChildren<T>(bool includeInactive = false) { var all = GetComponentsInChildren<T>(includeInactive); return all.Length > 0 ? all[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var list = new List<T>(); Collect(this, includeInactive, list); return list.ToArray(); }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_Comps) if (c is T t) list.Add(t);
            foreach (var child in go.m_Transform.m_Children) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent) if (t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        // Calls the named method (no or one argument) on every MonoBehaviour of an active object.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in m_Comps.ToArray())
                if (c is MonoBehaviour b && Engine.FindMethod(b.GetType(), methodName) is MethodInfo m) { received = true; Engine.Invoke(b, m, value); }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A name containing '/' is compared as a whole here, while Unity's GameObject.Find reads
        /// it as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.s_Objects.Find(go => go.activeInHierarchy && go.name == name);
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;
        internal override string GetName() => m_GameObject?.name;
        internal override void SetName(string value) => m_GameObject.name = value;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && b.m_Awoken && !m_Dead && gameObject.activeInHierarchy) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
        internal void SetEnabledRaw(bool value) => m_Enabled = value;
        public bool isActiveAndEnabled => m_Enabled && !m_Dead && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.s_Invokes.Add(new InvokeTimer { Owner = this, Name = methodName, At = Time.s_Time + time });
        public void CancelInvoke() => Engine.s_Invokes.RemoveAll(i => i.Owner == this);
        public bool IsInvoking() => Engine.s_Invokes.Exists(i => i.Owner == this);
        public bool IsInvoking(string methodName) => Engine.s_Invokes.Exists(i => i.Owner == this && i.Name == methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            so.name = "";
            Engine.Call(so, "Awake");
            Engine.Call(so, "OnEnable");
            return so;
        }
    }
}
