// Stand-in for the game engine (UnityEngine): Application and Screen, as the portrait Android phone the
// game is built for: language from LANG, local network, data folder from GAME_DATA (default ./gamedata).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum SystemLanguage { English = 10, Japanese = 22 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static SystemLanguage systemLanguage
        {
            get { string lang = Environment.GetEnvironmentVariable("LANG") ?? ""; return lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "gamedata" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string temporaryCachePath
        {
            // Here this is a cache subfolder of the data folder, made on each read, while Unity
            // gives the platform's own cache folder, which is not inside the data folder.
            get { string dir = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(dir); return dir; }
        }

        // The program's folder (the engine's <player>_Data folder).
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static void Quit() { Player.Quit(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 750 by 1334 here, while Unity reports the actual screen size.
        /// </summary>
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
    }
}
