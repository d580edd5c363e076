/*
 * Stand-in for Unity's player services (UnityEngine.Time, Screen, Application, Input, Debug, GUI,
 * SystemLanguage, NetworkReachability, SleepTimeout, AndroidJavaClass): frames are simulated, so
 * Time.deltaTime is one frame at Application.targetFrameRate (else 60 fps); the screen is
 * 1920x1080; the language comes from the machine's culture and the reachability from its network;
 * Input holds what the start sets for one frame; Debug prints to the console.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; private set; }
        public static double timeAsDouble { get; private set; }
        public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance()
        {
            frameCount++;
            timeAsDouble += 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// <summary>
        /// The fullscreen flag is ignored, where Unity also switches the window mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum SystemLanguage
    {
        Arabic, Chinese, Czech, Danish, Dutch, English, Finnish, French, German, Greek, Hungarian,
        Italian, Japanese, Korean, Norwegian, Polish, Portuguese, Romanian, Russian, Slovak, Spanish,
        Swedish, Turkish, Ukrainian, Unknown
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        private static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "roulette");

        /// <summary>The save folder; the start and the tests may point it elsewhere. It is made when asked for.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set => dataPath = value;
        }

        /// <summary>The version in the build file.</summary>
        public static string version =>
            typeof(Application).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion.Split('+')[0];

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && !culture.Equals(CultureInfo.InvariantCulture)) culture = culture.Parent;
                // The enum lacks many of Unity's languages; a neutral culture whose English name
                // is not exactly a member, such as one with a script in parentheses, gives
                // Unknown.
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Never reports carrier data, which Unity can report on a phone's mobile network.
        /// </summary>
        public static NetworkReachability internetReachability =>
            System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static int targetFrameRate { get; set; } = -1;

        public static event Action quitting;
        public static event LogCallback logMessageReceived;

        /// <summary>Ends the start, which listens on quitting.</summary>
        public static void Quit() => quitting?.Invoke();

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(string.IsNullOrEmpty(stackTrace) ? message : message + "\n" + stackTrace);
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Log and LogError hand listeners an empty stack trace, where Unity usually passes one.
        /// </summary>
        public static void Log(object message) => Application.Log(message?.ToString(), string.Empty, LogType.Log);
        public static void LogError(object message) => Application.Log(message?.ToString(), string.Empty, LogType.Error);
        public static void LogException(Exception exception) => Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
    }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        private static bool mouseDown;
        private static Touch[] frameTouches = new Touch[0];
        private static KeyCode frameKey;
        private static string frameButton;

        /// <summary>
        /// Only button 0 can be down; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static Touch[] touches => frameTouches;
        public static int touchCount => frameTouches.Length;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == frameKey;
        /// <summary>
        /// Any name is accepted, where Unity throws for a button not set up in the input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == frameButton;

        /// <summary>A touch at that screen point, for the next frame only.</summary>
        public static void Touch(Vector2 position)
        {
            mouseDown = true;
            frameTouches = new[] { new Touch { position = position } };
        }

        /// <summary>A key pressed, for the next frame only.</summary>
        public static void PressKey(KeyCode key) => frameKey = key;

        /// <summary>A virtual button held, for the next frame only.</summary>
        public static void HoldButton(string buttonName) => frameButton = buttonName;

        internal static void EndFrame()
        {
            mouseDown = false;
            frameTouches = new Touch[0];
            frameKey = KeyCode.None;
            frameButton = null;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and returns the text unchanged; Unity's TextArea draws the field and
        /// returns what the user typed.
        /// </summary>
        public static string TextArea(Rect position, string text) => text;
    }

    /// <summary>Answers java.util.Locale from the machine's culture, as Android would.</summary>
    public class AndroidJavaObject
    {
        private readonly string value;

        public AndroidJavaObject(string value) { this.value = value; }

        public T Call<T>(string methodName, params object[] args) =>
            methodName == "toString" ? (T)(object)value : throw new NotSupportedException(methodName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaClass(string className) : base(className) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "java/util/Locale" && methodName == "getDefault")
                return (T)(object)new AndroidJavaObject(CultureInfo.CurrentCulture.Name.Replace('-', '_'));
            throw new NotSupportedException(className + "." + methodName);
        }
    }
}
