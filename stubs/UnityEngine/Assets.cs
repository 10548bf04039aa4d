// Stand-in for the Unity engine: assets and services (ScriptableObject, TextAsset, Texture2D, PlayerPrefs, Resources, Debug, GUI, WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() => text;
    }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        public void SetPixel(int x, int y, Color c) { }
        public void Apply() { }
    }

    // Kept as "type<TAB>key<TAB>value" lines in <persistentDataPath>/PlayerPrefs.txt.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static Dictionary<string, object> P => prefs ??= Read();
        static string FilePath => Path.Combine(Host.PersistentDataPath, "PlayerPrefs.txt");

        internal static void Reload() => prefs = null;
        internal static void Clear() => prefs = new Dictionary<string, object>();

        static Dictionary<string, object> Read()
        {
            var d = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return d;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split('\t');
                if (p.Length != 3) continue;
                string k = Unescape(p[1]), v = Unescape(p[2]);
                var ci = CultureInfo.InvariantCulture;
                d[k] = p[0] == "int" ? int.Parse(v, ci) : p[0] == "float" ? float.Parse(v, ci) : (object)v;
            }
            return d;
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
                sb.Append(c);
            }
            return sb.ToString();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Host.PersistentDataPath);
            File.WriteAllLines(FilePath, P.Select(e =>
                (e.Value is int ? "int" : e.Value is float ? "float" : "string") + "\t" + Escape(e.Key) + "\t" +
                Escape(Convert.ToString(e.Value, CultureInfo.InvariantCulture))));
        }

        public static int GetInt(string key, int defaultValue = 0) => P.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => P.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => P.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => P[key] = value;
        public static void SetFloat(string key, float value) => P[key] = value;
        public static void SetString(string key, string value) => P[key] = value ?? "";
        public static bool HasKey(string key) => P.ContainsKey(key);
    }

    public static class Resources
    {
        static readonly JsonSerializerOptions json = new JsonSerializerOptions
        {
            IncludeFields = true, PropertyNameCaseInsensitive = true, AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip, Converters = { new JsonStringEnumConverter() }
        };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
            if (File.Exists(file + ".json"))
            {
                string text = File.ReadAllText(file + ".json");
                string cls = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip })
                    .RootElement.GetProperty("class").GetString();
                var t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(cls)).FirstOrDefault(x => x != null && typeof(ScriptableObject).IsAssignableFrom(x));
                if (t == null) { Debug.LogError("Resources: no ScriptableObject class " + cls); return null; }
                var so = (Object)JsonSerializer.Deserialize(text, t, json);
                so.name = name;
                return so;
            }
            if (File.Exists(file + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            if (type == typeof(AudioClip) && Directory.Exists(Path.GetDirectoryName(file)) && Directory.GetFiles(Path.GetDirectoryName(file), name + ".*").Length > 0)
                return AudioClip.Create(name, 44100, 1, 44100, false);
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            Engine.unloads.Add(op);
            return op;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    // GUI rects have their origin top-left; a Host.Tap is hit-tested in the frame its press falls.
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task task;
        public string url { get; }
        public string text { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Hashtable headers)
        {
            this.url = url;
            task = Send(postData, headers);
        }

        async Task Send(byte[] post, Hashtable headers)
        {
            try
            {
                var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (post != null) req.Content = new ByteArrayContent(post);
                if (headers != null)
                    foreach (DictionaryEntry h in headers)
                        if (!req.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value?.ToString()))
                            req.Content?.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value?.ToString());
                var res = await http.SendAsync(req).ConfigureAwait(false);
                bytes = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                text = Encoding.UTF8.GetString(bytes);
                if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
            }
            catch (Exception e)
            {
                text = "";
                error = e.Message;
            }
        }

        public static string EscapeURL(string s) => System.Web.HttpUtility.UrlEncode(s);
        public void Dispose() { }
    }
}
