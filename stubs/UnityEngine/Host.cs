// Stand-in of the Unity player itself: the frame loop, scene loading and input that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityHost
{
    public static class Engine
    {
        public static float FixedDeltaTime = 0.05f;
        public static string ProjectSrc;
        public static GameObject LoginReceiver;
        public static Action<string> Output = Console.WriteLine;

        internal class Later { public MonoBehaviour mb; public string name; public double due; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Later> invokes = new List<Later>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Func<Object>> resources = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static int frame, noAwake, assetMode;
        internal static double time;
        static double lastReal;
        static bool inStep, paced, endOfFrame;
        static string pendingLevel;

        public static List<GameObject> Roots { get { return new List<GameObject>(roots); } }

        public static void Reset(string persistentDataPath, string srcFolder)
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear();
            frame = noAwake = assetMode = 0;
            time = 0; Time.dt = Time.unscaled = Time.realtime = 0; Time.timeScale = 1;
            lastReal = clock.Elapsed.TotalSeconds;
            SetScreen(640, 960);
            Input.mousePosition = Vector3.zero; Input.multiTouchEnabled = true;
            GUI.presses.Clear(); GUI.typed.Clear(); GUI.lastLabel = null;
            Application.level = ""; pendingLevel = null; LoginReceiver = null;
            Directory.CreateDirectory(persistentDataPath);
            Application.persistent = persistentDataPath;
            ProjectSrc = srcFolder;
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterResource(string path, Func<Object> make) { resources[path] = make; loaded.Remove(path); }

        // Outside a frame: now. Inside a frame (game code): at the start of the next Step.
        public static void LoadScene(string name)
        {
            if (inStep) pendingLevel = name; else Load(name);
        }

        static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) { UnityEngine.Debug.LogError("Level '" + name + "' is not registered"); return; }
            foreach (GameObject go in roots.ToArray()) if (!go.keep) DestroyNow(go);
            Application.level = name;
            // As when Unity loads a scene: every object exists before the first Awake. A load asked for meanwhile waits for the next Step.
            bool was = inStep;
            inStep = true;
            noAwake++;
            try
            {
                try { build(); } finally { noAwake--; }
                foreach (GameObject go in roots.ToArray()) Activate(go);
            }
            finally { inStep = was; }
        }

        public static void Step()
        {
            inStep = true;
            try
            {
                if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; Load(l); }
                frame++;
                double now = clock.Elapsed.TotalSeconds;
                // Every frame advances game time by exactly FixedDeltaTime, however long it really
                // took; in Unity deltaTime is measured from the actual frame.
                Time.unscaled = FixedDeltaTime;
                Time.dt = FixedDeltaTime * Time.timeScale;
                // When not paced, realtime grows by the fixed step rather than by the clock;
                // Unity's real time always follows the clock.
                Time.realtime += paced ? (float)(now - lastReal) : FixedDeltaTime;
                lastReal = now;
                time += Time.dt;
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (mb.started || !mb.awoken || mb.destroyed || !mb.on || mb.addedFrame >= frame || !mb.go.activeInHierarchy) continue;
                    mb.started = true;
                    IEnumerator r = Call(mb, "Start") as IEnumerator;
                    if (r != null) StartRoutine(mb, r, "Start");
                }
                Each("Update");
                RunRoutines();
                foreach (Later l in invokes.ToArray())
                {
                    if (l.mb.destroyed) invokes.Remove(l);
                    else if (time + 1e-5 >= l.due) { invokes.Remove(l); Call(l.mb, l.name); }
                }
                Each("LateUpdate");
                // Each enabled camera renders: OnPreRender to the scripts on its object.
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    Camera cam = mb.destroyed ? null : mb.go.GetComponent<Camera>();
                    if (cam && cam.enabled && mb.started && mb.on && mb.go.activeInHierarchy) Call(mb, "OnPreRender");
                }
                // OnGUI runs once per frame here; Unity calls it several times a frame, once per
                // GUI event such as layout, repaint and input.
                Each("OnGUI");
                GUI.presses.Clear();
                endOfFrame = true;
                RunRoutines();
                endOfFrame = false;
                while (destroyQueue.Count > 0)
                {
                    Object[] q = destroyQueue.ToArray();
                    destroyQueue.Clear();
                    foreach (Object o in q) DestroyNow(o);
                }
                behaviours.RemoveAll(b => b.destroyed);
            }
            finally { inStep = endOfFrame = false; }
        }

        // Steps until `seconds` of frame time passed; paced: also sleeps so that real time keeps up.
        public static void Run(float seconds, bool paced = false) { RunUntil(() => false, seconds, paced); }

        public static bool RunUntil(Func<bool> done, float maxSeconds, bool paced = false)
        {
            bool was = Engine.paced;
            Engine.paced = paced;
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                for (int n = 0; ; n++)
                {
                    if (done()) return true;
                    if (n * (double)FixedDeltaTime >= maxSeconds - 1e-4) return false;
                    Step();
                    double wait = (n + 1) * (double)FixedDeltaTime - sw.Elapsed.TotalSeconds;
                    if (paced && wait > 0) Thread.Sleep((int)(wait * 1000));
                }
            }
            finally { Engine.paced = was; }
        }

        // "Root/Child/Grandchild" among the root objects, inactive ones included.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            Transform t = null;
            foreach (GameObject go in roots) if (go.name == parts[0] && !go.destroyed) { t = go.transform; break; }
            for (int i = 1; i < parts.Length && t != null; i++) t = Child(t, parts[i]);
            return t == null ? null : t.gameObject;
        }

        /// <summary>The child so named; "Name[N]" is the Nth (from 1) of the children named Name.</summary>
        static Transform Child(Transform t, string part)
        {
            int open = part.LastIndexOf('['), n;
            if (!part.EndsWith("]") || open < 0 || !int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n)) return t.FindChild(part);
            foreach (Transform k in t) if (k.name == part.Substring(0, open) && --n == 0) return k;
            return null;
        }

        public static void Send(GameObject go, string message, object arg = null) { go.SendMessage(message, arg); }

        public static void Click(string path)
        {
            GameObject go = Find(path);
            if (go == null) throw new ArgumentException("No object at " + path);
            Send(go, "OnClick");
        }

        public static void PressGUI(string buttonText) { GUI.presses.Add(buttonText); }
        public static void TypeGUI(string label, string text) { GUI.typed[label] = text; }
        /// <summary>
        /// The screen is whatever size was last set here, 640 by 960 after Reset; Unity reports the
        /// actual window or device.
        /// </summary>
        public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; Screen.display = new Resolution { width = width, height = height }; }
        public static void SetMouse(Vector3 p) { Input.mousePosition = p; }
        public static void PauseApp(bool paused) { Each("OnApplicationPause", paused, true); }
        public static void QuitApp() { Each("OnApplicationQuit", null, true); }

        // ---- life cycle ----

        static void Each(string message, object arg = null, bool all = false)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy && (all || mb.started && mb.on)) Call(mb, message, arg);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb == null || mb.awoken || mb.destroyed || noAwake > 0) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        // Awake for the components of the active part of the hierarchy that have not had it.
        internal static void Activate(GameObject go)
        {
            if (noAwake > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.comps.ToArray()) Awake(c as MonoBehaviour);
            foreach (Transform ch in go.transform.kids.ToArray()) Activate(ch.gameObject);
        }

        // After go became active or inactive in the hierarchy: Awake, or its coroutines stop.
        internal static void ActiveChanged(GameObject go)
        {
            if (go.activeInHierarchy) Activate(go);
            else foreach (Coroutine c in routines) if (!c.owner.go.activeInHierarchy) c.done = true;
        }

        /// <summary>
        /// A Transform passed here is ignored without a message; Unity also refuses to destroy one,
        /// but logs an error.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if (go != null)
            {
                if (go.transform.par != null) go.transform.par.kids.Remove(go.transform);
                roots.Remove(go);
                go.Kill();
            }
            else if (comp != null && !(comp is Transform)) { comp.go.comps.Remove(comp); comp.Kill(); }
            else if (comp == null) o.destroyed = true;
        }

        // A message by name: the most derived declaration, private ones included, with 0 or 1 parameter.
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Output(e.InnerException.ToString()); }
            catch (ArgumentException e) { Output(e.ToString()); }
            return null;
        }

        static MethodInfo Method(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
            return byName[name] = found;
        }

        // ---- coroutines ----

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null || mb.destroyed) return null;
            if (!mb.go.activeInHierarchy)
            {
                UnityEngine.Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = mb, routine = routine, name = name };
            routines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour mb, string name, IEnumerator routine)
        {
            foreach (Coroutine c in routines)
                if (c.owner == mb && (name == null || c.name == name) && (routine == null || c.routine == routine)) c.done = true;
        }

        static void Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { Output(e.ToString()); c.done = true; return; }
            c.wait = c.routine.Current;
            c.frame = frame;
            c.late = endOfFrame;
            if (c.wait is WaitForSeconds) c.until = time + ((WaitForSeconds)c.wait).seconds;
            if (c.wait is IEnumerator) c.wait = StartRoutine(c.owner, (IEnumerator)c.wait, null);
        }

        // After Update: every wait but WaitForEndOfFrame; at the end of the frame: WaitForEndOfFrame.
        static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                object w = c.wait;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame && (c.frame < frame || !c.late);
                else if (endOfFrame || c.frame >= frame) ready = false;
                else if (w is WaitForSeconds) ready = time + 1e-5 >= c.until;
                else if (w is WWW) ready = ((WWW)w).isDone;
                else if (w is Coroutine) ready = ((Coroutine)w).done;
                else ready = true;
                if (ready) Resume(c);
            }
            routines.RemoveAll(c => c.done);
        }
    }
}
