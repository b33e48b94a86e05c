// Stand-in for Unity's platform services: Application, Screen, Input, PlayerPrefs, textures,
// the Android bridge (an activity with the game's Java calls) and the Animator.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = "";
        public static string streamingAssetsPath { get; set; } = "";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// This is settable so the host can simulate the network; in Unity it is read-only.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Debug.Log("open url: " + url);

        public static void Quit() => Engine.Quit();
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920; Unity reports the real display size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode
    {
        Escape = 27,
        Home = 278,
        Menu = 319,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static int touchCount => Engine.Touches.Count;

        public static Touch GetTouch(int index) => Engine.Touches[index];

        public static bool GetKeyDown(KeyCode key) => Engine.Keys.Contains(key);
    }

    /// <summary>Kept as lines of key, type and value in a file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values != null) return _values;
                _values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                {
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) _values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
                return _values;
            }
        }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// A stored text that is not a number throws here; Unity returns the default when the key
        /// holds another type.
        /// </summary>
        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;

        public static void SetString(string key, string value)
        {
            // Every set rewrites the whole file at once; Unity keeps changes in memory until Save
            // or quit.
            Values[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
    }

    /// <summary>No renderer: a texture is one colour, and its PNG is valid at its size.</summary>
    public class Texture2D : Object
    {
        private readonly int _width, _height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Nothing is read; Unity copies pixels from the active render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            WriteInt(header, _width);
            WriteInt(header, _height);
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            WriteChunk(png, "IHDR", header.ToArray());
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + _width * 3];
                // Pixel rows are all zero bytes whatever was read, where Unity encodes the
                // texture's actual pixels.
                for (int y = 0; y < _height; y++) z.Write(row);
            }
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        private static void WriteInt(Stream s, int v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(typed);
            WriteInt(s, (int)Crc32(typed));
        }
    }

    /// <summary>
    /// This is empty: none of Unity's Random members exist here.
    /// </summary>
    public static class Random
    {
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>No animation runs here, so every state has already played to its end.</summary>
    public class Animator : Behaviour
    {
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = 1 };
    }

    public class AndroidJavaObject
    {
        protected readonly string ClassName;

        public AndroidJavaObject(string className) => ClassName = className;

        /// <summary>
        /// The game's activity answers its permission checks (granted, through SendMessage to
        /// StartInitSequence) and shares a picture; any other call is not available here.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            switch (ClassName + "." + methodName)
            {
                case "currentActivity.onCheckWriteRequest":
                    GameObject.Find("StartInitSequence").SendMessage("CheckSelfReadPermissionEnd");
                    break;
                case "currentActivity.onCheckLocalRequest":
                    GameObject.Find("StartInitSequence").SendMessage("CheckSelfLocalPermissionEnd");
                    break;
                case "currentActivity.onShareScore":
                    Debug.Log($"activity shares the picture {args[0]}");
                    break;
                default:
                    Debug.Log($"{ClassName}.{methodName} is not available");
                    break;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
            ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" ? (T)new AndroidJavaObject(fieldName) : null;
    }
}
