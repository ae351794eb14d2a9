// Stand-in for the Unity engine: input, platform and screen. The host sets touches, mouse, keys and
// screen size before a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { Space }

    public enum RuntimePlatform { WindowsWebPlayer, LinuxPlayer }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouseHeld;
        internal static bool mouseWasHeld;

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !mouseWasHeld;

        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;

        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// The platform is fixed here, whereas Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }
}
