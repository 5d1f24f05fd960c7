// Stand-in for the Unity engine, not Unity's code: the frame loop on game time, scenes, input, and
// the static helpers that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    /// <summary>
    /// The host's side: build settings, the frame loop, input and the screen.
    /// </summary>
    public static class Engine {
        /// <summary>
        /// Where each thing a player would see or hear is written, a line each.
        /// </summary>
        public static TextWriter screen = Console.Out;
        /// <summary>
        /// The loaded scene's objects.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static List<(string name, Action build)> scenes;
        internal static int? next;
        internal static int active;
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;

        /// <summary>
        /// A coroutine, or with steps null an Invoke of method, due at game time at.
        /// </summary>
        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float at;
        }

        /// <summary>
        /// Starts the game afresh at time 0 with the build settings (each scene's name and what builds
        /// its objects); the first frame loads the given scene.
        /// </summary>
        public static void Play(List<(string name, Action build)> buildSettings, int scene) {
            scenes = buildSettings;
            frame = 0;
            Time.time = 0;
            quit = false;
            down.Clear();
            up.Clear();
            next = scene;
        }

        /// <summary>
        /// Presses the key for the next frame.
        /// </summary>
        public static void Press(KeyCode key) => down.Add(key);

        public static void Release(KeyCode key) => up.Add(key);

        public static void Show(string line) => screen.WriteLine($"{Time.time,6:F2}  {line}");

        /// <summary>
        /// Runs one frame of one fixed step, then moves Time.time on to the next frame.
        /// </summary>
        public static void Step() {
            if (next is int index) {
                objects.ForEach(o => o.destroyed = true);
                objects.Clear();
                routines.Clear();
                touching.Clear();
                active = index;
                next = null;
                Show($"scene {index} {scenes[index].name} loaded");
                scenes[index].build();
            }
            foreach (var b in Behaviours()) {
                if (b.enabled && !b.started) {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (var b in Behaviours()) {
                if (b.enabled) b.Send("FixedUpdate");
            }
            Triggers();
            foreach (var b in Behaviours()) {
                if (b.enabled) b.Send("Update");
            }
            foreach (var r in routines.ToList()) {
                if (r.owner && Time.time >= r.at - 1e-4f) Resume(r);
            }
            foreach (var o in doomed) {
                o.destroyed = true;
                objects.Remove(o as GameObject);
            }
            doomed.Clear();
            down.Clear();
            up.Clear();
            // 50 frames a second, one a fixed step; dividing keeps each frame's time exact.
            Time.time = ++frame / 50f;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        /// <summary>
        /// Calls a due Invoke, or runs a coroutine on to its next yield and books its wait.
        /// </summary>
        internal static void Resume(Routine r) {
            routines.Remove(r);
            if (r.steps == null) {
                r.owner.Send(r.method);
            } else if (r.steps.MoveNext()) {
                r.at = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0.01f);
                routines.Add(r);
            }
        }

        /// <summary>
        /// Sends OnTriggerEnter, or OnTriggerExit, to both objects when two colliders' boxes begin, or
        /// stop, overlapping.
        /// </summary>
        static void Triggers() {
            var all = objects.SelectMany(o => o.components).OfType<Collider>().ToList();
            for (int i = 0; i < all.Count; i++) {
                for (int j = i + 1; j < all.Count; j++) {
                    Collider a = all[i], b = all[j];
                    bool now = a.Overlaps(b);
                    if (now == touching.Contains((a, b))) continue;
                    if (now) touching.Add((a, b));
                    else touching.Remove((a, b));
                    string message = now ? "OnTriggerEnter" : "OnTriggerExit";
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>()) m.Send(message, b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>()) m.Send(message, a);
                }
            }
        }
    }

    public static class Time {
        /// <summary>
        /// Game time in seconds at this frame.
        /// </summary>
        public static float time { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);
    }

    public enum KeyCode { None, A, S, D }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Counts game time, as WaitForSeconds does: the game never changes Time.timeScale, so the two agree.
    /// </summary>
    public class WaitForSecondsRealtime : WaitForSeconds {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    public static class Debug {
        public static void Log(object message) => Engine.Show(message?.ToString());
        public static void LogError(object message) => Engine.Show("error: " + message);
    }

    public static class Application {
        public static void Quit() {
            Engine.Show("application quit");
            Engine.quit = true;
        }
    }

    public static class Resources {
        /// <summary>
        /// An asset named by path when a file Resources/path.* ships beside the game, else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
            return found ? new T { name = path } : null;
        }
    }

    public static class Random {
        static readonly System.Random numbers = new System.Random();

        /// <summary>
        /// A whole number from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max) => numbers.Next(min, max);
    }

    public static class Mathf {
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex;
    }

    public static class SceneManager {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active };

        /// <summary>
        /// Swaps scenes at the next frame: the old scene's objects go, with their coroutines and Invokes.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;

        public static void LoadScene(string sceneName) {
            int index = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (index < 0) Debug.LogError($"Scene '{sceneName}' is not in the build settings, so it can't be loaded");
            else LoadScene(index);
        }
    }
}
