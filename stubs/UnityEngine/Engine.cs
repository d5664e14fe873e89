// Stand-in of the Unity engine, not Unity itself: the engine's part of a frame, which the real
// engine runs on its own. The host program boots it, runs its frames and loads the scenes.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string pendingScene;
        private static Func<string, List<MonoBehaviour>> buildScene;
        private static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// Starts the engine afresh on the first scene; sceneBuilder makes a scene's behaviours by name.
        /// </summary>
        public static void Boot(Func<string, List<MonoBehaviour>> sceneBuilder, string firstScene)
        {
            buildScene = sceneBuilder;
            Time.timeScale = 1f;
            SceneManager.LoadScene(firstScene);
            LoadPending();
        }

        /// <summary>
        /// Replaces the current scene by the one LoadScene asked for: the old behaviours and their
        /// coroutines stop, the new ones are made and started.
        /// </summary>
        public static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            string scene = pendingScene;
            pendingScene = null;
            coroutines.Clear();
            behaviours = buildScene(scene);
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Start");
            }
        }

        /// <summary>
        /// One frame of the given seconds: every Update, then the coroutines whose wait has passed.
        /// </summary>
        public static void Frame(float seconds)
        {
            LoadPending();
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // The small margin absorbs the rounding of summed frame times.
                if (!coroutine.done && (coroutine.wait -= Time.deltaTime) <= 0.0001f)
                {
                    Resume(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        internal static void Resume(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.wait = coroutine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
            }
            else
            {
                coroutine.done = true;
            }
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }

        /// <summary>
        /// Start and Update are private in the scripts, so they are found by name.
        /// </summary>
        private static void Call(MonoBehaviour behaviour, string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            behaviour.GetType().GetMethod(method, flags)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
