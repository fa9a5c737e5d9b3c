// Stand-in for the Unity engine: its objects, game objects and the components that the scripts use.
// Nothing is parented here, so every transform stands at the top of the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661 // == treats a destroyed object as null, as Unity's does; Equals stays by reference
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal float destroyAt = float.PositiveInfinity;

        public string name { get; set; }

        static bool Gone(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);

        /// <summary>
        /// Copies the original's whole GameObject into the scene, field by field; a field that pointed at the original's
        /// object or components points at the copy's. Gives back the copy of what it was handed.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var from = original as GameObject ?? ((Component)original).gameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
            copy.SetActive(from.activeSelf);
            var map = new Dictionary<object, object> { [from] = copy, [from.transform] = copy.transform };
            foreach (var c in from.components.Skip(1))
                map[c] = copy.AddComponent(c.GetType());
            foreach (var pair in map.Where(p => p.Key is Component))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            var value = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, value != null && map.TryGetValue(value, out var mapped) ? mapped : value);
                        }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (Object)map[original];
        }

        public static void Destroy(Object obj, float t)
        {
            // Only a GameObject is accepted here; a component fails this cast, where Unity would
            // destroy just that component.
            var go = (GameObject)obj;
            go.destroyAt = Math.Min(go.destroyAt, Time.time + t);
        }

        /// <summary>An array whose element type is the type asked for, of the active objects' components.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Host.ActiveComponents.Where(type.IsInstanceOfType).ToArray();
            var array = (Object[])Array.CreateInstance(type, found.Length);
            found.CopyTo(array, 0);
            return array;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Animation animation => GetComponent<Animation>();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            AddComponent<Transform>();
        }

        /// <summary>
        /// Only the flag changes; no OnEnable or OnDisable runs, as it would in Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // The name is copied once, so renaming the object later leaves its components' names
            // behind, unlike Unity, where a component's name is its object's.
            c.name = name;
            components.Add(c);
            if (Host.objects.Contains(this))
                Host.components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws for a tag missing from its tag
        /// list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Calls the method of that name after delay seconds of scaled time.</summary>
        public void Invoke(string methodName, float delay)
        {
            // A misspelt name gives null here and fails with NullReferenceException only when the
            // timer fires, where Unity only logs an error.
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Host.Schedule(this, Time.time + delay, () => method.Invoke(this, null), methodName);
        }

        public bool IsInvoking(string methodName) => Host.Pending(this, methodName);

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (routine.MoveNext())
                Host.Schedule(this, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), () => StartCoroutine(routine));
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 localPosition { get => position; set => position = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        /// <summary>Turns about the transform's own axes.</summary>
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);

        public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionY = 4,
        FreezeRotationX = 16,
        FreezeRotationZ = 64,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        public Vector3 position => transform.position;

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    /// <summary>Every collider here is a sphere round its transform's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public enum WrapMode { Once = 1, Loop = 2, ClampForever = 8 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public WrapMode wrapMode = WrapMode.Once;
        public int layer;
        public float length = 1;
        internal bool playing;
        internal float time;
    }

    public class Animation : Component
    {
        [NonSerialized] Dictionary<string, AnimationState> states;

        public AnimationState this[string name]
        {
            get
            {
                states ??= new Dictionary<string, AnimationState>();
                if (!states.TryGetValue(name, out var state))
                    states[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        IEnumerable<AnimationState> All => states?.Values ?? Enumerable.Empty<AnimationState>();

        public bool isPlaying => All.Any(s => s.playing);

        public bool IsPlaying(string name) => states != null && states.TryGetValue(name, out var s) && s.playing;

        public bool Play(string name) => Play(name, PlayMode.StopSameLayer);

        /// <summary>Plays the state from its start unless it is playing already, and stops the others of its layer, or all.</summary>
        public bool Play(string name, PlayMode mode)
        {
            var state = this[name];
            foreach (var other in All.Where(s => s != state && (mode == PlayMode.StopAll || s.layer == state.layer)))
                other.playing = false;
            if (!state.playing)
                state.time = 0;
            state.playing = true;
            return true;
        }

        public void Stop()
        {
            foreach (var s in All)
                s.playing = false;
        }

        public void Stop(string name) => this[name].playing = false;

        internal void Advance(float deltaTime)
        {
            foreach (var s in All.Where(s => s.playing))
            {
                s.time += deltaTime;
                if (s.wrapMode == WrapMode.Once && s.time >= s.length)
                    s.playing = false;
            }
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float minDistance = 1;

        /// <summary>
        /// Playing only appends a Sound line to Host.Events; volume, minDistance and volumeScale
        /// have no effect.
        /// </summary>
        public void Play() => Host.Events.Add("Sound " + clip.name);

        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.Events.Add("Sound " + clip.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
