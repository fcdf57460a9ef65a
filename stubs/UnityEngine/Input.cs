// A plain stand-in for the Unity engine: time, input fed by the host, the cursor and textures.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Every frame lasts one fixed physics step, 0.02 s scaled by timeScale; Unity measures the
        /// real time since the last frame.
        /// </summary>
        public static float deltaTime => Physics.Step * timeScale;
    }

    /// <summary>
    /// Only these keys exist here, a few of Unity's many.
    /// </summary>
    public enum KeyCode
    {
        A,
        D,
        N,
        Q,
        R,
        S,
        W
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsHeld = new HashSet<int>(), buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        // For the host: a key set held is "down" in the frame that follows.
        public static void SetKey(KeyCode key, bool held) => Set(keysHeld, keysDown, key, held);

        public static void SetMouseButton(int button, bool held) => Set(buttonsHeld, buttonsDown, button, held);

        static void Set<T>(HashSet<T> held, HashSet<T> down, T what, bool isHeld)
        {
            if (!isHeld)
            {
                held.Remove(what);
            }
            else if (held.Add(what))
            {
                down.Add(what);
            }
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            keysHeld.Clear();
            buttonsHeld.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum CursorMode
    {
        ForceSoftware
    }

    // Keeps the cursor for the host to read; nothing is drawn.
    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }
        public static CursorMode mode { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
            mode = cursorMode;
        }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}
