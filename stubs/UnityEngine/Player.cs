// Stand-in for the Unity engine: the player loop that the host calls once a frame, time, input,
// coroutines and trigger contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// One frame of 0.02 s: Awake, then Start (in the order the objects were made), FixedUpdate,
    /// trigger checks, Update, then the coroutines step. Input given by the host holds for the next frame.
    /// </summary>
    public static class Player
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int startFrame;
            public float wakeTime;
            public bool stopped;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly List<KeyCode> keys = new List<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        static int frame;

        public static IEnumerable<GameObject> roots => objects.Where(o => o.transform.parent == null);

        internal static void Add(GameObject gameObject) { objects.Add(gameObject); }

        internal static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform)
                Remove(child.gameObject);
        }

        /// <summary>Empties the scene and the clock, as a new start of the player.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            keys.Clear();
            touches.Clear();
            frame = 0;
            Time.time = 0;
            RenderSettings.skybox = null;
            PlayerPrefs.Reload();
        }

        public static void PressKey(KeyCode key) { keys.Add(key); }
        public static void Touch(float x) { touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, 0) }); }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            Input.keys = keys.ToList();
            Input.touches = touches.ToArray();
            keys.Clear();
            touches.Clear();

            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken).ToList())
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started).ToList())
                if (behaviour.gameObject.activeInHierarchy && behaviour.enabled)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which may run it zero,
            // one or several times in a frame to keep its fixed step.
            SendToRunning("FixedUpdate");
            Triggers();
            SendToRunning("Update");
            StepCoroutines();

            Input.keys = new List<KeyCode>();
            Input.touches = new Touch[0];
            // Every source that does not loop is stopped at the end of each frame, unlike Unity,
            // where a started clip plays on until its end.
            foreach (AudioSource source in objects.SelectMany(o => o.components).OfType<AudioSource>())
                if (!source.loop) source.Stop();
        }

        /// <summary>Sends OnApplicationQuit, as the player does when it closes.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Behaviours().ToList())
                if (behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "OnApplicationQuit");
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>();

        static void SendToRunning(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started).ToList())
                if (behaviour.gameObject.activeInHierarchy && behaviour.enabled && objects.Contains(behaviour.gameObject))
                    Send(behaviour, message);
        }

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length)
                method.Invoke(behaviour, args);
        }

        /// <summary>Two active colliders, one a trigger, whose boxes begin to overlap.</summary>
        static void Triggers()
        {
            List<Collider> colliders = objects.SelectMany(o => o.components).OfType<Collider>()
                .Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                        now.Add((a, b));
                }
            foreach ((Collider a, Collider b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(behaviour, "OnTriggerEnter", b);
                foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(behaviour, "OnTriggerEnter", a);
            }
            touching = now;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps, startFrame = frame };
            routines.Add(routine);
            Step(routine);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Routine routine in routines.Where(r => r.owner == owner))
                routine.stopped = true;
        }

        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext())
                routine.stopped = true;
            else
                routine.wakeTime = routine.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        /// <summary>Each running coroutine steps once; a wait ends when that much game time has passed.</summary>
        static void StepCoroutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                if (routine.stopped || routine.startFrame == frame)
                    continue;
                if (!routine.owner.gameObject.activeInHierarchy || !objects.Contains(routine.owner.gameObject))
                    routine.stopped = true;
                else if (Time.time + 0.0001f >= routine.wakeTime)
                    Step(routine);
            }
            routines.RemoveAll(r => r.stopped);
        }
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s, unlike Unity, where deltaTime is the measured length of the last frame,
        /// so game time here is always 0.02 s times the frame count.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 720 pixels, unlike Unity, where width is the current width of the screen or
        /// window.
        /// </summary>
        public static int width => 720;
    }

    public enum KeyCode { A, Q, S, X, Z, LeftArrow, RightArrow }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static List<KeyCode> keys = new List<KeyCode>();

        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
