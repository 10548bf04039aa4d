// Stand-in for the Unity engine: the host-facing Host class and Application, Time, Input, Screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static string dataPath;
        public static string PersistentDataPath
        {
            get => dataPath ??= Path.Combine(AppContext.BaseDirectory, "PersistentData");
            set { dataPath = value; PlayerPrefs.Reload(); }
        }
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;
        // Starts as the machine's UI language, as a device reports its own; Reset sets English.
        public static SystemLanguage SystemLanguage { get; set; } =
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.English;
        public static bool QuitRequested { get; internal set; }

        public static void RegisterLevel(string name, Action build)
        {
            int i = Engine.levels.FindIndex(l => l.name == name);
            if (i >= 0) Engine.levels[i] = (name, build); else Engine.levels.Add((name, build));
        }

        public static void Frame()
        {
            Time.Begin();
            Input.Begin();
            Engine.StartPhase();
            Engine.Call("FixedUpdate");
            Engine.Call("Update");
            Engine.RunCoroutines(false);
            Engine.Call("LateUpdate");
            Engine.Call("OnGUI");
            Engine.RunCoroutines(true);
            AudioSource.Tick();
            Engine.DestroyPending();
            Engine.LevelPhase();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !QuitRequested; i--) Frame();
        }

        public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
        public static void Tap(Vector2 screenPoint) => Input.taps.Enqueue(screenPoint);

        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Clear();
            QuitRequested = false;
            Platform = RuntimePlatform.LinuxPlayer;
            SystemLanguage = SystemLanguage.English;
            Screen.width = 1280; Screen.height = 720; Screen.orientation = ScreenOrientation.LandscapeLeft;
            Random.rng = new System.Random(0);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { int i = Engine.LevelIndex(name); if (i >= 0) Engine.pendingLevel = i; }
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { level = Engine.LevelIndex(name) };
            if (op.level >= 0) Engine.pendingAsync = op;
            return op;
        }
        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            var op = LoadLevelAsync(name);
            op.additive = true;
            return op;
        }
        public static int loadedLevel => Engine.loadedLevel;
        public static string loadedLevelName => Engine.loadedLevel < 0 ? "" : Engine.levels[Engine.loadedLevel].name;
        public static string persistentDataPath { get { Directory.CreateDirectory(Host.PersistentDataPath); return Host.PersistentDataPath; } }
        public static bool isEditor => false;
        public static RuntimePlatform platform => Host.Platform;
        public static SystemLanguage systemLanguage => Host.SystemLanguage;
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() { Host.QuitRequested = true; PlayerPrefs.Save(); }
    }

    public static class Time
    {
        const float Step = 1f / 60;
        internal static double timeD, realD, levelStart;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; } = Step;
        public static float unscaledDeltaTime => Step;
        public static float time => (float)timeD;
        public static float realtimeSinceStartup => (float)realD;
        public static float timeSinceLevelLoad => (float)(timeD - levelStart);
        public static int frameCount { get; private set; }

        internal static void Begin()
        {
            frameCount++;
            deltaTime = Step * timeScale;
            timeD += timeScale / 60.0;
            realD += 1 / 60.0;
        }
        internal static void Reset() { timeD = realD = levelStart = 0; frameCount = 0; timeScale = 1; deltaTime = Step; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        internal static readonly Queue<Vector2> taps = new Queue<Vector2>();
        static bool down, held;
        public static Vector3 mousePosition { get; private set; }

        internal static void Begin()
        {
            keys = pendingKeys; pendingKeys = new HashSet<KeyCode>();
            down = false;
            if (held) held = false;
            else if (taps.Count > 0) { mousePosition = taps.Dequeue(); down = held = true; }
        }
        internal static void Reset() { pendingKeys.Clear(); keys.Clear(); taps.Clear(); down = held = false; mousePosition = Vector3.zero; }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }
}
