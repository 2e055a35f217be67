// Stand-in for the Unity engine's device and service classes (UnityEngine): Application, quality and
// render settings, Debug, PlayerPrefs kept in a text file, and the phone services (vibration,
// leaderboards, the Java bridge), which print one line saying what was asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        LinuxPlayer,
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static RuntimePlatform platform
        {
            // This is a fixed value, so code that branches on RuntimePlatform.Android never takes
            // that branch here, whereas Unity reports the platform the player actually runs on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void OpenURL(string url)
        {
            // The URL is only printed, whereas Unity hands it to the system to open.
            Console.Out.WriteLine("OpenURL: " + url);
        }
    }

    // Nothing is drawn, so the level changes nothing.
    public static class QualitySettings
    {
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor = Color.gray;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            // This writes to standard output just as Log does, whereas Unity records it as an
            // error entry in its log.
            Log(message);
        }
    }

    // Kept in a text file (one "kind<TAB>key<TAB>value" line each, kind i or s), whose path is the
    // PLAYERPREFS_PATH environment variable or PlayerPrefs.txt; every change rewrites the file.
    public static class PlayerPrefs
    {
        static string loadedPath;
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        static SortedDictionary<string, object> Values()
        {
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
            if (string.IsNullOrEmpty(path))
            {
                path = "PlayerPrefs.txt";
            }
            if (path != loadedPath)
            {
                loadedPath = path;
                values.Clear();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] parts = line.Split('\t');
                        string text = Unescape(parts[2]);
                        values[Unescape(parts[1])] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : text;
                    }
                }
            }
            return values;
        }

        static void Write()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(pair.Value is int ? "i" : "s").Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(loadedPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(loadedPath, sb.ToString());
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                {
                    sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        static void Set(string key, object value)
        {
            Values()[key] = value;
            Write();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Write();
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.Out.WriteLine("Handheld.Vibrate");
        }
    }

    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.Out.WriteLine("Social.ReportScore " + score.ToString(CultureInfo.InvariantCulture) + " " + board);
            // The callback gets true at once, whereas in Unity success depends on the active
            // social platform.
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.Out.WriteLine("Social.ShowLeaderboardUI");
        }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug;
    }

    // The Java side is absent: calls print what was asked and return nothing.
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            string line = GetType().Name + " " + className + " CallStatic " + methodName;
            if (args.Length > 0)
            {
                line += " " + string.Join(" ", Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture)));
            }
            Console.Out.WriteLine(line);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(T);
        }

        /// <summary>
        /// This is empty here, whereas Unity releases the underlying Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
