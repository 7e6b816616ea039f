// Stand-in for the Unity engine's player loop (Unity is not on these machines): the running scene,
// messages sent by name, coroutines, one frame at a time, and level loading through the host's
// builder. Driven by the host (example/).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int frame;
            public double until;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Action<int> levelBuilder;
        internal static int pendingLevel = -1;
        internal static AsyncOperation pendingOperation;
        static int frameCount;
        static double clock;

        /// <summary>A fresh start of the player on a platform, with the host's level builder.</summary>
        internal static void Reset(RuntimePlatform platform, Action<int> builder)
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            levelBuilder = builder;
            pendingLevel = -1;
            Application.platform = platform;
            Application.loadedLevel = 0;
            Application.hasQuit = false;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.pressed.Clear();
            Input.acceleration = Vector3.zero;
            Input.deviceOrientation = DeviceOrientation.Unknown;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
            Screen.orientation = ScreenOrientation.Unknown;
            Screen.sleepTimeout = 0;
        }

        internal static List<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Calls the method of that name, public or private, if the component has one; a
        /// method that returns IEnumerator is started as a coroutine.</summary>
        internal static bool Send(Component target, string name, object value = null)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != null; type = type.BaseType)
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null)
                return false;
            var args = method.GetParameters().Length == 1 ? new[] { value } : null;
            // An exception from the called method leaves Frame at once and ends the host's
            // command, whereas Unity logs a script's exception and carries on with the frame.
            if (method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
                StartCoroutine((MonoBehaviour)target, routine);
            return true;
        }

        internal static bool Broadcast(GameObject target, string name, object value)
        {
            bool received = false;
            foreach (var component in target.components.ToList())
                received |= Send(component, name, value);
            return received;
        }

        /// <summary>Runs the coroutine to its first yield at once, as the engine does.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frameCount;
            if (routine.wait is WaitForSeconds seconds)
                routine.until = clock + seconds.seconds;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner)
                    routines.Remove(routine);
                else if (endOfFrame ? routine.wait is WaitForEndOfFrame : routine.wait switch
                {
                    WaitForEndOfFrame => false,
                    WaitForSeconds => clock >= routine.until,
                    AsyncOperation operation => operation.isDone,
                    _ => frameCount > routine.frame,
                })
                    Step(routine);
            }
        }

        static void Awake()
        {
            foreach (var behaviour in All<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        static void Update(string message)
        {
            foreach (var behaviour in All<MonoBehaviour>().Where(b => b.enabled && b.started))
                Send(behaviour, message);
        }

        /// <summary>One frame of the given length in seconds.</summary>
        internal static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            clock += Time.deltaTime;
            frameCount++;
            Awake();
            // Start goes to every new behaviour, enabled or not, unlike Unity, which holds Start
            // back until a disabled script is enabled.
            foreach (var behaviour in All<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Update("Update");
            Resume(false);
            Update("LateUpdate");
            Resume(true);
            Input.pressed.Clear();
            foreach (var target in doomed)
                Remove(target);
            doomed.Clear();
            if (pendingLevel >= 0)
                Load();
        }

        static void Remove(Object target)
        {
            target.destroyed = true;
            if (target is Component component)
                component.gameObject.components.Remove(component);
            else if (target is GameObject gameObject)
            {
                objects.Remove(gameObject);
                foreach (var each in gameObject.components)
                    each.destroyed = true;
            }
        }

        static void Load()
        {
            int level = pendingLevel;
            pendingLevel = -1;
            foreach (var gameObject in objects.Where(o => !o.keep).ToList())
                Remove(gameObject);
            Application.loadedLevel = level;
            levelBuilder(level);
            Awake();
            foreach (var behaviour in All<MonoBehaviour>())
                Send(behaviour, "OnLevelWasLoaded", level);
            if (pendingOperation != null)
                pendingOperation.isDone = true;
            pendingOperation = null;
        }
    }
}
