// Stand-in for the Unity engine: the engine's own part, which Unity plays and nothing here does — the
// scenes and their loading, the frame loop, input and the screen. example/ and tests/ drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        const float FrameTime = 1f / 60;

        /// <summary>The last frame's GUI: one line a drawn texture, button or label, with its Rect.</summary>
        public static readonly List<string> Drawn = new List<string>();
        /// <summary>What has no screen here: LoadLevel N, OpenURL url, Quit and Sound clipName.</summary>
        public static readonly List<string> Events = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<(MonoBehaviour owner, float due, Action run, string name)> timers = new List<(MonoBehaviour, float, Action, string)>();
        static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
        internal static IEnumerable<Component> ActiveComponents => objects.Where(o => o.activeSelf).SelectMany(o => o.components);
        internal static int? pendingLevel;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static (float x, float y)? mouseDown, mouseUp;
        static (float x, float y)? click;

        /// <summary>Registers a level index with its name and the method that builds it, as Unity's scene file would.</summary>
        public static void Register(int index, string name, Action build) => levels[index] = (name, build);

        /// <summary>Loads at once: every object goes (static fields stay), then the level's builder runs.</summary>
        public static void Load(int index)
        {
            if (!levels.TryGetValue(index, out var level))
            {
                Console.Error.WriteLine("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = level.name;
            level.build();
        }

        static void Clear()
        {
            foreach (var o in objects)
                Destroyed(o);
            objects.Clear();
            components.Clear();
            timers.Clear();
            pendingLevel = null;
        }

        static void Destroyed(GameObject o)
        {
            o.destroyed = true;
            foreach (var c in o.components)
                c.destroyed = true;
        }

        /// <summary>Empties the scene, time, input, prefs, Drawn and Events, for tests; timeScale goes back to 1.</summary>
        public static void Reset()
        {
            Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            keys.Clear();
            pressed.Clear();
            mouseDown = mouseUp = click = null;
            PlayerPrefs.values.Clear();
            Drawn.Clear();
            Events.Clear();
        }

        /// <summary>Takes the object out of the scene, to serve only as Instantiate's original.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            Remove(gameObject);
            return gameObject;
        }

        static void Remove(GameObject o)
        {
            objects.Remove(o);
            components.RemoveAll(c => c.gameObject == o);
        }

        /// <summary>GetKeyDown(key) and anyKeyDown are true in the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>Presses the mouse at (x, y), GUI pixels from the top left, in the next frame and lets go in the one after.</summary>
        public static void Click(float x, float y) => click = (x, y);

        internal static void Schedule(MonoBehaviour owner, float due, Action run, string name = null) => timers.Add((owner, due, run, name));

        internal static bool Pending(MonoBehaviour owner, string name) => timers.Any(t => t.owner == owner && t.name == name);

        static List<MonoBehaviour> Running() =>
            components.OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeSelf && !b.destroyed).ToList();

        static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, null);

        /// <summary>Runs one frame of 1/60 s, in Unity's order.</summary>
        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            (keys, pressed) = (pressed, keys);
            pressed.Clear();
            (mouseUp, mouseDown, click) = (mouseDown, click, null);

            foreach (var b in Running().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in Running().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in Running().Where(b => b.started))
                Call(b, "Update");

            for (int i; (i = timers.FindIndex(t => t.due <= Time.time)) >= 0;)
            {
                var timer = timers[i];
                timers.RemoveAt(i);
                if (timer.owner)
                    timer.run();
            }
            foreach (var c in components.ToList())
            {
                if (c is Animation animation && c.gameObject.activeSelf)
                    animation.Advance(Time.deltaTime);
                if (c is Rigidbody body)
                    body.transform.position += body.velocity * Time.deltaTime;
            }

            Drawn.Clear();
            foreach (var b in Running().Where(b => b.started))
                Call(b, "OnGUI");

            foreach (var o in objects.Where(o => o.destroyAt <= Time.time).ToList())
            {
                Destroyed(o);
                Remove(o);
            }
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                Load(level);
            }
        }
    }
}
