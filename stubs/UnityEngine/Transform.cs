// Stand-in for the Unity engine's Transform and RectTransform: not the engine, just enough for the game's scripts to run.
// Hierarchy is translation only: world position = parent world position + localPosition; rotation is not inherited, scale only in lossyScale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get => m_Parent; set => SetParent(value); }
        public int childCount => m_Children.Count;
        public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);
        public Vector3 position
        {
            get => m_Parent == null ? localPosition : m_Parent.position + localPosition;
            set => localPosition = m_Parent == null ? value : value - m_Parent.position;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            if (worldPositionStays) position = world;
            Engine.HierarchyChanged(gameObject, was);
        }

        // AddComponent<RectTransform>() swaps the plain Transform for a RectTransform keeping place and children.
        internal RectTransform ReplaceWithRect()
        {
            var go = gameObject;
            var r = new RectTransform { localPosition = localPosition, localScale = localScale, rotation = rotation, m_Parent = m_Parent, m_Children = m_Children, m_GameObject = go };
            if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = r;
            foreach (var c in m_Children) c.m_Parent = r;
            go.m_Comps[go.m_Comps.IndexOf(this)] = go.m_Transform = r;
            m_Dead = true;
            return r;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100f, 100f);
    }
}
