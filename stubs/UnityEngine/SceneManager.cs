// A plain stand-in for the Unity engine: the build list of scenes, each built by the host in code.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active = new Scene { buildIndex = -1 };
        static int? asked;

        public static Scene GetActiveScene() => active;

        // For the host: a scene's build index is its place in the list.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void LoadScene(string sceneName) => Ask(scenes.FindIndex(s => s.name == sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => Ask(sceneBuildIndex, "#" + sceneBuildIndex);

        static void Ask(int index, string scene)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Console.Error.WriteLine($"Scene '{scene}' can't be loaded: it is not in the build list.");
                return;
            }
            asked = index;
        }

        // At the end of a frame: every object leaves and the asked scene is built.
        internal static void LoadAsked()
        {
            if (asked is int index)
            {
                asked = null;
                Engine.Clear();
                active = new Scene { name = scenes[index].name, buildIndex = index };
                scenes[index].build();
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            asked = null;
            active = new Scene { buildIndex = -1 };
        }
    }
}
