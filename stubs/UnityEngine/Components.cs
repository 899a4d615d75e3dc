// Stand-in for the Unity engine's built-in components and assets (Camera, Animator, ParticleSystem, colliders, renderers, Sprite, Material, TextAsset, Gradient, Gizmos, Resources): not the engine, just enough for the game's scripts to run.
// Nothing is drawn or simulated: components keep the state the game sets so the host and tests can read it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // Orthographic mapping: world = position + (screen - screen centre) * 2 * orthographicSize / Screen.height; z from the input.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2f * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, p.z);
        }
    }

    // Records what the game asks: parameters, layer weights, speed, every trigger in order and the last Play()ed state.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<int, float> m_Weights = new Dictionary<int, float>();
        public float speed = 1f;
        public List<string> Triggers = new List<string>();
        public string PlayedState;

        public void SetBool(string name, bool value) => m_Bools[name] = value;
        public bool GetBool(string name) => m_Bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetTrigger(string name) => Triggers.Add(name);
        public void SetLayerWeight(int layerIndex, float weight) => m_Weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => m_Weights.TryGetValue(layerIndex, out var v) ? v : layerIndex == 0 ? 1f : 0f;
        public void Play(string stateName) => PlayedState = stateName;
    }

    // Playing state only (no particles are simulated, so Clear has nothing to remove); playOnAwake is not modelled.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play(bool withChildren = true) => Each(withChildren, p => p.isPlaying = true);
        public void Stop(bool withChildren = true) => Each(withChildren, p => p.isPlaying = false);
        public void Clear(bool withChildren = true) { }
        void Each(bool withChildren, Action<ParticleSystem> a)
        {
            if (!withChildren) a(this);
            else foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) a(p);
        }
    }

    // Bounds follow transform.position + offset, sized by the collider's size times lossyScale.
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;
        public Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.Scale(Size, transform.lossyScale));
        public bool OverlapPoint(Vector2 point)
        {
            var b = bounds;
            return Math.Abs(point.x - b.center.x) <= b.size.x / 2f && Math.Abs(point.y - b.center.y) <= b.size.y / 2f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size => size;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public float characterSize = 1f;
    }

    // Placeholder art, made with new Sprite() / new Material(): no texture or shader behind them.
    public class Sprite : Object { }
    public class Material : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    // Colour keys as set in the scene; nothing evaluates them.
    [Serializable]
    public class Gradient { }

    // No renderer: gizmos draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    // Text assets only: Resources/<path>.txt next to the running assembly; null when missing.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T : null;
        }
    }
}
