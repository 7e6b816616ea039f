// Stand-in for Unity's engine services (Unity is not on these machines): Time, PlayerPrefs (in
// memory for one run), Screen, Input (fed by the host), AudioListener, Handheld, Debug and
// Application, with the yields, attributes and enums the scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        internal static float unscaledDeltaTime = 1f / 60f;

        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        /// <summary>A missing key reads 0.</summary>
        public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
        public static float GetFloat(string key) => values.GetValueOrDefault(key) is float value ? value : 0f;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
    }

    public static class Screen
    {
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static ScreenOrientation orientation;
        public static int sleepTimeout;
    }

    public static class Input
    {
        // Keys held, and those pressed since the last frame.
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        public static Vector3 acceleration { get; internal set; }
        public static DeviceOrientation deviceOrientation { get; internal set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>True on the frame a key is pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public static class Handheld
    {
        /// <summary>Reports the movie's name; nothing is played.</summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) =>
            Debug.Log("Handheld: movie " + path + " (not played here)");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Chosen by the host at start.</summary>
        public static RuntimePlatform platform { get; internal set; }
        public static int loadedLevel { get; internal set; }
        internal static bool hasQuit;

        // The integrity check stays in force: this stand-in can always check, and always refuses.
        public static bool genuineCheckAvailable => true;
        public static bool genuine => false;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static AsyncOperation LoadLevelAsync(int index)
        {
            LoadLevel(index);
            return Engine.pendingOperation = new AsyncOperation();
        }

        public static void Quit()
        {
            hasQuit = true;
            Debug.Log("Application.Quit");
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        /// <summary>Scaled time.</summary>
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public enum KeyCode { C, Space, Alpha1, Alpha2, LeftShift, Home, Escape }

    public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer, WindowsPlayer, OSXPlayer }

    public enum DeviceOrientation { Unknown, LandscapeLeft, LandscapeRight }

    public enum ScreenOrientation { Unknown, LandscapeLeft, LandscapeRight }

    public enum Space { Self }

    public enum FullScreenMovieControlMode { CancelOnInput }

    public enum FullScreenMovieScalingMode { AspectFit }
}
