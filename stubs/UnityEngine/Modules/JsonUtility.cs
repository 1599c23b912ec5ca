// Stand-in for Unity's UnityEngine.JsonUtility (engine), written from the game's calls.
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Hands on to System.Text.Json, fields included.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return obj == null ? string.Empty : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, s_Options);
        }
    }
}
