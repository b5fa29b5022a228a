// Stand-in of Unity's Time, Random, Screen, Resolution, Input, SystemInfo, Debug and the script attributes.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityHost;

namespace UnityEngine
{
    // Advanced by Engine.Step: deltaTime = Engine.FixedDeltaTime * timeScale.
    public static class Time
    {
        internal static float dt, unscaled, realtime;
        public static float deltaTime { get { return dt; } }
        public static float unscaledDeltaTime { get { return unscaled; } }
        public static float time { get { return (float)Engine.time; } }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get { return realtime; } }
    }

    public static class Random
    {
        static int lastSeed = Environment.TickCount;
        static System.Random rng = new System.Random(lastSeed);
        public static int seed { get { return lastSeed; } set { lastSeed = value; rng = new System.Random(value); } }
        // max exclusive
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        // max inclusive
        public static float Range(float min, float max) { return min + (float)(rng.NextDouble() * (max - min)); }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        internal static int w = 640, h = 960;
        internal static Resolution display = new Resolution { width = 640, height = 960 };
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        // The display's size (Engine.SetScreen); SetResolution changes width/height only.
        public static Resolution currentResolution { get { return display; } }
        /// <summary>
        /// The fullscreen argument is ignored in this stub, while Unity's SetResolution also
        /// switches fullscreen on or off.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; }
    }

    public static class SystemInfo
    {
        // Derived from the persistent data folder: the same folder gives the same id.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Path.GetFullPath(Application.persistentDataPath ?? ".")));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }
        /// <summary>
        /// This stub always returns this fixed text, while Unity reports the graphics API and
        /// driver version of the device it runs on.
        /// </summary>
        public static string graphicsDeviceVersion { get { return "OpenGL ES 2.0"; } }
    }

    // To Engine.Output.
    public static class Debug
    {
        public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
