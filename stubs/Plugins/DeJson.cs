// Stand-in for the DeJson plug-in (namespace DeJson: Serializer, Deserializer), the JSON
// serializer the game uses to keep its login, message and receipt lists in PlayerPrefs. It does
// real JSON by handing on to Newtonsoft.Json; it holds only the members the game calls.
using Newtonsoft.Json;

namespace DeJson
{
    /// <summary>Writes an object's public fields as JSON.</summary>
    public class Serializer
    {
        public static string Serialize(object obj, bool includeTypeInfoForDerivedTypes = false, bool prettyPrint = false)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.TypeNameHandling = includeTypeInfoForDerivedTypes ? TypeNameHandling.Auto : TypeNameHandling.None;
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
    }

    /// <summary>Reads JSON written by Serializer back into objects of the given type.</summary>
    public class Deserializer
    {
        public T Deserialize<T>(string json)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.TypeNameHandling = TypeNameHandling.Auto;
            return JsonConvert.DeserializeObject<T>(json, settings);
        }
    }
}
