// Stand-in for Unity's player loop: the objects of the loaded levels, level loads and frames. The
// start and the tests drive it; Unity itself is not here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly List<GameObject> _objects = new List<GameObject>();

        public static IReadOnlyList<GameObject> Objects
        {
            get { return _objects; }
        }

        internal static void Add(GameObject gameObject)
        {
            _objects.Add(gameObject);
        }

        /// <summary>
        /// A new run of the game: no objects, no time, no saved values.
        /// </summary>
        public static void Reset()
        {
            _objects.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Application.loadedLevelName = string.Empty;
        }

        /// <summary>
        /// Drops the objects not kept by DontDestroyOnLoad, builds the level and tells the kept ones
        /// through OnLevelWasLoaded.
        /// </summary>
        public static void LoadLevel(int index, string name, Action buildLevel)
        {
            Application.loadedLevelName = name;
            _objects.RemoveAll(o => !o.keptOnLoad);
            var kept = _objects.ToList();
            buildLevel();
            foreach (var behaviour in kept.SelectMany(o => o.GetComponents<MonoBehaviour>()))
            {
                behaviour.Call("OnLevelWasLoaded", index);
            }
        }

        /// <summary>
        /// Lets the time pass in frames of the given length.
        /// </summary>
        public static void Run(float seconds, float frameSeconds)
        {
            for (var frame = (int)Math.Round(seconds / frameSeconds); frame > 0; frame--)
            {
                Frame(frameSeconds);
            }
        }

        /// <summary>
        /// Start once on scripts of active objects that have not started, Update on those still active,
        /// then the due Invokes and coroutines.
        /// </summary>
        private static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = _objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeSelf))
            {
                behaviour.Call("Update");
            }
            foreach (var behaviour in _objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
            {
                behaviour.RunTimers();
            }
        }
    }
}
