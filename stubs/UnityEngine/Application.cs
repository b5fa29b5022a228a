// Stand-in of Unity's Application, Resources, TextAsset and WWW (a real HTTP GET on a background thread).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityHost;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        internal static string persistent, level = "";
        public static string persistentDataPath { get { return persistent; } }
        // The src folder: dataPath + "/AssetsTs/Resources/..." is the resources folder.
        public static string dataPath { get { return Engine.ProjectSrc; } }
        public static string loadedLevelName { get { return level; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static int targetFrameRate { get; set; } = -1;

        // Destroys the root objects not marked DontDestroyOnLoad and builds the scene registered under that name.
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
        public static void OpenURL(string url) { Engine.Output("OpenURL: " + url); }
    }

    public class TextAsset : Object
    {
        string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public static class Resources
    {
        // Engine.RegisterResource builders first (made once, as prefabs outside the scene), else <src>/AssetsTs/Resources/<path>.txt.
        public static Object Load(string path)
        {
            Object o;
            Func<Object> make;
            if (Engine.loaded.TryGetValue(path, out o) && o) return o;
            if (Engine.resources.TryGetValue(path, out make))
            {
                Engine.assetMode++;
                try { o = make(); } finally { Engine.assetMode--; }
                Engine.loaded[path] = o;
                return o;
            }
            string file = Path.Combine(Path.Combine(Engine.ProjectSrc ?? ".", "AssetsTs/Resources"), path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    // Yield it in a coroutine: the coroutine resumes once isDone.
    public class WWW
    {
        volatile bool done;
        string body = "", fail;

        public WWW(string url)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    using (WebClient wc = new WebClient { Encoding = Encoding.UTF8 }) body = wc.DownloadString(url);
                }
                catch (Exception e) { fail = e.Message; }
                done = true;
            });
        }

        public bool isDone { get { return done; } }
        public string text { get { return done ? body : ""; } }
        // null on success, a message on failure or a non-2xx answer.
        public string error { get { return done ? fail : null; } }
    }
}
