// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine): PlayerPrefs kept in a
// file, Resources, Screen, Application, Input, Debug, Random, the math types, sprites, textures and the
// immediate-mode GUI's matrix and skin. Set by the host where Unity would read the device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

    public enum KeyCode { Escape }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    /// <summary>Kept in memory, written by Save to PlayerPrefs.json in the working directory, read back at first use.</summary>
    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        public const string FileName = "PlayerPrefs.json";
        static Store store;

        static Store Prefs
        {
            get { return store ??= File.Exists(FileName) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FileName)) : new Store(); }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Prefs.ints[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return Prefs.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static void SetFloat(string key, float value) { Prefs.floats[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Prefs.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Prefs.strings[key] = value; }
        public static bool HasKey(string key) { return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key); }
        public static void DeleteAll() { store = new Store(); }
        public static void Save() { File.WriteAllText(FileName, JsonSerializer.Serialize(Prefs)); }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Host side: registers a prefab's factory under its path.</summary>
        public static void Register(string path, Func<GameObject> factory)
        {
            prefabs[path] = GameObject.Prefab(Path.GetFileName(path), factory);
        }

        /// <summary>A registered prefab, else a file under Resources/ beside the program as a TextAsset.</summary>
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            return files.Length > 0 ? new TextAsset(File.ReadAllBytes(files[0])) : null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1080 by 1920 unless the host assigns them; Unity reports the device's
        /// resolution, and its values cannot be assigned.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// Android unless Program sets it from --platform; Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool quitRequested;
        public static string openedURL;

        public static void OpenURL(string url) { openedURL = url; Debug.Log("Open URL: " + url); }
        /// <summary>
        /// Only raises the flag that Host.Run and Program check to stop; Unity closes the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        /// <summary>Host side: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Host side: an axis held at a value until set again.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame() { keysDown.Clear(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here; in Unity it is true only in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This struct has no fields, so identity is an empty value; Unity's identity has w equal
        /// to 1.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    /// <summary>Only the scale: the scripts move and rotate nothing with it.</summary>
    public struct Matrix4x4
    {
        public float m00, m11;

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { m00 = scale.x, m11 = scale.y };
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        /// <summary>
        /// Only records the name in triggers; nothing is animated, unlike Unity, which sets a
        /// parameter that drives the animator's state machine.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Reads the width and height from a PNG header; no pixels are kept.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is ignored here; Unity's Sprite keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static GUISkin skin = new GUISkin();
    }

    public class TextGenerator
    {
        readonly int fontSize;
        internal TextGenerator(int fontSize) { this.fontSize = fontSize; }
        public int fontSizeUsedForBestFit { get { return fontSize; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so nothing adds the required component; Unity adds it when the
        /// script is added.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
