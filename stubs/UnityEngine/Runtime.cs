// Stand-in for the Unity engine's runtime statics (Time, Input, Screen, Application, Debug): not the engine, just enough for the game's scripts to run.
// The host sets Input, Screen and Application values; Time advances only through Engine.Step.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Unscaled;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        /// <summary>
        /// Unity clamps deltaTime to Time.maximumDeltaTime, but this stub applies any step in full.
        /// </summary>
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            s_Time += deltaTime;
            s_Unscaled += dt;
            frameCount++;
        }

        internal static void Reset() { s_Time = s_Unscaled = 0; deltaTime = unscaledDeltaTime = 0f; timeScale = 1f; frameCount = 0; }
    }

    public static class Input
    {
        static bool[] s_Held = new bool[3], s_Prev = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
        public static Vector3 mousePosition { get; set; }

        // Host hook: hold or release a mouse button; GetMouseButtonDown/Up show the change during the next Engine.Step.
        public static void SetMouseButton(int button, bool held) => s_Held[button] = held;
        public static bool GetMouseButton(int button) => s_Held[button];
        public static bool GetMouseButtonDown(int button) => s_Down[button];
        public static bool GetMouseButtonUp(int button) => s_Up[button];

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) { s_Down[i] = s_Held[i] && !s_Prev[i]; s_Up[i] = !s_Held[i] && s_Prev[i]; s_Prev[i] = s_Held[i]; }
        }

        internal static void Reset() { s_Held = new bool[3]; s_Prev = new bool[3]; s_Down = new bool[3]; s_Up = new bool[3]; mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// This stub lets the host set the size and gives it a fixed portrait default. Unity's
        /// Screen.width and height are read-only and report the display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// These values are settable in this stub; in Unity they are read-only.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin-data");
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isPlaying { get; set; } = true;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }
}
