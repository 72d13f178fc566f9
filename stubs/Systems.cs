// Stand-in for Unity's engine services (time, screen, application, saved preferences, input,
// immediate-mode GUI, web requests, sound, animation, particles and physics components). There is
// no device, renderer or browser here: what would reach one is printed, and each component keeps
// its state so that it can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, where Unity reports the real screen or window size in
        /// pixels.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static int loadedLevel { get { return Engine.loadedLevel; } }
        public static string persistentDataPath { get { return Engine.DataPath; } }

        public static void OpenURL(string url)
        {
            // This stub only prints the URL, where Unity hands it to the device's browser or store
            // app; the tests count these printed lines in Play.Log.
            Console.WriteLine("Application.OpenURL: " + url);
        }

        /// <summary>Sends OnApplicationQuit, writes PlayerPrefs, and the host ends.</summary>
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.Quit();
            PlayerPrefs.Save();
        }

        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }

        public static void LoadLevel(int index)
        {
            Engine.pendingScene = Engine.SceneName(index);
        }
    }

    /// <summary>Keys with their values in a file under persistentDataPath, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string value) && value.StartsWith("s:") ? value.Substring(2) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = "s:" + value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string value) && value.StartsWith("i:") ? int.Parse(value.Substring(2)) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = "i:" + value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        D = 100
    }

    public static class Input
    {
        /// <summary>True in the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image)
        {
            // This stub only records the rectangle and texture in Engine.Drawn and renders
            // nothing, where Unity draws the texture on screen.
            Engine.Drawn.Add((position, image));
        }

        /// <summary>True in the frame after a host tap inside position.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            // The text and style arguments are ignored and nothing is drawn, unlike Unity; the
            // result comes only from whether the host's tap falls inside position.
            return Engine.tap is (float x, float y) && position.Contains(x, y);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>A real HTTP GET through HttpClient, which honours the proxy setting
    /// (HttpClient.DefaultProxy, from HTTP_PROXY by default). A coroutine that yields it resumes
    /// when it is done; until then frames keep to real time.</summary>
    public class WWW
    {
        public string url { get; private set; }
        public string error { get; private set; }
        internal readonly Task done;

        public WWW(string url)
        {
            this.url = url;
            done = Get();
            Engine.work.Add(() => !done.IsCompleted);
        }

        async Task Get()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    (await client.GetAsync(url).ConfigureAwait(false)).EnsureSuccessStatusCode();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public enum AndroidActivityIndicatorStyle
    {
        Large = 1
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            Console.WriteLine("Handheld.SetActivityIndicatorStyle: " + style);
        }

        public static void StartActivityIndicator()
        {
            Console.WriteLine("Handheld.StartActivityIndicator");
        }
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>There is no sound device: a one-shot clip leaves no state.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public IReadOnlyDictionary<string, bool> Bools { get { return bools; } }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }
}
