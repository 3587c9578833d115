// Stand-in for the Unity engine's runtime services (Time, Input, Screen, Application, Debug, PlayerPrefs, settings): not the real engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime
        {
            // Every frame lasts the same Engine.Step, scaled by timeScale, where Unity measures
            // each frame's real duration.
            get { return Engine.Step * timeScale; }
        }

        /// <summary>Advances by one step each frame, whatever the time scale</summary>
        public static double realtimeSinceStartupAsDouble
        {
            get { return Engine.FrameCount * (double)Engine.Step; }
        }
    }

    public struct Touch
    {
        public int fingerId;
    }

    /// <summary>The host sets the pointer, the buttons held and the wheel; there is no touch screen</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly bool[] mouseButtons = new bool[3];
        /// <summary>The buttons that went down in this frame</summary>
        public static readonly bool[] mouseButtonsDown = new bool[3];
        public static float scrollWheel;

        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            // Any index gives a touch here, where Unity throws for an index outside the current
            // touches.
            return new Touch { fingerId = index };
        }

        public static bool GetButtonDown(string buttonName)
        {
            // Only Fire1 is known, read as the left button going down this frame; other names give
            // false here, where Unity throws for a button that is not set up.
            return buttonName == "Fire1" && mouseButtonsDown[0];
        }

        public static bool GetMouseButton(int button)
        {
            return mouseButtons[button];
        }

        public static float GetAxis(string axisName)
        {
            // Any other axis reads 0 here, where Unity throws for names that are not set up and
            // gives live values for axes such as Horizontal.
            return axisName == "Mouse ScrollWheel" ? scrollWheel : 0f;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;

        public static int width
        {
            // The screen is fixed at 1280 by 720 pixels, where Unity reports the real window size.
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Log(message, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Application.Log(message, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Application.Log(message, LogType.Error);
        }
    }

    public class AsyncOperation
    {
        internal readonly string scene;

        internal AsyncOperation(string scene)
        {
            this.scene = scene;
        }

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(object message, LogType type)
        {
            // Listeners get an empty stack trace here, where Unity passes the stack of the logging
            // call.
            if (logMessageReceived != null) logMessageReceived(Convert.ToString(message), string.Empty, type);
        }

        /// <summary>Switches to the scene at the next frame</summary>
        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        /// <summary>Progress rises over a few frames, then the scene switches</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.LoadLevelAsync(name);
        }
    }

    /// <summary>String keys kept in one file: read at first use, written by Save</summary>
    public static class PlayerPrefs
    {
        private static string _filePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TowerDefence", "PlayerPrefs.json");
        private static Dictionary<string, string> _values;

        public static string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                _values = null;
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(_filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_filePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath)));
            File.WriteAllText(_filePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class QualitySettings
    {
        private static int _level = 2;

        public static int GetQualityLevel()
        {
            return _level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            _level = index;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
