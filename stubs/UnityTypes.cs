// Stand-in for Unity's value types and small services (UnityEngine): vectors, rectangles, colours, maths,
// the application, the screen, player preferences, the debug log and WWW. Devices print one line instead
// of acting. Not Unity's code; written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Unlike Unity, whose Vector3.Lerp clamps t to the range 0 to 1, this stub extrapolates
        /// when t falls outside that range.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Vector2 size => new Vector2(width, height);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public static class ColorUtility
    {
        /// <summary>Reads #RRGGBB or #RRGGBBAA.</summary>
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = Color.white;
            string s = htmlString.TrimStart('#');
            // Only six or eight hex digits pass here; Unity also accepts #RGB, #RGBA and colour
            // names.
            if ((s.Length != 6 && s.Length != 8) || !uint.TryParse(s, NumberStyles.HexNumber, null, out uint u)) return false;
            if (s.Length == 6) u = (u << 8) | 0xFF;
            color = new Color((u >> 24) / 255f, ((u >> 16) & 0xFF) / 255f, ((u >> 8) & 0xFF) / 255f, (u & 0xFF) / 255f);
            return true;
        }
    }

    public static class Mathf
    {
        public static float Ceil(float f) => MathF.Ceiling(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random R = new System.Random();
        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => R.Next(min, max);
    }

    public static class Debug
    {
        /// <summary>
        /// Goes to standard error here rather than to Unity's log.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum SystemLanguage { English, Japanese, Korean }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Any culture other than Korean or Japanese reports English here, whereas Unity names many
        /// more languages.
        /// </summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "ko" => SystemLanguage.Korean,
            "ja" => SystemLanguage.Japanese,
            _ => SystemLanguage.English,
        };

        public static NetworkReachability internetReachability =>
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

        /// <summary>
        /// Prints a line, saves the preferences and raises Engine.bQuit, instead of ending the
        /// process as a Unity player does.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("[quit]");
            PlayerPrefs.Save();
            Engine.bQuit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 here, where Unity reports the real resolution.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    /// <summary>Keeps its values in $HOME/.config/unity3d/playerprefs.json, written on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> DValues;

        private static string sPath => Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".config", "unity3d", "playerprefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (DValues == null)
                    DValues = File.Exists(sPath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(sPath)) : new Dictionary<string, string>();
                return DValues;
            }
        }

        internal static void Reload() => DValues = null;

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string s) ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out string s) ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string s) ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(sPath));
            File.WriteAllText(sPath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>A real HTTP GET with the standard proxy settings, made at once and waited for.</summary>
    public class WWW
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string text { get; }
        public string error { get; }
        public bool isDone => true;

        /// <summary>
        /// Blocks until the answer or a failure arrives, so isDone is always true; Unity's WWW
        /// loads in the background.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using HttpResponseMessage response = Client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public static class JsonUtility
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);
    }
}
