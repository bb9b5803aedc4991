// Stand-in for the Unity engine: logging, the application, settings, input, saved preferences,
// layers and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        /// <summary>
        /// Both draw nothing here; Unity shows these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static void Write(string line)
        {
            Engine.Logs.Add(line);
            if (Engine.Echo) Console.WriteLine(line);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>GAME_DATA_PATH when set, else a "saves" folder under the current directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "saves");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Unity ends the player on Quit. This stub only logs, raises quitting and saves the
        /// preferences, and the program keeps running.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
            PlayerPrefs.Save();
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        LeftShift = 304, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector3 mouse;

        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis name that was never set reads as 0 here, while Unity throws for an axis that is
        /// not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        public static Vector3 mousePosition => mouse;

        /// <summary>Host API: the key goes down for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        /// <summary>Host API: the key stays held until released.</summary>
        public static void Hold(KeyCode key, bool isHeld)
        {
            if (isHeld) held.Add(key);
            else held.Remove(key);
        }
        /// <summary>Host API: a named axis keeps this value until changed.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>Host API: the mouse button goes down for the next frame.</summary>
        public static void Click(int button) => pressed.Add(KeyCode.Mouse0 + button);
        /// <summary>Host API: moves the mouse in screen pixels.</summary>
        public static void MoveMouse(Vector3 position) => mouse = position;

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            held.Clear();
            axes.Clear();
            mouse = new Vector3(Screen.width / 2f, Screen.height / 2f);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 800 by 600 here, while Unity reports the actual window size.
        /// </summary>
        public const int width = 800, height = 600;
    }

    /// <summary>Ints, floats and strings, kept in a file under persistentDataPath: read on first
    /// use, written on Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = System.IO.File.Exists(File)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                    : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Forget() => values = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Values[key] = "i" + value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values[key] = "f" + value.ToString(CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Values[key] = "s" + value;
        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && v[0] == 'i' ? int.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out var v) && v[0] == 'f' ? float.Parse(v.Substring(1), CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out var v) && v[0] == 's' ? v.Substring(1) : defaultValue;

        public static void Save() => System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
    }

    public struct LayerMask
    {
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string>
        {
            [0] = "Default", [1] = "TransparentFX", [2] = "Ignore Raycast", [4] = "Water", [5] = "UI"
        };

        public static int NameToLayer(string layerName) => names.Where(p => p.Value == layerName).Select(p => p.Key).DefaultIfEmpty(-1).First();
        public static string LayerToName(int layer) => names.TryGetValue(layer, out var n) ? n : "";
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string scene;
        internal int steps;

        internal AsyncOperation(string scene) { this.scene = scene; }

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName, false);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.Load(sceneName, true);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
