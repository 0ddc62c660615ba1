// Stand-in for UnityEngine's Application, Debug and Time (the engine cannot be had): levels, quitting, paths, log.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback _logCallback;
        private static bool _cancelQuit;
        private static string _dataPath = Directory.GetCurrentDirectory();

        public static int loadedLevel { get; internal set; }

        public static string loadedLevelName { get; internal set; } = string.Empty;

        // The number of scenes the host registered.
        public static int levelCount { get { return Engine.SceneCount; } }

        /// <summary>
        /// Always false in this stub; Unity returns true while the game runs inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }

        // Set by the host.
        public static string dataPath { get { return _dataPath; } set { _dataPath = value; } }

        // True once Quit went through without a CancelQuit (for the host).
        public static bool HasQuit { get; private set; }

        public static void LoadLevel(int index)
        {
            Engine.LoadLevel(index);
        }

        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex(name);
            if (index < 0)
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            else
                Engine.LoadLevel(index);
        }

        // Sends OnApplicationQuit; a CancelQuit during it keeps the application running.
        public static void Quit()
        {
            _cancelQuit = false;
            Engine.SendToAll("OnApplicationQuit", null);
            // The process goes on either way: unlike Unity's player, which shuts down, this stub
            // only records the quit in HasQuit.
            if (!_cancelQuit)
                HasQuit = true;
        }

        public static void CancelQuit()
        {
            _cancelQuit = true;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            _logCallback = handler;
        }

        internal static void Reset()
        {
            loadedLevel = 0;
            loadedLevelName = string.Empty;
            _logCallback = null;
            _cancelQuit = false;
            HasQuit = false;
        }
    }

    // Prints each message and hands it, with its type and a stack trace, to the log callback.
    public static class Debug
    {
        private static bool _inCallback;

        public static void Log(object message)
        {
            Write(LogType.Log, message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message);
        }

        public static void LogError(object message, Object context)
        {
            // The context is ignored here; Unity uses it to link the message to that object in the
            // editor.
            Write(LogType.Error, message);
        }

        public static void LogException(Exception exception)
        {
            Send(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Send(type, text, new System.Diagnostics.StackTrace(2, false).ToString());
        }

        private static void Send(LogType type, string text, string stackTrace)
        {
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.LogCallback callback = Application._logCallback;
            if (callback == null || _inCallback)
                return;
            _inCallback = true;
            try
            {
                callback(text, stackTrace, type);
            }
            finally
            {
                _inCallback = false;
            }
        }
    }

    // Game time advances by a fixed step each frame (see Engine.RunFrame).
    public static class Time
    {
        internal static double _time;

        public static float time { get { return (float)_time; } }

        /// <summary>
        /// A fixed step times timeScale, whereas Unity gives the scaled duration of the last frame
        /// as measured.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameStep * timeScale; } }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            _time = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }
}
