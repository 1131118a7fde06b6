// A stand-in for the engine, not the engine: the loop that starts and drives the behaviours, with
// its clock and its keyboard.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only the keys that the tests and the example bind.
    /// </summary>
    public enum KeyCode { None, UpArrow, DownArrow, A, C, L, S, T }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>
        /// True only on the frame the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);
    }

    /// <summary>
    /// The host's side: runs every behaviour that AddComponent handed it, finding its private
    /// Start, FixedUpdate, Update and LateUpdate by name.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// One played frame with these keys held: Start where not yet run, then FixedUpdate,
        /// Update and LateUpdate.
        /// </summary>
        public static void Frame(float deltaTime, params KeyCode[] held) => Run(deltaTime, held, true);

        /// <summary>
        /// One editor update, not playing: only classes marked [ExecuteInEditMode], no key held
        /// and no FixedUpdate.
        /// </summary>
        public static void EditorUpdate() => Run(0f, new KeyCode[0], false);

        /// <summary>
        /// Drops every behaviour, as when a scene is closed.
        /// </summary>
        public static void Clear() => behaviours.Clear();

        static void Run(float deltaTime, KeyCode[] held, bool playing)
        {
            Time.deltaTime = deltaTime;
            Input.previous = Input.held;
            Input.held = new HashSet<KeyCode>(held);
            var running = behaviours.Where(b => playing || b.GetType().IsDefined(typeof(ExecuteInEditModeAttribute), false)).ToList();
            foreach (var behaviour in running.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var message in playing ? new[] { "FixedUpdate", "Update", "LateUpdate" } : new[] { "Update", "LateUpdate" })
                foreach (var behaviour in running)
                    Call(behaviour, message);
        }

        static void Call(MonoBehaviour behaviour, string message) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }
}
