// Stand-in for the Unity engine's scene handle: not the engine, just enough for the game's scripts to run.
// The host runs one scene; nothing is loaded from disk.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; set; }
        public int buildIndex { get; set; }
        public bool IsValid() => name != null;
    }
}
