// Stand-in for the Unity engine: time, input, application, logging, resources, assets, audio, animation, attributes, JsonUtility.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Keypad0,
        Keypad1,
        Keypad5,
        Keypad7,
        KeypadPlus,
        F1,
        F9,
        F11
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<int> buttonsUp = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static void ReleaseMouseButton(int button) => buttonsUp.Add(button);

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsUp.Clear();
        }
    }

    public enum SystemLanguage
    {
        Czech,
        Dutch,
        English,
        French,
        German,
        Italian,
        Portuguese,
        Russian,
        Spanish,
        Unknown
    }

    public static class Application
    {
        private static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            ["cs"] = SystemLanguage.Czech, ["nl"] = SystemLanguage.Dutch, ["en"] = SystemLanguage.English,
            ["fr"] = SystemLanguage.French, ["de"] = SystemLanguage.German, ["it"] = SystemLanguage.Italian,
            ["pt"] = SystemLanguage.Portuguese, ["ru"] = SystemLanguage.Russian, ["es"] = SystemLanguage.Spanish
        };

        public static string dataPath { get; set; } = "Assets";
        public static string persistentDataPath { get; set; } = ".";
        public static string productName { get; set; } = "MelsaVo";
        public static bool QuitRequested { get; internal set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LC_ALL");
                lang = string.IsNullOrEmpty(lang) ? Environment.GetEnvironmentVariable("LANG") : lang;
                lang = string.IsNullOrEmpty(lang) ? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName : lang;
                return languages.TryGetValue(lang.Length >= 2 ? lang.Substring(0, 2).ToLowerInvariant() : lang, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Quit only sets QuitRequested in this stub and the program keeps running, unlike Unity,
        /// where it closes the running player.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static event Action<string> Logged;

        public static void Log(object message) => Write(message?.ToString(), Console.Out);
        /// <summary>
        /// LogError writes the text with an "Error: " prefix to standard error in this stub, unlike
        /// Unity, which logs the message unchanged and marks it as an error.
        /// </summary>
        public static void LogError(object message) => Write("Error: " + message, Console.Error);
        public static void LogException(Exception exception) => Write("Exception: " + exception, Console.Error);

        private static void Write(string text, TextWriter writer)
        {
            writer.WriteLine(text);
            Logged?.Invoke(text);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static GameObject RegisterPrefab(string path, Action<GameObject> build)
        {
            Engine.buildingAsset = true;
            Engine.suspended++;
            GameObject prefab = new GameObject(Path.GetFileName(path));
            try
            {
                build(prefab);
            }
            finally
            {
                Engine.buildingAsset = false;
                Engine.suspended--;
            }
            assets[path] = prefab;
            return prefab;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path + ":" + type.Name, out Object cached) || assets.TryGetValue(path, out cached) && type.IsInstanceOfType(cached))
                return cached;
            Object asset = null;
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
            if (type.IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(folder))
            {
                string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
                asset = file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            else if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                // Any path gives a new, empty Sprite or AudioClip named after the path in this
                // stub, so loads of these types never fail, unlike Unity, which returns null when
                // no such asset exists under a Resources folder.
                asset = (Object)Activator.CreateInstance(type);
                asset.name = path;
            }
            if (asset != null)
                assets[path + ":" + type.Name] = asset;
            return asset;
        }

        /// <summary>
        /// Nothing is unloaded in this stub and the operation is already done, unlike Unity, which
        /// frees unreferenced assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { progress = 1, isDone = true };
        }

        internal static void Reset()
        {
            assets.Clear();
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
        public Vector2 size { get; set; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class Camera : Behaviour
    {
    }

    public abstract class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public float time { get; private set; }

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
            time = 0;
        }

        /// <summary>
        /// The delay is ignored in this stub and playback starts at once, unlike Unity, which waits
        /// that many samples before playing.
        /// </summary>
        public void Play(ulong delay) => Play();

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
        }

        public void Pause()
        {
            isPaused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || isPaused;
            isPaused = false;
        }

        internal override void Tick()
        {
            if (isPlaying && clip && (time += Time.deltaTime) >= clip.length)
            {
                time = 0;
                isPlaying = loop;
            }
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, (float length, string function, object parameter)> clips = new Dictionary<string, (float, string, object)>();
        private Dictionary<string, string> transitions = new Dictionary<string, string>();
        private float stateTime;
        private bool clipEnded;

        public string CurrentState { get; private set; }

        public void AddClip(string state, float length, string function, object parameter = null)
        {
            clips[state] = (length, function, parameter);
        }

        public void Play(string stateName)
        {
            CurrentState = stateName;
            stateTime = 0;
            clipEnded = false;
        }

        public void AddTransition(string boolName, string state)
        {
            transitions[boolName] = state;
        }

        /// <summary>
        /// No parameter is stored in this stub: false does nothing and true jumps straight to the
        /// state given to AddTransition, unlike Unity, which keeps the bool for the controller's
        /// transitions to read.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            if (value && transitions.TryGetValue(name, out string state))
                Play(state);
        }

        internal override void Tick()
        {
            stateTime += Time.deltaTime;
            if (!clipEnded && CurrentState != null && clips.TryGetValue(CurrentState, out var clip) && stateTime >= clip.length)
            {
                clipEnded = true;
                gameObject.SendMessage(clip.function, clip.parameter);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                List<Type> chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    chain.Insert(0, t);
                return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    .Where(f => Engine.IsSerialized(f) && !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }
    }
}
