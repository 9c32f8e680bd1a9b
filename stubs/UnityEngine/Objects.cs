// Plain stand-in for the Unity engine: objects, game objects, components and scripts' coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }
        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// Destruction happens at once here, so the object compares equal to null right after the
        /// call; Unity delays it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.components.OfType<MonoBehaviour>().Where(behaviour => behaviour && behaviour.awoken).ToList().ForEach(behaviour => Engine.Send(behaviour, "OnDestroy"));
                gameObject.components.ForEach(component => component.destroyed = true);
                gameObject.transform.children.ForEach(child => Destroy(child.gameObject));
            }
            else if (obj is Component component)
            {
                // Destroying a single MonoBehaviour sends it no OnDestroy in this stub, unlike
                // Unity.
                component.gameObject.components.Remove(component);
            }
        }

        // A destroyed object equals null and converts to false, as in Unity.
        static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;
        public static implicit operator bool(Object obj) => !IsNull(obj);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene = SceneManager.SceneForNewObjects();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public Scene scene { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Awake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Awake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive children too, unlike Unity's default GetComponentInChildren, which
        /// returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            return own != null ? own : transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub; Unity throws for it.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);
        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal bool running => this && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }
    }

    public class ScriptableObject : Object { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object waitingFor;
        float secondsLeft;
        int resumedFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Called once in the frame after Update and once at its end; each wait lets the routine go on in its own phase.
        internal void Step(bool endOfFrame)
        {
            done |= !owner;
            if (done || (waitingFor is WaitForEndOfFrame) != endOfFrame || !endOfFrame && resumedFrame == Time.frameCount)
                return;
            if (waitingFor is Coroutine inner && !inner.done)
                return;
            if (waitingFor is WaitForSeconds && (secondsLeft -= Time.deltaTime) > 0.0001f)
                return;
            Resume();
        }

        internal void Resume()
        {
            resumedFrame = Time.frameCount;
            done = true;
            Engine.Run(() => done = !routine.MoveNext());
            waitingFor = done ? null : routine.Current;
            if (waitingFor is WaitForSeconds wait)
                secondsLeft = wait.seconds;
        }
    }
}
