// Stands in for the Unity engine: time, input, screen, stored preferences and the application,
// written from what src/ calls. The host says which keys are held and where preferences are kept.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// One frame of unscaled time.
        /// </summary>
        public const float step = 1f / 60f;

        public static float timeScale = 1f;

        public static float deltaTime
        {
            get { return step * timeScale; }
        }

        public static float time
        {
            get { return (float)Engine.now; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(Engine.now - Engine.levelLoadedAt); }
        }
    }

    public enum KeyCode
    {
        A, C, D, E, M, Q, R, S, W,
        Space, Escape, LeftControl, LeftArrow, RightArrow, UpArrow,
        Mouse0
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();

        /// <summary>
        /// For the host: these keys are held from the next frame on, each pressed anew.
        /// </summary>
        public static void Hold(IEnumerable<KeyCode> keys)
        {
            held = new HashSet<KeyCode>(keys);
            heldBefore = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            heldBefore = new HashSet<KeyCode>(held);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !heldBefore.Contains(key);
        }

        /// <summary>
        /// Only "Horizontal": 1 for D or the right arrow, -1 for A or the left arrow, 0 for both or
        /// neither.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal")
            {
                return 0f;
            }
            float right = GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f;
            float left = GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f;
            return right - left;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;

        public override string ToString()
        {
            return width + " x " + height;
        }
    }

    public static class Screen
    {
        public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
        }
    }

    public static class Application
    {
        /// <summary>
        /// For the host: set by Quit, and the host ends its loop.
        /// </summary>
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }

        /// <summary>
        /// There is no browser here, so the address is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            System.Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>
    /// Floats kept in a small text file, one "key=value" a line, so they outlive the program.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, float> values;

        /// <summary>
        /// For the host: the file; setting it reads the values anew from there.
        /// </summary>
        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                values = null;
            }
        }

        public static float GetFloat(string key)
        {
            return Values().TryGetValue(key, out float value) ? value : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            Values()[key] = value;
            File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value.ToString("R", CultureInfo.InvariantCulture)));
        }

        static Dictionary<string, float> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, float>();
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                {
                    int split = line.LastIndexOf('=');
                    values[line.Substring(0, split)] = float.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
                }
            }
            return values;
        }
    }
}
