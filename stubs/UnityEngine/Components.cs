// Stand-in for the Unity engine's built-in components and assets (Camera, Animator, ParticleSystem, colliders, renderers, Sprite, Material, TextAsset, Gradient, Gizmos, Resources): not the engine, just enough for the game's scripts to run.
// Nothing is drawn or simulated: components keep the state the game sets so the host and tests can read it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float depth;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.s_Objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // Plain orthographic mapping (used for perspective cameras too): world = position + (screen - centre) * 2 * orthographicSize / height.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = 2f * orthographicSize / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float k = Screen.height / (2f * orthographicSize);
            var c = transform.position;
            return new Vector3((p.x - c.x) * k + Screen.width / 2f, (p.y - c.y) * k + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
    }

    // Records what the game asks of it: parameters, layer weights, speed, triggers in order and the last Play()ed state.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        readonly Dictionary<int, float> m_Weights = new Dictionary<int, float>();
        public float speed = 1f;
        public List<string> Triggers = new List<string>();
        public string PlayedState;

        public void SetBool(string name, bool value) => m_Bools[name] = value;
        public bool GetBool(string name) => m_Bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => m_Floats[name] = value;
        public float GetFloat(string name) => m_Floats.TryGetValue(name, out var v) ? v : 0f;
        public void SetInteger(string name, int value) => m_Ints[name] = value;
        public int GetInteger(string name) => m_Ints.TryGetValue(name, out var v) ? v : 0;
        public void SetTrigger(string name) => Triggers.Add(name);
        public void ResetTrigger(string name) => Triggers.Remove(name);
        public void SetLayerWeight(int layerIndex, float weight) => m_Weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => m_Weights.TryGetValue(layerIndex, out var v) ? v : layerIndex == 0 ? 1f : 0f;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => PlayedState = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1) => PlayedState = stateName;
    }

    // Play/Stop/Clear state only; not played on activation (playOnAwake is not modelled).
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped => !isPlaying && !isPaused;
        public int particleCount { get; private set; }
        public void Play(bool withChildren = true) => Each(withChildren, p => { p.isPlaying = true; p.isPaused = false; });
        public void Stop(bool withChildren = true) => Each(withChildren, p => { p.isPlaying = false; p.isPaused = false; });
        public void Pause(bool withChildren = true) => Each(withChildren, p => { if (p.isPlaying) { p.isPlaying = false; p.isPaused = true; } });
        public void Clear(bool withChildren = true) => Each(withChildren, p => p.particleCount = 0);
        void Each(bool withChildren, Action<ParticleSystem> a)
        {
            if (!withChildren) { a(this); return; }
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) a(p);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
        protected virtual Vector2 Size => Vector2.zero;
        public Bounds bounds => new Bounds(transform.position + (Vector3)offset, Vector3.Scale(Size, transform.lossyScale));
        public bool OverlapPoint(Vector2 point) { var b = bounds; return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Vector2 Size => new Vector2(radius * 2f, radius * 2f);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material, sharedMaterial;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1f;
    }

    // Placeholder art: made with new Sprite() / new Material() (no texture or shader behind them).
    public class Sprite : Object
    {
        public Sprite() { name = ""; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { name = ""; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; name = ""; }
        public override string ToString() => text;
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

        // Linear blend between the keys around time (clamped to the first/last key).
        public Color Evaluate(float time)
        {
            var c = Blend(colorKeys, k => k.time, k => (Vector4)k.color, time);
            var a = Blend(alphaKeys, k => k.time, k => new Vector4(k.alpha, 0, 0, 0), time);
            return new Color(c.x, c.y, c.z, a.x);
        }
        static Vector4 Blend<T>(T[] keys, Func<T, float> at, Func<T, Vector4> v, float t)
        {
            if (keys == null || keys.Length == 0) return Vector4.one;
            var sorted = (T[])keys.Clone();
            Array.Sort(sorted, (p, q) => at(p).CompareTo(at(q)));
            if (t <= at(sorted[0])) return v(sorted[0]);
            for (int i = 1; i < sorted.Length; i++)
                if (t <= at(sorted[i]))
                {
                    float span = at(sorted[i]) - at(sorted[i - 1]);
                    float k = span <= 0f ? 1f : (t - at(sorted[i - 1])) / span;
                    return v(sorted[i - 1]) + (v(sorted[i]) - v(sorted[i - 1])) * k;
                }
            return v(sorted[sorted.Length - 1]);
        }
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    // No renderer: gizmos draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    // Text assets only: Resources/<path>.txt (or .json/.csv/.bytes) next to the running assembly; null when missing.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (var ext in new[] { ".txt", ".json", ".csv", ".bytes" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }
}
