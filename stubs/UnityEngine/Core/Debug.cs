// Stand-in for the game engine (UnityEngine): Debug prints what the game logs
// (Log to stdout, warnings and errors to stderr); Debug.logger.logEnabled = false silences it.
using System;

namespace UnityEngine
{
    public sealed class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static Logger logger { get; } = new Logger();

        public static void Log(object message) { if (logger.logEnabled) Console.Out.WriteLine(message); }
        /// <summary>
        /// The context argument is ignored here; Unity uses it to select that object in the Editor
        /// when the logged message is clicked.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { if (logger.logEnabled) Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { if (logger.logEnabled) Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception exception) { if (logger.logEnabled) Console.Error.WriteLine("Exception: " + exception); }
    }
}
