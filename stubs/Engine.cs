// Stand-in for Unity's player loop, the hook of this stand-in that a host (example/ or a test)
// drives: it registers scene builders by name, loads a scene, runs frames of a fixed step, and
// delivers key presses, taps and triggers. Messages are found by name, public or private, as Unity
// does; an exception inside one is printed as an error and the loop goes on. A frame takes no real
// time, except while work of the stand-ins is under way on another thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The game time of one frame at timeScale 1.</summary>
        public const float Step = 0.05f;
        /// <summary>Application.persistentDataPath: where PlayerPrefs and captures are kept.</summary>
        public static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fire-brigade");
        /// <summary>What GUI.DrawTexture drew in the last frame.</summary>
        public static readonly List<(Rect rect, Texture texture)> Drawn = new List<(Rect, Texture)>();
        public static bool QuitRequested { get; internal set; }

        internal class Timed
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator steps;
            internal double due;
            internal int frame;
            internal WWW www;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timed> invokes = new List<Timed>();
        internal static readonly HashSet<Object> doomed = new HashSet<Object>();
        /// <summary>Work of the stand-ins on other threads (a web request, a capture until its
        /// cleanup), each under way while its test holds. While any is, a frame takes its step of
        /// real time, as in Unity, so that a wait gives that work its time.</summary>
        internal static readonly List<Func<bool>> work = new List<Func<bool>>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static (float x, float y)? tap;
        internal static double time;
        internal static int loadedLevel;
        internal static string pendingScene;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool loading;

        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        /// <summary>Application.loadedLevel is a scene's index in the order of registration.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!builders.ContainsKey(name))
            {
                sceneNames.Add(name);
            }
            builders[name] = build;
        }

        /// <summary>What the player does on launch: fresh time and input, PlayerPrefs read from
        /// their file, and the scene loaded at once; its Start messages come with the first frame.</summary>
        public static void Start(string scene)
        {
            Time.timeScale = 1f;
            Time.frameCount = 0;
            time = 0;
            QuitRequested = false;
            keys.Clear();
            tap = null;
            Drawn.Clear();
            PlayerPrefs.Reload();
            Load(scene);
        }

        internal static string SceneName(int index)
        {
            return sceneNames[index];
        }

        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(o => o.name == name);
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Tap(float x, float y)
        {
            tap = (x, y);
        }

        /// <summary>other's collider enters trigger.</summary>
        public static void Trigger(GameObject trigger, GameObject other)
        {
            Collider collider = other.GetComponent<Collider>();
            if (collider == null || !trigger.activeSelf || !other.activeSelf)
            {
                Debug.LogWarning(other.name + " has no active collider to enter " + trigger.name);
                return;
            }
            StartPending();
            foreach (MonoBehaviour behaviour in Live(trigger))
            {
                Call(behaviour, "OnTriggerEnter", collider);
            }
        }

        /// <summary>Runs the frames of that many seconds at timeScale 1.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0 && !QuitRequested; n--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            work.RemoveAll(underWay => !underWay());
            if (work.Count > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(Step));
            }
            Time.frameCount++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            StartPending();
            Broadcast("Update");
            foreach (Timed timed in invokes.Where(t => t.due <= time + 1e-4).OrderBy(t => t.due).ToList())
            {
                invokes.Remove(timed);
                if (!timed.owner.destroyed)
                {
                    Call(timed.owner, timed.method);
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < Time.frameCount && routine.due <= time + 1e-4 && (routine.www == null || routine.www.done.IsCompleted))
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            Drawn.Clear();
            Broadcast("OnGUI");
            keys.Clear();
            tap = null;
            foreach (Object obj in doomed.ToList())
            {
                Remove(obj);
            }
            doomed.Clear();
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        /// <summary>Start, once, before a component's first Update or the first trigger or
        /// click that the host delivers, as in Unity, where these come after Start.</summary>
        internal static void StartPending()
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.started && behaviour.enabledSent)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        /// <summary>Sends a per-frame message to each enabled component of an active object.</summary>
        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.enabledSent)
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static void Resume(Routine routine)
        {
            if (routine.owner.destroyed)
            {
                return;
            }
            try
            {
                if (!routine.steps.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                return;
            }
            routine.frame = Time.frameCount;
            routine.due = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.www = routine.steps.Current as WWW;
            routines.Add(routine);
        }

        /// <summary>Awake the first time the component is active, then OnEnable while it is enabled.</summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (loading || behaviour.destroyed || !behaviour.gameObject.activeSelf)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.enabledSent && behaviour.gameObject.activeSelf)
            {
                behaviour.enabledSent = true;
                Call(behaviour, "OnEnable");
            }
        }

        internal static void Sleep(MonoBehaviour behaviour)
        {
            if (behaviour.enabledSent)
            {
                behaviour.enabledSent = false;
                Call(behaviour, "OnDisable");
            }
        }

        /// <summary>Calls the named method, taking at most args.Length arguments; false when the
        /// component has none.</summary>
        internal static bool Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var key = (behaviour.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= args.Length);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(behaviour, args.Take(method.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + key.Item1.Name + "." + name + ")");
            }
            return true;
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                Call(behaviour, "OnApplicationQuit");
            }
            QuitRequested = true;
        }

        static List<MonoBehaviour> Live(params GameObject[] only)
        {
            return (only.Length > 0 ? only : (IEnumerable<GameObject>)objects).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(b => !b.destroyed && b.gameObject.activeSelf).ToList();
        }

        static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                {
                    Sleep(behaviour);
                }
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject gameObject)
            {
                gameObject.SetActive(false);
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            obj.destroyed = true;
        }

        /// <summary>Replaces the scene's objects with those that its builder makes. Awake and
        /// OnEnable wait until every object and field is set, as when Unity loads a scene.</summary>
        static void Load(string name)
        {
            pendingScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            objects.ToList().ForEach(Remove);
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            loadedLevel = sceneNames.IndexOf(name);
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            Debug.Log("Scene loaded: " + name);
            foreach (MonoBehaviour behaviour in Live())
            {
                Wake(behaviour);
            }
        }
    }
}
