// Stands in for the Unity engine's scene loading: the host registers how each scene is built.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>
        /// For the host: the name of the scene that was built last.
        /// </summary>
        public static string activeSceneName { get; internal set; }

        /// <summary>
        /// For the host: build creates the scene's objects, as loading a scene file would.
        /// </summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>
        /// The scene is loaded at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !builders.ContainsKey(sceneName))
            {
                Console.WriteLine("Scene '" + sceneName + "' can't be loaded: the host has no scene of that name.");
                return;
            }
            pending = sceneName;
        }
    }
}
