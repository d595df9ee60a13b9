// Stand-in for UnityEngine's Application, RuntimePlatform, Screen, Time, QualitySettings, Debug, GUI,
// Resources and SerializeField (Unity 4), driven by Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11,
    }

    public static class Application
    {
        internal static string s_loadedLevelName = "";

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.s_pendingLevel = name; }

        public static string loadedLevelName { get { return s_loadedLevelName; } }
        /// <summary>
        /// Only sets a flag for the host and the frames go on, unlike a Unity player, which closes.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// Always WindowsEditor here, unlike Unity, which reports the platform the game is actually
        /// running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }

        /// <summary>The data folder given to Engine.Reset.</summary>
        public static string persistentDataPath { get; internal set; } = "";
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, unlike Unity, which reports the current screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Time
    {
        internal static double s_time;
        internal static double s_fixedTime;
        internal static double s_realtime;
        internal static float s_deltaTime = 0.02f;
        internal static bool s_inFixedStep;
        static float s_timeScale = 1f;

        /// <summary>Scaled frame time (fixedDeltaTime inside FixedUpdate).</summary>
        public static float deltaTime { get { return s_inFixedStep ? fixedDeltaTime : s_deltaTime; } }

        public static float fixedDeltaTime { get; } = 0.02f;
        public static float fixedTime { get { return (float)s_fixedTime; } }

        /// <summary>Real time: 0.02 s a frame, whatever the time scale.</summary>
        public static float realtimeSinceStartup { get { return (float)s_realtime; } }

        public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0f, value); } }

        internal static void Reset()
        {
            s_time = s_fixedTime = s_realtime = 0;
            s_deltaTime = 0.02f;
            s_inFixedStep = false;
            s_timeScale = 1f;
        }
    }

    public static class QualitySettings
    {
        internal static int s_level = 5;

        public static void SetQualityLevel(int index) { s_level = Mathf.Clamp(index, 0, 5); }
    }

    /// <summary>Prints through Engine.Log.</summary>
    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Write("Error: " + message); }
    }

    public static class GUI
    {
        /// <summary>Recorded in Engine.GuiLabels for the frame.</summary>
        public static void Label(Rect position, string text) { Engine.GuiLabels.Add(text); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        /// <summary>Host side: makes Load(path) return the asset.</summary>
        public static void Register(string path, Object asset) { s_assets[path] = asset; }

        /// <summary>
        /// Finds only what Register stored, unlike Unity, which loads assets from the project's
        /// Resources folders.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            return s_assets.TryGetValue(path, out asset) && asset != null ? asset : null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
