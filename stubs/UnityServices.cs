// Stand-in for the Unity engine: Time, Input, Camera, PlayerPrefs, JsonUtility, Resources, scenes, WWW, Application, Debug, Social.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Moved }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // One touch at most, which the host holds (UnityHost.Touch); as in Unity, the mouse follows it and its button is down while it lasts.
    public static class Input
    {
        internal static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition => touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => button == 0 && touches.Length > 0;
    }

    // Orthographic: the screen's height spans 2 * orthographicSize world units, centred on the camera.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// These are plain fixed fields here, unlike Unity, where they are read-only and follow the
        /// screen or render target.
        /// </summary>
        public int pixelWidth = 1280, pixelHeight = 720;

        public static Camera main
        {
            get
            {
                foreach (var c in Engine.all)
                    if (c is Camera cam && cam.enabled && Engine.Alive(cam) && cam.tag == "MainCamera") return cam;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            // The camera's rotation is ignored here, unlike Unity.
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * unit, c.y + (p.y - pixelHeight / 2f) * unit, c.z + p.z);
        }

        /// <summary>
        /// The ray starts at the camera's own z here, unlike Unity's orthographic ray, which starts
        /// on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    // Kept in <persistentDataPath>/PlayerPrefs.json, written on every change, read again after UnityHost.Reset.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            Save();
        }
        static string Get(string key, char type) => Prefs.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;

        public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static int GetInt(string key) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static string GetString(string key) => Get(key, 's') ?? "";
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }

    // Public and [SerializeField] fields; nested [Serializable] classes, arrays and lists; Object references are skipped.
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json)
        {
            using (var doc = JsonDocument.Parse(json))
                return (T)ReadObject(doc.RootElement, typeof(T), 0);
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            foreach (var k in chain)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
        }

        internal static bool IsComposite(Type t) =>
            t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && t != typeof(string)
            && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

        // Unity makes objects without a parameterless constructor too.
        internal static object New(Type t) =>
            t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        static Type ElementType(Type t) =>
            t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

        static bool Writable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || IsComposite(t) || (ElementType(t) is Type e && ElementType(e) == null && Writable(e));

        static void WriteObject(Utf8JsonWriter w, object obj, int depth)
        {
            w.WriteStartObject();
            foreach (var f in Fields(obj.GetType()))
            {
                if (!Writable(f.FieldType) || (IsComposite(f.FieldType) && depth >= 7)) continue;
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType, depth);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t.IsEnum || t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else if (ElementType(t) is Type e)
            {
                w.WriteStartArray();
                if (v != null) foreach (var x in (IEnumerable)v) WriteValue(w, x, e, depth);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? New(t), depth + 1);
        }

        static object ReadObject(JsonElement j, Type t, int depth)
        {
            object obj = New(t);
            if (j.ValueKind != JsonValueKind.Object) return obj;
            foreach (var f in Fields(t))
                if (Writable(f.FieldType) && j.TryGetProperty(f.Name, out JsonElement p) && p.ValueKind != JsonValueKind.Null)
                    f.SetValue(obj, ReadValue(p, f.FieldType, depth));
            return obj;
        }

        static object ReadValue(JsonElement j, Type t, int depth)
        {
            if (t == typeof(string)) return j.ValueKind == JsonValueKind.String ? j.GetString() : j.GetRawText();
            if (t == typeof(bool)) return j.ValueKind == JsonValueKind.True;
            if (t.IsEnum) return Enum.ToObject(t, j.GetInt64());
            if (t.IsPrimitive) return j.TryGetInt64(out long l) ? Convert.ChangeType(l, t) : Convert.ChangeType(j.GetDouble(), t);
            if (ElementType(t) is Type e)
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(e));
                if (j.ValueKind == JsonValueKind.Array) foreach (var x in j.EnumerateArray()) list.Add(ReadValue(x, e, depth));
                if (!t.IsArray) return list;
                var a = Array.CreateInstance(e, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            return ReadObject(j, t, depth + 1);
        }
    }

    // Assets the host registers by path; otherwise a TextAsset from the game's data (.csv files in the Resources folder beside it).
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object a)) return a;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".csv");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    // The request goes to UnityHost.ServerBase (which replaces scheme, host and port) and completes before the constructor returns.
    public class WWW
    {
        /// <summary>
        /// A request fails after 15 seconds here, while Unity's WWW has no timeout.
        /// </summary>
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public WWW(string url) => Send(url, null);
        public WWW(string url, WWWForm form)
        {
            var body = new StringBuilder();
            foreach (var f in form.fields)
                body.Append(body.Length > 0 ? "&" : "").Append(EscapeURL(f.Key)).Append('=').Append(EscapeURL(f.Value));
            Send(url, new StringContent(body.ToString(), Encoding.UTF8, "application/x-www-form-urlencoded"));
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        void Send(string url, HttpContent body)
        {
            try
            {
                string target = UnityHost.ServerBase.TrimEnd('/') + new Uri(url).PathAndQuery;
                var res = (body == null ? http.GetAsync(target) : http.PostAsync(target, body)).GetAwaiter().GetResult();
                text = res.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
            isDone = true;
        }
    }

    public static class Application
    {
        /// <summary>
        /// This is always "1.0" here, unlike Unity, which gives the version set in the project's
        /// player settings.
        /// </summary>
        public static string version => "1.0";
        public static string persistentDataPath => UnityHost.DataPath;
        /// <summary>
        /// This only prints the address instead of opening it, as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        // Sends OnApplicationQuit; the host ends the process.
        public static void Quit() => Engine.Broadcast("OnApplicationQuit", null, false);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    // The local player is the one UnityHost.PlayerId names; without one, sign-in fails.
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        class LocalUser : ILocalUser
        {
            public string id { get; private set; } = "";
            public void Authenticate(Action<bool> callback)
            {
                id = UnityHost.PlayerId ?? "";
                callback(id != "");
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
