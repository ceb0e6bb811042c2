// Stand-in for the Unity engine's static services and value types (not Unity's code): time,
// application, logging, saved settings, resources, screen, immediate GUI, colours and vectors.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime { get; internal set; }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>This is an Android build.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>The package name; the environment variable APP_IDENTIFIER sets it.</summary>
        public static string identifier = Environment.GetEnvironmentVariable("APP_IDENTIFIER") ?? "com.example.fpslevel";
        /// <summary>Only marks that the host should stop.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    /// <summary>Saved settings, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/&lt;path&gt;.json beside the assembly: its field "script" names the class,
        /// the other fields fill the public fields and name; null when there is no such file.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            using JsonDocument json = JsonDocument.Parse(File.ReadAllText(file));
            string script = json.RootElement.GetProperty("script").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
            return (Object)Read(json.RootElement, type);
        }

        static object Read(JsonElement json, Type type)
        {
            if (type.IsArray) return ToArray(json.EnumerateArray().Select(e => Read(e, type.GetElementType())).ToList(), type.GetElementType());
            if (!typeof(Object).IsAssignableFrom(type)) return json.Deserialize(type);
            Object obj = (Object)Activator.CreateInstance(type, true);
            foreach (JsonProperty p in json.EnumerateObject())
            {
                if (p.Name == "name") obj.name = p.Value.GetString();
                else type.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance)?.SetValue(obj, Read(p.Value, type.GetField(p.Name).FieldType));
            }
            return obj;
        }

        static Array ToArray(List<object> items, Type elementType)
        {
            Array array = Array.CreateInstance(elementType, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            return array;
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Kept in Engine.Labels until the next frame's GUI.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { Engine.Labels.Add(text); }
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
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 0 ? new Vector2(x / m, y / m) : zero; } }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    }
}
