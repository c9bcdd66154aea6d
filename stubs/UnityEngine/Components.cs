// Stand-in for the Unity engine: colliders, renderers, materials, sound and saved settings.
// Nothing is drawn or heard; each part keeps the state that the game sets and reads.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>A box of the given size around its object's world position.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && System.Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class Collision { }

    public class ControllerColliderHit { }

    public class MeshRenderer : Behaviour { }

    /// <summary>A blank placeholder.</summary>
    public class Texture2D : Object { }

    /// <summary>A blank placeholder.</summary>
    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
        readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

        public void SetTexture(string name, Texture2D value) { textures[name] = value; }
        public Texture2D GetTexture(string name) => textures.GetValueOrDefault(name);
        // Only the renderer would read a float, such as the skybox's rotation; there is none.
        public void SetFloat(string name, float value) { }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    /// <summary>Records what it is told to play; there is no sound device. A clip that does not loop ends with the frame.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Kept in a JSON file at FilePath, written on every change.</summary>
    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key, string defaultValue) => Values.GetValueOrDefault(key, defaultValue);
        public static int GetInt(string key, int defaultValue) => HasKey(key) ? int.Parse(Values[key]) : defaultValue;
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            string folder = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(folder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>Handed on to System.Text.Json with public fields included.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
