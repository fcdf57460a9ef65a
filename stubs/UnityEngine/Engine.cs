// A plain stand-in for the Unity engine: the host's loop that runs the scene frame after frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy);

        // Objects made during a frame join at the next; scripts run in the order their objects were made.
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                List<GameObject> frame = Live().ToList();
                foreach (MonoBehaviour script in Scripts(frame).Where(s => !s.started))
                {
                    script.started = true;
                    script.Send("Start");
                }
                if (Time.timeScale > 0)
                {
                    Send(frame, "FixedUpdate");
                    Physics.Simulate(frame);
                }
                Send(frame, "Update");
                foreach (GameObject o in destroyed.ToList())
                {
                    Leave(o);
                }
                destroyed.Clear();
                Input.EndFrame();
                SceneManager.LoadAsked();
            }
        }

        // For a host that starts afresh: an empty scene and build list, time, input and cursor set back.
        public static void Reset()
        {
            Clear();
            SceneManager.Reset();
            Time.timeScale = 1;
            Input.Reset();
            Cursor.SetCursor(null, default, default);
        }

        internal static void Clear()
        {
            foreach (GameObject o in objects)
            {
                o.left = true;
            }
            objects.Clear();
            destroyed.Clear();
            Physics.touching.Clear();
        }

        static List<MonoBehaviour> Scripts(List<GameObject> frame) =>
            frame.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(List<GameObject> frame, string message)
        {
            foreach (MonoBehaviour script in Scripts(frame))
            {
                script.Send(message);
            }
        }

        static void Leave(GameObject o)
        {
            o.transform.parent?.children.Remove(o.transform);
            foreach (GameObject part in o.Tree())
            {
                part.left = true;
                objects.Remove(part);
            }
        }
    }
}
