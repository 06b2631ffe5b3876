// Stand-in for Unity's scene loading, PlayerPrefs and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// A load happens after the current frame, with the builder the host registered for the scene.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.loads.Add((sceneName, op));
            return op;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// Kept in a JSON file, written at each change: PLAYERPREFS_FILE names it, else PlayerPrefs.json
    /// in the user's local data folder.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> data;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mine", "PlayerPrefs.json");

        static Dictionary<string, string> Data => data ??= File.Exists(Path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static string GetString(string key) => Data.TryGetValue(key, out var v) ? v : "";

        public static void SetString(string key, string value)
        {
            Data[key] = value;
            Save();
        }

        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
            File.WriteAllText(Path, JsonSerializer.Serialize(Data));
        }
    }

    /// <summary>
    /// Over the fields Unity serializes, of the kinds the game stores: bool, int, long, float,
    /// string, enum and List of string.
    /// </summary>
    public static class JsonUtility
    {
        static IEnumerable<System.Reflection.FieldInfo> Fields(Type type) => Engine.Serialized(type)
            .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(List<string>));

        public static string ToJson(object obj)
        {
            var json = new JsonObject();
            foreach (var f in Fields(obj.GetType()))
                json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType);
            return json.ToJsonString();
        }

        /// <summary>
        /// Keeps what the JSON does not name; "" changes nothing.
        /// </summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json))
                return;
            var node = JsonNode.Parse(json).AsObject();
            foreach (var f in Fields(objectToOverwrite.GetType()))
                if (node.TryGetPropertyValue(f.Name, out var v))
                    f.SetValue(objectToOverwrite, v.Deserialize(f.FieldType));
        }
    }
}
