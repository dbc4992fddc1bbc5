// Stand-in for Unity (UnityEngine): input, time and the cursor. Unity can't be had here, so this is a
// plain replacement written for this project; the example sets the input before each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Backspace,
        Return,
        Escape,
        Space,
        I,
        O,
        R,
        RightArrow,
        LeftArrow,
        F4,
        Mouse0,
        Mouse1
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The text typed this frame.</summary>
        public static string inputString { get; private set; } = string.Empty;

        /// <summary>The cursor is locked at the centre of the screen in this game.</summary>
        public static Vector3 mousePosition
        {
            get { return new Vector3(Camera.screenWidth / 2f, Camera.screenHeight / 2f, 0); }
        }

        public static bool anyKeyDown
        {
            get { return down.Count > 0 || inputString.Length > 0; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key.ToString());
        }

        /// <summary>Unity's key names, such as "escape" or "i".</summary>
        public static bool GetKeyDown(string name)
        {
            KeyCode key;
            return Enum.TryParse(name, true, out key) && GetKeyDown(key);
        }

        public static bool GetMouseButton(int button)
        {
            return held.Contains("Mouse" + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains("Mouse" + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up.Contains("Mouse" + button);
        }

        public static bool GetButton(string name)
        {
            return held.Contains(name);
        }

        public static bool GetButtonDown(string name)
        {
            return down.Contains(name);
        }

        public static bool GetButtonUp(string name)
        {
            return up.Contains(name);
        }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }

        /// <summary>A key (KeyCode name) or virtual button goes down or up; Down and Up hold for the next frame.</summary>
        public static void SetButton(string name, bool isDown)
        {
            if (isDown && held.Add(name))
                down.Add(name);
            else if (!isDown && held.Remove(name))
                up.Add(name);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void Type(string text)
        {
            inputString = text;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            inputString = string.Empty;
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
        }
    }

    public static class Time
    {
        static double now;

        public static float time
        {
            get { return (float)now; }
        }

        public static float deltaTime { get; private set; }

        public static float smoothDeltaTime
        {
            get { return deltaTime; }
        }

        internal static void Advance(float step)
        {
            deltaTime = step;
            now += step;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}
