// Stand-in for the Unity engine: the built-in components the scripts use. Nothing is drawn, heard or
// simulated: Camera, Renderer, AudioSource, Animation, Animator and Rigidbody keep their fields and
// what they were asked to do. Physics messages are not computed; a host sends OnTriggerEnter and the
// like with the Collider or Collision it means.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        float? setAspect;

        /// <summary>Screen.width / Screen.height unless set, as the engine computes it.</summary>
        public float aspect { get { return setAspect ?? (float)Screen.width / Screen.height; } set { setAspect = value; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public bool isPlaying { get; private set; }
        [NonSerialized] public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// isPlaying stays true until Stop or Pause, since no clip ever ends here; in the engine it
        /// turns false when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip shot) { oneShots.Add(shot); }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        /// <summary>
        /// Both material and sharedMaterial read and write the same entry, so a change reaches
        /// every holder of that Material; the engine's material makes a per-renderer copy on first
        /// access.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
        public Material sharedMaterial { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool isPlaying { get { return playing != null; } }
        /// <summary>
        /// Leaves playing unchanged and reports success, while the engine starts the default clip.
        /// </summary>
        public bool Play() { return true; }
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation) { playing = animation; }
        public void Stop() { playing = null; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public int nameHash { get { return Animator.StringToHash("Base Layer." + state); } }
        public int fullPathHash { get { return nameHash; } }
        public int shortNameHash { get { return Animator.StringToHash(state); } }
        public bool IsName(string name) { return name == state || name == "Base Layer." + state; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string currentState = "";
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = currentState }; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0f; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        /// <summary>
        /// A trigger is stored as true and never consumed, as no state machine runs here; the
        /// engine resets it when a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }

        /// <summary>The engine's name hash: CRC-32 of the name.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
    }

    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16,
        FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public bool useGravity = true;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            // Velocity changes at once rather than in the next physics step. Force and
            // Acceleration scale by fixedDeltaTime, and Force and Impulse divide by mass. For
            // example, force (10,0,0) on mass 2 with ForceMode.Force adds 10 × 0.02 / 2 = 0.1 to
            // velocity.x, and with Impulse it adds 10 / 2 = 5.
            float dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
            float m = mode == ForceMode.Force || mode == ForceMode.Impulse ? mass : 1f;
            velocity += force * (dt / m);
        }

        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider { }

    /// <summary>What a host hands to OnCollisionEnter/Exit: the other object's collider.</summary>
    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>There is no collision geometry in the stand-in, so a ray never hits.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            return false;
        }
    }
}
