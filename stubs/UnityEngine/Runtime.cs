// Stand-in for the Unity engine's runtime services and components: Debug, Resources, PlayerPrefs, JsonUtility, Application, audio, sprites, GUI, scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        /// <summary>
        /// Marks the level only by a "Warning: " or "Error: " prefix in the text, whereas Unity
        /// logs the message unchanged and records the level apart.
        /// </summary>
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? string.Empty).Split('\n')[0].Trim();
            Log(string.Format("Exception: {0}: {1} {2}", e.GetType().Name, e.Message, at));
        }
    }

    public static class Resources
    {
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The host's prefabs, else a file under the output's Resources folder; null when nothing is there.</summary>
        public static Object Load(string path)
        {
            Object found;
            if (Engine.prefabs.TryGetValue(path, out found) || loaded.TryGetValue(path, out found)) return found;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".png"))
            {
                var bytes = File.ReadAllBytes(file + ".png");
                // Reads only the width and height from the PNG header, so the texture holds no
                // pixels, unlike one Unity loads.
                found = new Texture2D(BigEndian(bytes, 16), BigEndian(bytes, 20)) { name = name };
            }
            else if (File.Exists(file + ".wav"))
            {
                var bytes = File.ReadAllBytes(file + ".wav");
                float rate = BitConverter.ToInt32(bytes, 28);
                found = new AudioClip { name = name, length = rate > 0 ? (bytes.Length - 44) / rate : 0 };
            }
            else if (File.Exists(file + ".txt")) found = new TextAsset(File.ReadAllText(file + ".txt")) { name = name };
            else if (File.Exists(file + ".csv")) found = new TextAsset(File.ReadAllText(file + ".csv")) { name = name };
            if (found != null) loaded[path] = found;
            return found;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Ignores pivot, which Unity stores on the sprite.
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool loop;
        float endTime;
        bool paused;
        float pausedLeft;

        public bool isPlaying { get { return !paused && endTime > Time.time; } }

        public void Play()
        {
            paused = false;
            // With a null clip this counts as playing until stopped, whereas Unity plays nothing
            // and isPlaying stays false.
            endTime = loop || clip == null ? float.MaxValue : Time.time + Math.Max(clip.length, 0.001f);
        }

        public void Stop() { endTime = 0; paused = false; }

        public void Pause()
        {
            if (!isPlaying) return;
            pausedLeft = endTime - Time.time;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            endTime = pausedLeft >= float.MaxValue / 2 ? float.MaxValue : Time.time + pausedLeft;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played.</summary>
        public string state;

        /// <summary>
        /// Only records the name; no states, transitions or parameters run, unlike Unity's
        /// Animator.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class StateMachineBehaviour : Object
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here, whereas Unity reports the real screen size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static string bundleIdentifier = "com.brideria.tiles";
        /// <summary>The host names this folder; PlayerPrefs live in a file there.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-data");

        /// <summary>
        /// Only logs the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonNode> values;

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, JsonNode> prefs
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, JsonNode>();
                    if (File.Exists(file))
                        foreach (var pair in JsonNode.Parse(File.ReadAllText(file)).AsObject())
                            values[pair.Key] = pair.Value?.DeepClone();
                }
                return values;
            }
        }

        static void Set(string key, JsonNode value)
        {
            // Rewrites the whole file on every set, whereas Unity keeps changes in memory until
            // Save or quit.
            prefs[key] = value;
            var json = new JsonObject();
            foreach (var pair in prefs) json[pair.Key] = pair.Value?.DeepClone();
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, json.ToJsonString());
        }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            JsonNode v;
            return prefs.TryGetValue(key, out v) && v is JsonValue s && s.TryGetValue(out string text) ? text : defaultValue;
        }
        public static void SetString(string key, string value) { Set(key, JsonValue.Create(value)); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            JsonNode v;
            return prefs.TryGetValue(key, out v) && v is JsonValue n && n.TryGetValue(out int number) ? number : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, JsonValue.Create(value)); }
    }

    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(object obj)
        {
            foreach (var f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    yield return f;
        }

        /// <summary>The object's public (and [SerializeField]) fields as JSON.</summary>
        public static string ToJson(object obj)
        {
            var json = new JsonObject();
            // Nested values go through System.Text.Json defaults, which write public properties
            // and skip fields (so a Vector3 comes out empty), whereas Unity applies its field
            // rules at every level.
            foreach (var f in Fields(obj)) json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType);
            return json.ToJsonString();
        }

        /// <summary>Sets the fields named in the JSON; an empty string leaves the object as it was.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            var node = JsonNode.Parse(json).AsObject();
            foreach (var f in Fields(objectToOverwrite))
                if (node.TryGetPropertyValue(f.Name, out var value))
                    f.SetValue(objectToOverwrite, value == null ? null : value.Deserialize(f.FieldType));
        }
    }

    public static class GUI
    {
        /// <summary>True on the GUI pass after the host pressed a button with this label.</summary>
        public static bool Button(Rect position, string text)
        {
            Engine.guiButtons.Add(text);
            if (Engine.guiPress != text) return false;
            Engine.guiPress = null;
            return true;
        }

        public static void Label(Rect position, string text) { Engine.guiLabels.Add(text); }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Label(string text) { Engine.guiLabels.Add(text); }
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
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
