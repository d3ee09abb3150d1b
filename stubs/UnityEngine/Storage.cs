// Stands in for the Unity engine's storage and platform services: PlayerPrefs, JsonUtility, Resources,
// Debug, Application, Screen. Plain: PlayerPrefs live in one JSON file whose path is set with
// PlayerPrefs.FilePath (none set: kept in memory only); Resources.Load reads text assets from the
// "Resources" folder beside the build output and gives blank placeholders named after the path for art
// and sound; Debug prints a line to standard output; Application and Screen only keep their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store s_Store = new Store();
        static string s_Path;

        // Setting it loads that file (a missing file is an empty store); every change is written to it.
        public static string FilePath
        {
            get => s_Path;
            set
            {
                s_Path = value;
                s_Store = !string.IsNullOrEmpty(value) && File.Exists(value) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(value)) ?? new Store() : new Store();
            }
        }

        public static int GetInt(string _key, int _default = 0) { int v; return s_Store.Ints.TryGetValue(_key, out v) ? v : _default; }
        public static float GetFloat(string _key, float _default = 0f) { float v; return s_Store.Floats.TryGetValue(_key, out v) ? v : _default; }
        public static string GetString(string _key, string _default = "") { string v; return s_Store.Strings.TryGetValue(_key, out v) ? v : _default; }

        /// <summary>
        /// Each setter writes the whole store to the file at once through Save. Unity keeps changes
        /// in memory and writes them only when Save is called or the application quits.
        /// </summary>
        public static void SetInt(string _key, int _value) { Remove(_key); s_Store.Ints[_key] = _value; Save(); }
        public static void SetFloat(string _key, float _value) { Remove(_key); s_Store.Floats[_key] = _value; Save(); }
        public static void SetString(string _key, string _value) { Remove(_key); s_Store.Strings[_key] = _value ?? ""; Save(); }

        public static bool HasKey(string _key) => s_Store.Ints.ContainsKey(_key) || s_Store.Floats.ContainsKey(_key) || s_Store.Strings.ContainsKey(_key);
        public static void DeleteKey(string _key) { Remove(_key); Save(); }
        public static void DeleteAll() { s_Store = new Store(); Save(); }

        public static void Save()
        {
            if (string.IsNullOrEmpty(s_Path)) return;
            string dir = Path.GetDirectoryName(Path.GetFullPath(s_Path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(s_Path, JsonSerializer.Serialize(s_Store, new JsonSerializerOptions { WriteIndented = true }));
        }

        static void Remove(string _key) { s_Store.Ints.Remove(_key); s_Store.Floats.Remove(_key); s_Store.Strings.Remove(_key); }
    }

    // Over the same fields Unity serializes (public and [SerializeField]); enums as numbers, object references left out.
    public static class JsonUtility
    {
        public static string ToJson(object _obj) => ToJson(_obj, false);

        public static string ToJson(object _obj, bool _prettyPrint)
        {
            if (_obj == null) return "";
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = _prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Write(w, _obj, _obj.GetType());
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        public static T FromJson<T>(string _json)
        {
            if (string.IsNullOrEmpty(_json)) throw new ArgumentException("JSON parse error: The document is empty.");
            using (JsonDocument doc = JsonDocument.Parse(_json)) return (T)Read(doc.RootElement, typeof(T));
        }

        static void Write(Utf8JsonWriter _w, object _v, Type _t)
        {
            if (_t == typeof(string)) _w.WriteStringValue((string)_v ?? "");
            else if (_t == typeof(bool)) _w.WriteBooleanValue((bool)_v);
            else if (_t == typeof(float)) _w.WriteNumberValue((float)_v);
            else if (_t == typeof(double)) _w.WriteNumberValue((double)_v);
            else if (_t.IsEnum || _t.IsPrimitive) _w.WriteNumberValue(Convert.ToInt64(_v));
            else if (_t.IsArray || Serial.IsList(_t))
            {
                _w.WriteStartArray();
                if (_v != null) foreach (object x in (IList)_v) Write(_w, x, _t.IsArray ? _t.GetElementType() : _t.GetGenericArguments()[0]);
                _w.WriteEndArray();
            }
            else
            {
                _w.WriteStartObject();
                _v = _v ?? Serial.New(_t);
                foreach (FieldInfo f in Serial.Fields(_t))
                {
                    if (typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    _w.WritePropertyName(f.Name);
                    Write(_w, f.GetValue(_v), f.FieldType);
                }
                _w.WriteEndObject();
            }
        }

        static object Read(JsonElement _e, Type _t)
        {
            if (_t == typeof(string)) return _e.ValueKind == JsonValueKind.String ? _e.GetString() : "";
            if (_t == typeof(bool)) return _e.ValueKind == JsonValueKind.True;
            if (_t.IsEnum) return Enum.ToObject(_t, _e.GetInt64());
            if (_t.IsPrimitive) return Convert.ChangeType(_e.GetDouble(), _t);
            if (_t.IsArray || Serial.IsList(_t))
            {
                Type e = _t.IsArray ? _t.GetElementType() : _t.GetGenericArguments()[0];
                var items = new List<object>();
                if (_e.ValueKind == JsonValueKind.Array) foreach (JsonElement x in _e.EnumerateArray()) items.Add(Read(x, e));
                return Serial.Build(_t, e, items);
            }
            object o = Serial.New(_t);
            JsonElement p;
            foreach (FieldInfo f in Serial.Fields(_t))
            {
                if (_e.ValueKind == JsonValueKind.Object && !typeof(Object).IsAssignableFrom(f.FieldType) && _e.TryGetProperty(f.Name, out p)) f.SetValue(o, Read(p, f.FieldType));
            }
            return o;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        // The same path and type give the same object, as Unity's asset loading does; a missing text is null.
        public static T Load<T>(string _path) where T : Object
        {
            string key = typeof(T).Name + ":" + _path;
            Object found;
            if (s_Loaded.TryGetValue(key, out found)) return (T)found;
            Object asset = null;
            if (typeof(T) == typeof(TextAsset))
            {
                // Only .csv, .txt and .json are tried, in that order, and the first file found
                // wins. Unity's loader also finds text assets with other extensions, such as
                // .bytes and .xml.
                foreach (string ext in new[] { ".csv", ".txt", ".json" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path + ext);
                    if (!File.Exists(file)) continue;
                    asset = new TextAsset { text = File.ReadAllText(file) };
                    break;
                }
            }
            else if (!typeof(T).IsAbstract)
            {
                // Every non-abstract type other than TextAsset gets a new blank instance for any
                // path, even when no file exists. Unity gives null when no asset is found at the
                // path.
                asset = (Object)Activator.CreateInstance(typeof(T), true);
            }
            if (asset == null) return null;
            asset.name = _path.Substring(_path.LastIndexOf('/') + 1);
            s_Loaded[key] = asset;
            return (T)asset;
        }
    }

    public static class Debug
    {
        public static void Log(object _message) { Console.Out.WriteLine(_message); }
        public static void LogWarning(object _message) { Console.Out.WriteLine("Warning: " + _message); }
        public static void LogError(object _message) { Console.Out.WriteLine("Error: " + _message); }
        // One line, as Unity's console shows it: the exception and where it was thrown.
        public static void LogException(Exception _exception)
        {
            string at = (_exception.StackTrace ?? "").Split('\n')[0].Trim();
            Console.Out.WriteLine(_exception.GetType().Name + ": " + _exception.Message + (at.Length > 0 ? " (" + at + ")" : ""));
        }
    }

    /// <summary>
    /// These two members keep Unity's numbers, but Unity's enum has many more languages. Here,
    /// Application.systemLanguage starts as English for every UI language except Japanese.
    /// </summary>
    public enum SystemLanguage { English = 10, Japanese = 22 }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // Settable in the stand-in; starts from the machine's UI language.
        public static SystemLanguage systemLanguage { get; set; } =
            System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;

        /// <summary>
        /// This only prints the address, where Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string _url) { Console.Out.WriteLine("Open URL: " + _url); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size starts fixed at 1920 by 1080 and is never read from a display, as Unity's
        /// values are.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        /// <summary>
        /// _fullscreen is ignored here, and the new size shows in width and height at once. In
        /// Unity the switch also sets full-screen mode and takes effect only when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int _width, int _height, bool _fullscreen)
        {
            width = _width;
            height = _height;
        }
    }
}
