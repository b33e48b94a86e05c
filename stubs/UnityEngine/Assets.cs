// Stand-in for Unity's asset bundles, web requests and scene loading. A bundle is a zip archive
// whose entries are its assets; the manifest bundle holds one entry, AssetBundleManifest, a line
// per bundle with its name and a 32-hex-digit hash.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AssetBundleManifest : Object
    {
        private readonly Dictionary<string, Hash128> _hashes = new Dictionary<string, Hash128>();

        internal AssetBundleManifest(string text)
        {
            foreach (var line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = line.Trim().Split(' ');
                _hashes[parts[0]] = Hash128.Parse(parts[1]);
            }
        }

        public string[] GetAllAssetBundles() => _hashes.Keys.ToArray();

        public Hash128 GetAssetBundleHash(string assetBundleName) => _hashes[assetBundleName];
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        private Dictionary<string, string> _entries;

        private static AssetBundle Open(Stream stream)
        {
            using var zip = new ZipArchive(stream, ZipArchiveMode.Read);
            var bundle = new AssetBundle { _entries = new Dictionary<string, string>() };
            foreach (var entry in zip.Entries)
            {
                using var reader = new StreamReader(entry.Open());
                bundle._entries[entry.FullName] = reader.ReadToEnd();
            }
            return bundle;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            using var file = File.OpenRead(path);
            return Open(file);
        }

        public static AssetBundle LoadFromMemory(byte[] binary) => Open(new MemoryStream(binary));

        public T LoadAsset<T>(string name) where T : Object => (T)Load(name, typeof(T));

        private Object Load(string name, Type type)
        {
            string key = _entries.Keys.FirstOrDefault(k => k == name || Path.GetFileNameWithoutExtension(k) == name);
            if (key == null) return null;
            // Every other entry becomes a TextAsset whatever T is, so LoadAsset with another type
            // throws InvalidCastException, where Unity returns null.
            if (type == typeof(AssetBundleManifest)) return new AssetBundleManifest(_entries[key]) { name = name };
            return new TextAsset { name = name, text = _entries[key] };
        }

        /// <summary>
        /// The asset is already set when this returns; in Unity it is valid only once the request
        /// is done.
        /// </summary>
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object =>
            new AssetBundleRequest { asset = Load(name, typeof(T)) };

        /// <summary>
        /// Does nothing; Unity frees the bundle and, when passed true, also destroys the assets
        /// loaded from it.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    namespace SceneManagement
    {
        public enum LoadSceneMode
        {
            Single = 0,
            Additive = 1,
        }

        /// <summary>A scene is a build function that the host registers under its name.</summary>
        public static class SceneManager
        {
            private static readonly Dictionary<string, Func<GameObject>> Builds = new Dictionary<string, Func<GameObject>>();
            private static readonly Dictionary<string, GameObject> Loaded = new Dictionary<string, GameObject>();

            public static void Register(string sceneName, Func<GameObject> build) => Builds[sceneName] = build;

            public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
            {
                // mode is ignored, so Single leaves other loaded scenes active, where Unity
                // unloads them; an unregistered name throws KeyNotFoundException, where Unity logs
                // an error and returns null.
                GameObject root = Builds[sceneName]();
                Loaded[sceneName] = root;
                root.SetActive(true);
                int frame = Time.FrameCount;
                return new AsyncOperation { Check = () => Time.FrameCount > frame };
            }

            public static AsyncOperation UnloadSceneAsync(string sceneName)
            {
                if (!Loaded.Remove(sceneName, out var root)) return null;
                Object.Destroy(root);
                return new AsyncOperation();
            }
        }
    }

    namespace Networking
    {
        public class DownloadHandler
        {
            public byte[] data { get; internal set; } = Array.Empty<byte>();
        }

        public class UnityWebRequestAsyncOperation : AsyncOperation
        {
        }

        /// <summary>http(s) through HttpClient; a local path or file:// URL from disk.</summary>
        public class UnityWebRequest
        {
            /// <summary>
            /// Requests time out after 20 seconds; Unity's timeout defaults to 0, which means none.
            /// </summary>
            private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
            private readonly string _url;
            private volatile bool _done;
            private long _length;

            private UnityWebRequest(string url) => _url = url;

            public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

            public DownloadHandler downloadHandler { get; } = new DownloadHandler();
            public bool isDone => _done;
            public long responseCode { get; private set; }
            public bool isNetworkError { get; private set; }
            public bool isHttpError => responseCode >= 400;
            public string error { get; private set; }
            public float downloadProgress => _done ? 1 : _length > 0 ? (float)downloadHandler.data.Length / _length : 0;

            public UnityWebRequestAsyncOperation SendWebRequest()
            {
                Task task = _url.StartsWith("http://") || _url.StartsWith("https://") ? Task.Run(Fetch) : Task.Run(ReadFile);
                Engine.InFlight.Add(task);
                return new UnityWebRequestAsyncOperation { Check = () => _done };
            }

            private void ReadFile()
            {
                string path = _url.StartsWith("file://") ? new Uri(_url).LocalPath : _url;
                try
                {
                    downloadHandler.data = File.ReadAllBytes(path);
                    responseCode = 200;
                }
                catch (IOException e)
                {
                    responseCode = 404;
                    error = e.Message;
                }
                _done = true;
            }

            private async Task Fetch()
            {
                try
                {
                    using var response = await Client.GetAsync(_url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
                    responseCode = (long)response.StatusCode;
                    _length = response.Content.Headers.ContentLength ?? 0;
                    using var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
                    var received = new MemoryStream();
                    var buffer = new byte[16384];
                    int n;
                    while ((n = await stream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    {
                        received.Write(buffer, 0, n);
                        downloadHandler.data = received.ToArray();
                    }
                    if (isHttpError) error = "HTTP/1.1 " + responseCode;
                }
                catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
                {
                    isNetworkError = true;
                    error = e.Message;
                }
                _done = true;
            }
        }
    }
}
