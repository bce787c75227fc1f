// Stand-in for Unity's code: input, time, the application, PlayerPrefs (kept in a text file), attributes and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        /// <summary>
        /// The axis name is ignored and the result is only -1, 0 or 1 from the arrow keys, unlike
        /// Unity, which reads the named axis from its input settings.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
        }

        public static bool GetKey(KeyCode key)
        {
            return Host.held.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Host.released.Contains(key);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => Host.Step * timeScale;
    }

    public static class Application
    {
        public static void Quit()
        {
            Host.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        internal static void Reload()
        {
            prefs = null;
        }

        public static void SetFloat(string key, float value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        /// <summary>
        /// A missing key throws KeyNotFoundException here, as in GetInt, unlike Unity, which
        /// returns 0.
        /// </summary>
        public static float GetFloat(string key) => float.Parse(Prefs[key], CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
        public static int GetInt(string key) => int.Parse(Prefs[key], CultureInfo.InvariantCulture);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void Save()
        {
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Host.Load(sceneName);
        }
    }
}
