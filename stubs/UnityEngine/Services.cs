// Stand-in for the Unity engine (not Unity's code): time, input, the camera, logging, saved
// preferences, resources, the application, the device's values, random numbers and plain math.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed frame length in a settable field in this stub, whereas Unity's deltaTime is a
        /// read-only property measured again for each frame.
        /// </summary>
        public static float deltaTime = Engine.FrameSeconds;
        public static float time;
        /// <summary>
        /// Gives time as it stands, with no reset when a scene loads, unlike Unity, which counts
        /// from the last scene load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>
    /// The host presses keys and moves the pointer; a key counts as down for one frame.
    /// </summary>
    public static class Input
    {
        static HashSet<KeyCode> _down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key)
        {
            return _down.Contains(key);
        }

        public static void PressKey(KeyCode key)
        {
            _down.Add(key);
        }

        internal static void EndFrame()
        {
            _down.Clear();
        }
    }

    /// <summary>
    /// The screen is the world plane, so a screen point is its own world point.
    /// </summary>
    public class Camera : Behaviour
    {
        static Camera _main;
        public static Camera main { get { return _main ?? (_main = new GameObject("Main Camera").AddComponent<Camera>()); } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true and settable in this stub, unlike Unity, where it is a read-only property
        /// set by the kind of build.
        /// </summary>
        public static bool isDebugBuild = true;

        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    /// <summary>
    /// Integer preferences in a file in persistentDataPath, written at once.
    /// </summary>
    public static class PlayerPrefs
    {
        static KeyValueFile _file = new KeyValueFile("PlayerPrefs.txt");

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _file.TryGet(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            _file.Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Every value is written when set, so there is nothing left to write.
        /// </summary>
        public static void Save()
        {
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>
    /// Data tables are Resources/NAME.json beside the program; sounds are blank placeholders.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(AudioClip))
            {
                // Any path gives a clip here, even one with no asset behind it, unlike Unity,
                // which gives null for an asset it can't find.
                return (T)(Object)new AudioClip { name = path };
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class Application
    {
        public static bool _quitRequested;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return Path.GetFullPath(string.IsNullOrEmpty(path) ? "save" : path);
            }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address, where Unity hands it to the system to open.
            Console.WriteLine("open url: " + url);
        }

        /// <summary>
        /// Ends the host after the current command.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("application quit");
            _quitRequested = true;
        }
    }

    public enum DeviceType
    {
        Unknown,
        Handheld,
        Console,
        Desktop
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " " + RuntimeInformation.FrameworkDescription; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string deviceName { get { return Environment.MachineName; } }
        /// <summary>
        /// Always Desktop in this stub, whereas Unity reports the kind of device the program runs
        /// on.
        /// </summary>
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }

        public static string deviceUniqueIdentifier
        {
            get { return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName; }
        }
    }

    public static class WWW
    {
        /// <summary>
        /// Percent-encoding with spaces as "+".
        /// </summary>
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// The upper bound is left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        /// <summary>
        /// Both bounds are included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0f, 1f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-9f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override bool Equals(object obj) { return obj is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    /// <summary>
    /// A blank placeholder with a name: the game's art is not here.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string spriteName)
        {
            name = spriteName;
        }
    }

    public class WaitForSeconds
    {
        internal float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class WaitForFixedUpdate
    {
    }
}
