// Stand-in for the Unity engine: assets and storage. Resources.Load reads text assets from the game's
// Resources folder (copied beside the build), returns the GameObjects a host registered as prefabs,
// and gives a blank placeholder for art that is not shipped. PlayerPrefs persist to one file in
// Application.persistentDataPath. Paths ignore case, as in the engine. WWW downloads for real (HttpClient; file:// read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot and pixelsPerUnit are dropped here, while the engine's Sprite keeps both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }

    public class ScriptableObject : Object { }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };

        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab = EngineHost.Prefab(path);
            if (prefab != null && systemTypeInstance.IsInstanceOfType(prefab)) return prefab;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
                    textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()) && string.Equals(Path.GetRelativePath(Folder, f).Replace('\\', '/'), path + Path.GetExtension(f), StringComparison.OrdinalIgnoreCase)) : null;
                if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            if (systemTypeInstance == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = path }, new Rect(0, 0, 2, 2), Vector2.zero);
            if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) return new Texture2D(2, 2) { name = Path.GetFileName(path) };
            return null;
        }

        /// <summary>
        /// Unloads nothing here; the engine frees assets no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        static Store Data
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (store == null || path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

        public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(key); }
        public static void DeleteAll() { store = new Store(); }

        /// <summary>
        /// Only this call writes the file here, so values set without Save are lost when the
        /// process ends; the engine also writes preferences on quit.
        /// </summary>
        public static void Save() { File.WriteAllText(storePath ?? Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonSerializer.Serialize(Data)); }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        readonly Task<byte[]> download;
        byte[] result;
        string failure;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = new Uri(url).LocalPath;
                if (File.Exists(path)) result = File.ReadAllBytes(path);
                else failure = "Couldn't open file " + path;
                return;
            }
            download = Fetch(url);
        }

        static async Task<byte[]> Fetch(string url)
        {
            using (HttpResponseMessage response = await client.GetAsync(url))
            {
                if (!response.IsSuccessStatusCode) throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        void Finish()
        {
            if (download == null || result != null || failure != null) return;
            try
            {
                result = download.Result;
            }
            catch (AggregateException e)
            {
                Exception inner = e.InnerException ?? e;
                failure = inner is TaskCanceledException ? "Request timeout" : inner.Message;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return download == null || download.IsCompleted; } }
        /// <summary>
        /// Progress jumps from 0 to 1 here, while the engine reports the fraction downloaded.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public override bool keepWaiting { get { return !isDone; } }

        public string error { get { if (!isDone) return null; Finish(); return failure; } }
        public byte[] bytes { get { if (!isDone) return new byte[0]; Finish(); return result ?? new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public string data { get { return text; } }

        /// <summary>Images are not decoded: a downloaded picture is a blank placeholder texture.</summary>
        public Texture2D texture { get { return error == null ? new Texture2D(2, 2) { name = url } : null; } }

        /// <summary>
        /// Dispose neither cancels the download nor frees anything here, while the engine aborts a
        /// running request.
        /// </summary>
        public void Dispose() { }
    }
}
