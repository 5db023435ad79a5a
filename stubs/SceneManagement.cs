/*
 * Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). Not the engine: the
 * host registers each scene as the code that builds it; a load drops every object at the start of
 * the next frame and builds the scene again.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active, pending;

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName) => pending = sceneName;

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending;
            pending = null;
            Engine.Clear();
            Engine.Out.WriteLine("scene " + active);
            scenes[active]();
        }
    }
}
