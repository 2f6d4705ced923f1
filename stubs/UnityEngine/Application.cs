// Stands in for UnityEngine.Application (scenes built by host-registered builders, data folder, platform: the environment variable GAME_PLATFORM if set, screenshots), AsyncOperation, RuntimePlatform, NetworkReachability and Screen.
// Host-facing (not in Unity): Application.RegisterScene(name, builder); the screen is 750x1334;
// the data folder (persistentDataPath, PlayerPrefs) is the environment variable GAME_DATA_DIR, read at each access (default: ./GameData);
// internetReachability is the environment variable GAME_NETWORK, read at each access: "wifi" reports a local-area network (default: no network); OpenURL logs the URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;
        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_IsDone ? 1f : 0f; } }
    }

    public static class Application
    {
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static string s_PendingScene;
        static AsyncOperation s_PendingOperation;
        static string s_LoadedLevelName = "";

        #region Scenes

        /// <summary>Host entry (not in Unity): the builder that creates the named scene's objects.</summary>
        public static void RegisterScene(string name, Action builder) { s_Scenes[name] = builder; }

        public static string loadedLevelName { get { return s_LoadedLevelName; } }

        /// <summary>The scene is built at the end of the frame; the operation is done from then on.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (!CanLoad(name)) return null;
            s_PendingScene = name;
            s_PendingOperation = new AsyncOperation();
            return s_PendingOperation;
        }

        static bool CanLoad(string name)
        {
            if (name != null && s_Scenes.ContainsKey(name)) return true;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return false;
        }

        internal static void RunPendingSceneLoad()
        {
            if (s_PendingScene == null) return;
            string name = s_PendingScene;
            AsyncOperation op = s_PendingOperation;
            s_PendingScene = null;
            s_PendingOperation = null;
            foreach (GameObject root in PlayerLoopStandIn.SceneRoots())
                if (!root.m_DontDestroyOnLoad && !Object.IsNull(root)) root.DestroyNow();
            s_LoadedLevelName = name;
            try { s_Scenes[name](); }
            catch (Exception e) { Debug.LogException(e); }
            if (op != null) op.m_IsDone = true;
        }

        internal static void ResetStandIn()
        {
            s_PendingScene = null;
            s_PendingOperation = null;
            s_LoadedLevelName = "";
            targetFrameRate = -1;
            s_Platform = null;
        }

        #endregion

        #region Device and paths

        /// <summary>Stand-in: the folder named by GAME_DATA_DIR (default "GameData" under the current directory), created on use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "GameData");
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>Stand-in: the program's folder (where the build puts the game's data files).</summary>
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        static RuntimePlatform? s_Platform;

        /// <summary>The player this runs as: the one named by GAME_PLATFORM (e.g. IPhonePlayer); else as the setter (not in Unity) set it, so the host plays as a phone; else the host's OS.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform named;
                if (Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out named)) return named;
                if (s_Platform.HasValue) return s_Platform.Value;
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
            set { s_Platform = value; }
        }

        /// <summary>Stand-in: a local-area network when GAME_NETWORK is "wifi"; otherwise, or unset, none.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                if (Environment.GetEnvironmentVariable("GAME_NETWORK") == "wifi") return NetworkReachability.ReachableViaLocalAreaNetwork;
                return NetworkReachability.NotReachable;
            }
        }

        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>Writes a blank (one colour) PNG of the screen size times superSize under the given file name.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int scale = Math.Max(1, superSize);
            CorePng.WriteBlank(filename, Screen.width * scale, Screen.height * scale);
        }

        #endregion
    }

    public static class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
    }

    /// <summary>A minimal PNG writer: one colour (white, opaque), RGB 8-bit, zlib-compressed rows.</summary>
    internal static class CorePng
    {
        public static void WriteBlank(string path, int width, int height)
        {
            byte[] row = new byte[1 + width * 3];
            for (int i = 1; i < row.Length; i++) row[i] = 255;
            byte[] idat;
            using (MemoryStream raw = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                    for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
                idat = raw.ToArray();
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                fs.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                byte[] ihdr = new byte[13];
                PutInt(ihdr, 0, width);
                PutInt(ihdr, 4, height);
                ihdr[8] = 8;
                ihdr[9] = 2;
                WriteChunk(fs, "IHDR", ihdr);
                WriteChunk(fs, "IDAT", idat);
                WriteChunk(fs, "IEND", new byte[0]);
            }
        }

        static void PutInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            PutInt(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] c = new byte[4];
            PutInt(c, 0, (int)crc);
            s.Write(c, 0, 4);
        }

        static uint Crc(uint crc, byte[] data, int start, int count)
        {
            for (int i = start; i < start + count; i++)
            {
                crc ^= data[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }
    }
}
