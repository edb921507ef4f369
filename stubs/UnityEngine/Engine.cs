// Stand-in for the Unity engine's player loop: simulated time, messages, coroutines and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading;
        static double fixedTimeLeft;

        /// <summary>
        /// Runs frames for the given span of unscaled game time, stopping early once until answers true.
        /// </summary>
        public static bool Run(float seconds, Func<bool> until = null)
        {
            for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
            {
                Frame();
                if (until != null && until())
                    return true;
            }
            return false;
        }

        static void Frame()
        {
            Time.frameCount++;
            // Every frame here advances unscaled time by exactly FrameTime, so Run(1) runs 50
            // frames whatever the real time, whereas Unity's frame length follows real time.
            Time.unscaledTimeValue += FrameTime;
            Time.timeValue += FrameTime * Time.timeScale;
            fixedTimeLeft += FrameTime * Time.timeScale;
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-9)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (var behaviour in Behaviours())
                    if (behaviour.started && behaviour.isActiveAndEnabled)
                        Send(behaviour, "FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            foreach (var behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (var behaviour in Behaviours())
                if (behaviour.isActiveAndEnabled)
                    Send(behaviour, "Update");
            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.done && coroutine.frame < Time.frameCount && coroutine.Ready())
                    Step(coroutine);
            coroutines.RemoveAll(c => c.done);
            SceneManager.LoadPending();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var gameObject in objects)
                if (gameObject.activeInHierarchy)
                    foreach (var component in gameObject.components)
                        if (component is MonoBehaviour behaviour)
                            list.Add(behaviour);
            return list;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found))
                return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return methods[(type, name)] = found;
        }

        /// <summary>
        /// Sends a message by reflection, to private methods too, as Unity does.
        /// </summary>
        internal static void Send(Component target, string message, object argument = null)
        {
            var method = FindMethod(target.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void SendToAll(GameObject target, string message, object argument)
        {
            foreach (var component in target.components.ToArray())
                if (component is MonoBehaviour)
                    Send(component, message, argument);
        }

        /// <summary>
        /// Awake on first activation and OnEnable on each, down through the children that are active.
        /// </summary>
        internal static void Activate(GameObject gameObject)
        {
            foreach (var component in gameObject.components.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                    return;
                if (!(component is MonoBehaviour behaviour))
                    continue;
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
                if (behaviour.enabled && !behaviour.onEnabled && gameObject.activeInHierarchy)
                {
                    behaviour.onEnabled = true;
                    Send(behaviour, "OnEnable");
                }
            }
            foreach (var child in gameObject.transform.children.ToArray())
                if (child.gameObject.activeSelf && gameObject.activeInHierarchy)
                    Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject gameObject)
        {
            foreach (var component in gameObject.components)
            {
                if (component is MonoBehaviour behaviour)
                {
                    // Leaving the active hierarchy sends no OnDisable here, unlike Unity, which
                    // calls OnDisable on each enabled behaviour; only the flag is cleared and the
                    // coroutines are stopped.
                    behaviour.onEnabled = false;
                    behaviour.StopAllCoroutines();
                }
            }
            foreach (var child in gameObject.transform.children)
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var coroutine in coroutines)
                if (ReferenceEquals(coroutine.owner, owner) && (name == null || coroutine.name == name))
                    coroutine.done = true;
        }

        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                return;
            }
            coroutine.frame = Time.frameCount;
            var wait = coroutine.routine.Current;
            coroutine.realtime = wait is WaitForSecondsRealtime;
            // Only WaitForSeconds and WaitForSecondsRealtime delay a coroutine here, and any other
            // yielded value resumes it one frame later; in Unity, a yielded Coroutine or
            // IEnumerator makes the caller wait until that routine has finished.
            coroutine.until = wait is WaitForSeconds scaled ? Time.timeValue + scaled.seconds
                : wait is WaitForSecondsRealtime unscaled ? Time.unscaledTimeValue + unscaled.seconds : 0;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done, realtime;
        internal int frame;
        internal double until;

        internal bool Ready() => (realtime ? Time.unscaledTimeValue : Time.timeValue) >= until - 1e-6;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        /// <summary>
        /// Unity exposes time, unscaledTime and frameCount as public read-only properties, while
        /// here these values are internal fields.
        /// </summary>
        internal static double timeValue, unscaledTimeValue;
        internal static bool inFixedStep;
        internal static int frameCount;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : Engine.FrameTime * timeScale;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;

        /// <summary>
        /// The stand-in's own member: the code that builds a scene in place of a scene file.
        /// </summary>
        public static void Register(string sceneName, Action builder) => builders[sceneName] = builder;

        public static void LoadScene(string sceneName) => pending = sceneName;

        /// <summary>
        /// At the end of the frame every object not kept by DontDestroyOnLoad goes, then the scene is
        /// built and its active objects are woken.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            var builder = builders[pending];
            pending = null;
            foreach (var gameObject in Engine.objects.ToArray())
                if (gameObject.transform.parentField == null && !gameObject.keptOnLoad)
                    Object.Destroy(gameObject);
            Engine.loading = true;
            try
            {
                builder();
            }
            finally
            {
                Engine.loading = false;
            }
            foreach (var gameObject in Engine.objects.ToArray())
                if (gameObject.transform.parentField == null && gameObject.activeInHierarchy)
                    Engine.Activate(gameObject);
        }
    }
}
