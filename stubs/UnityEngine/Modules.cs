// Plain stand-in for the Unity engine's UI, navigation, scene and event modules.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.AI
{
    // Walks straight towards its destination over a flat walkable ground at y = 0.
    public class NavMeshAgent : Behaviour
    {
        const float speed = 3.5f;
        Vector3 target;

        public float stoppingDistance;
        public bool isStopped;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance => hasPath ? (target - transform.position).magnitude : 0f;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasPath = true;
            }
        }

        /// <summary>
        /// Unlike Unity's agent, this one ignores stoppingDistance and has no acceleration: it
        /// moves at a fixed 3.5 units a second all the way to the destination.
        /// </summary>
        internal void Walk(float deltaTime)
        {
            Vector3 start = transform.position;
            if (hasPath && !isStopped)
                transform.position = Vector3.MoveTowards(start, target, speed * deltaTime);
            velocity = (transform.position - start) * (1f / deltaTime);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>
        /// Unity searches the baked NavMesh in the given areas; this stub ignores areaMask and
        /// drops the point to y = 0, succeeding when it lies within maxDistance of that plane.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name) => this.name = name;
        public string name { get; }
    }

    // A scene is the code that the host registers under its name; a scene asked for comes in on the next frame.
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Action> requests = new List<Action>();
        static Scene active;
        internal static string building;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;
        public static void LoadScene(string sceneName, LoadSceneMode mode) => requests.Add(() => Load(sceneName, mode));
        public static void UnloadSceneAsync(string sceneName) => requests.Add(() => Drop(o => o.scene.name == sceneName));
        public static void SetActiveScene(Scene scene) => active = scene;

        internal static Scene SceneForNewObjects() => building != null ? new Scene(building) : active;

        internal static void LoadRequested()
        {
            var now = requests.ToList();
            requests.Clear();
            now.ForEach(request => request());
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Drop(o => true);
                active = new Scene(sceneName);
            }
            building = sceneName;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                building = null;
            }
            Engine.objects.Where(o => o && o.scene.name == sceneName).ToList().ForEach(Engine.Awake);
            Engine.Run(() => sceneLoaded?.Invoke(new Scene(sceneName), mode));
        }

        static void Drop(Func<GameObject, bool> which) => Engine.objects.Where(o => o && which(o)).ToList().ForEach(Object.Destroy);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
