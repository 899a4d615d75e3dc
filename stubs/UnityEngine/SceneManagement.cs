// Stand-in for the Unity engine's scene handle: not the engine, just enough for the game's scripts to run.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; set; }
    }
}
