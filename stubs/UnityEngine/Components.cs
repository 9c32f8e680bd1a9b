// Plain stand-in for the Unity engine: the built-in components the scripts use. Nothing is drawn and
// no sound device is here: a sound that starts writes its clip's name to the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { DontSave }

    public enum ForceMode { VelocityChange }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects
            .Where(o => o && o.activeInHierarchy && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>())
            .FirstOrDefault(camera => camera && camera.enabled);
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;
        /// <summary>
        /// Stays true until Stop; in Unity it turns false when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Sound: " + clip.name);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => Debug.Log("Sound: " + oneShot.name);
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;

        // The torque is in the body's own axes; the spin is capped at maxAngularVelocity.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // Nothing here turns the body by angularVelocity, as Unity's physics step would.
            angularVelocity = angularVelocity + transform.rotation * torque;
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
        }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Shader : Object
    {
        static readonly string[] builtIn = { "Standard", "Unlit/Color", "Sprites/Default" };
        static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

        public static Shader Find(string name) => builtIn.Contains(name) ? new Shader { name = name } : null;

        public static int PropertyToID(string name)
        {
            if (!propertyIds.TryGetValue(name, out int id))
                propertyIds[name] = id = propertyIds.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        /// <summary>
        /// The shader is ignored; a Unity material keeps it, and GetFloat falls back to the
        /// shader's default rather than 0.
        /// </summary>
        public Material(Shader shader) { }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0f;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // Trigger messages pass between spheres that begin or stop overlapping.
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }
}
