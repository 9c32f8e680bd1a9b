// Plain stand-in for the Unity engine: the player's frame loop, time, input, log and application.
// Frame, Input.Hold and SceneManager.Register are the only members that Unity itself does not have:
// through them the host runs the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            Input.NextFrame();
            SceneManager.LoadRequested();
            foreach (var behaviour in All<MonoBehaviour>())
            {
                if (behaviour.running && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Triggers();
            // Only Start and Update are sent; unlike Unity, neither FixedUpdate nor LateUpdate
            // runs.
            foreach (var behaviour in All<MonoBehaviour>())
            {
                if (behaviour.running && behaviour.started)
                    Send(behaviour, "Update");
            }
            Resume(false);
            DG.Tweening.Tween.Advance(deltaTime);
            foreach (var agent in All<NavMeshAgent>())
            {
                if (agent.running)
                    agent.Walk(deltaTime);
            }
            Resume(true);
            objects.RemoveAll(o => !o);
        }

        static List<T> All<T>() => objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        // Awake runs once an object is active and, in a scene being loaded, once all of the scene's objects exist.
        internal static void Awake(GameObject gameObject)
        {
            if (SceneManager.building != null || !gameObject.activeInHierarchy)
                return;
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            gameObject.transform.children.ToList().ForEach(child => Awake(child.gameObject));
        }

        static void Triggers()
        {
            var colliders = All<SphereCollider>();
            touching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    bool overlap = (a.transform.position - b.transform.position).magnitude < a.radius + b.radius;
                    // Unlike Unity, trigger messages need no Rigidbody, and box colliders never
                    // send any.
                    if (!a.isTrigger && !b.isTrigger || overlap == touching.Contains((a, b)))
                        continue;
                    string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                    if (overlap)
                        touching.Add((a, b));
                    else
                        touching.Remove((a, b));
                    a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, message, b));
                    b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, message, a));
                }
            }
        }

        static void Resume(bool endOfFrame)
        {
            coroutines.ToList().ForEach(coroutine => coroutine.Step(endOfFrame));
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                Run(() => method.Invoke(script, args));
        }

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException invocation)
                    e = invocation.InnerException;
                Application.Log(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is whatever Frame is given, 0.02 from the host, not measured time as in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { UpArrow, DownArrow }

    public static class Input
    {
        static IDictionary<string, float> held = new Dictionary<string, float>();
        static HashSet<string> heldLastFrame = new HashSet<string>();
        static HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// Releases everything, then holds these buttons, keys (by KeyCode name) and axes (by value) from the next frame on.
        /// </summary>
        public static void Hold(IDictionary<string, float> inputs)
        {
            held = inputs;
            heldLastFrame.Clear();
        }

        internal static void NextFrame()
        {
            pressed = new HashSet<string>(held.Keys.Where(name => !heldLastFrame.Contains(name)));
            heldLastFrame = new HashSet<string>(held.Keys);
        }

        public static bool anyKeyDown => pressed.Count > 0;
        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0f;
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKey(KeyCode key) => GetButton(key.ToString());
        public static float GetAxisRaw(string axisName) => held.TryGetValue(axisName, out float value) ? value : 0f;
        /// <summary>
        /// Unity's GetAxis eases keyboard input towards the held value; here it jumps there at
        /// once.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    }

    public enum LogType { Error, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(LogType.Log, message);
        public static void LogError(object message) => Application.Log(LogType.Error, message);

        // An editor gizmo: nothing is drawn here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static event Action<string, string, LogType> logMessageReceived;
        public static event Action quitting;

        /// <summary>
        /// Quit only raises quitting; unlike a Unity player, the program keeps running until the
        /// host stops reading input.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        internal static void Log(LogType type, object message, string stackTrace = "") => logMessageReceived?.Invoke(message?.ToString(), stackTrace, type);
    }
}
