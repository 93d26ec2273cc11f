// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host registers a builder for
// each scene; a load takes place at the end of the frame, keeping only DontDestroyOnLoad objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>Host side: the builder that creates what the scene holds.</summary>
        public static void Register(string sceneName, Action builder) { builders[sceneName] = builder; }

        public static void LoadScene(string sceneName) { pending = sceneName; }

        internal static bool LoadPending()
        {
            if (pending == null) return false;
            Action builder = builders[pending];
            pending = null;
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (!root.keepOnLoad) root.DestroyTree();
            }
            Engine.Build(builder);
            return true;
        }
    }
}
