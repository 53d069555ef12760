// Stand-in for the Unity engine: the player loop, scene loading, time and input. The host (the
// example) builds each scene through Engine.sceneBuilder, presses keys and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs the current scene one frame at a time, 60 frames a second.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool touchBegan;
        internal static string pendingScene;
        private static readonly List<KeyValuePair<int, IEnumerator>> routines = new List<KeyValuePair<int, IEnumerator>>();
        private static int frameCount;

        public static Action<string> sceneBuilder;

        public static string sceneName { get; private set; }

        /// <summary>
        /// Disables and destroys every object of the scene, builds the named one, then runs Awake
        /// and OnEnable on all its behaviours, then Start.
        /// </summary>
        public static void Load(string name)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => behaviour.awoken && behaviour.enabled))
            {
                behaviour.Call("OnDisable");
            }
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
                obj.components.ForEach(component => component.destroyed = true);
            }
            objects.Clear();
            routines.Clear();
            sceneName = name;
            sceneBuilder(name);
            WakeUp();
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        public static void BeginTouch() => touchBegan = true;

        /// <summary>
        /// One frame: physics, Update, due coroutines, LateUpdate; a scene asked for loads at its end.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            WakeUp();
            foreach (Rigidbody2D body in ActiveComponents().OfType<Rigidbody2D>())
            {
                body.Simulate();
            }
            Run("Update");
            foreach (KeyValuePair<int, IEnumerator> routine in routines.Where(routine => routine.Key <= frameCount).ToList())
            {
                routines.Remove(routine);
                StartRoutine(routine.Value);
            }
            Run("LateUpdate");
            keysDown.Clear();
            touchBegan = false;
            if (pendingScene != null)
            {
                string next = pendingScene;
                pendingScene = null;
                Load(next);
            }
        }

        /// <summary>
        /// Runs the routine to its next yield and keeps it until the frame it waits for.
        /// </summary>
        internal static void StartRoutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                int frames = wait == null ? 1 : (int)Math.Round(wait.seconds / Time.deltaTime);
                routines.Add(new KeyValuePair<int, IEnumerator>(frameCount + frames, routine));
            }
        }

        internal static List<Component> ActiveComponents() => objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components).ToList();

        private static IEnumerable<MonoBehaviour> Behaviours() => ActiveComponents().OfType<MonoBehaviour>();

        private static void WakeUp()
        {
            List<MonoBehaviour> behaviours = Behaviours().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
                if (behaviour.enabled)
                {
                    behaviour.Call("OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started && behaviour.enabled))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        }

        private static void Run(string methodName)
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(behaviour => behaviour.started && behaviour.enabled))
            {
                behaviour.Call(methodName);
            }
        }
    }

    /// <summary>
    /// The engine's clock: every frame lasts 1/60 s.
    /// </summary>
    public static class Time
    {
        public static float deltaTime => 1f / 60f;
    }

    /// <summary>
    /// Suspends a coroutine for that many seconds of frames.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Space, D, Escape }

    public enum TouchPhase { Began }

    /// <summary>
    /// One finger on the screen.
    /// </summary>
    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>
    /// A key pressed or a touch begun by the host holds for the next frame only.
    /// </summary>
    public static class Input
    {
        public static int touchCount => Engine.touchBegan ? 1 : 0;

        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);

        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Began };
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads a scene at the end of the current frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
