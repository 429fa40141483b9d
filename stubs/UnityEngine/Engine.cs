// Stand-in for the rest of the Unity engine that the scripts call: time, screen, application, settings,
// PlayerPrefs (kept in a file beside the program), input axes, logging, audio, camera, particles and
// rendering objects. Plain: nothing is drawn or heard; what Unity would log is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Unknown }
    public enum TextAnchor { UpperCenter, MiddleCenter, LowerCenter }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        public static int frameCount { get; private set; }

        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1; frameCount = 0; }
        internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; frameCount++; }
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static Resolution currentResolution { get; internal set; } = new Resolution { width = 1920, height = 1080 };
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return UnityHost.platform; } }

        public static SystemLanguage systemLanguage
        {
            // Only Chinese and English are told apart here, and every other UI language gives
            // Unknown, while Unity reports many more languages.
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "zh": return (CultureInfo.CurrentUICulture.Name + CultureInfo.CurrentUICulture.Parent.Name).Contains("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// The URL is only printed here, while Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine(url); }
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                return values;
            }
        }

        /// <summary>
        /// Every change is written to the file at once here, while Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        public static void Save() { System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value)); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public static class Input
    {
        public static float GetAxis(string axisName) { return UnityHost.axes.TryGetValue(axisName, out float v) ? v : 0; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public float minDistance = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject go = GameObject.FindWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            // A point at or behind the camera gives (-1, -1, z) here, while Unity still projects
            // it to screen coordinates.
            if (local.z <= 0) return new Vector3(-1, -1, local.z);
            // The vertical field of view is fixed at 60 degrees, so the half height over tan 30 is
            // the focal length: at 1080 pixels, f is about 935. This stub has no field-of-view
            // setting, while Unity uses the camera's fieldOfView, which defaults to 60.
            float f = Screen.height * 0.5f / (float)Math.Tan(30 * Mathf.Deg2Rad);
            return new Vector3(Screen.width * 0.5f + local.x / local.z * f, Screen.height * 0.5f + local.y / local.z * f, local.z);
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float duration = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Texture2D mainTexture;
        public Material(Shader shader) { name = shader.name; }
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }
}
