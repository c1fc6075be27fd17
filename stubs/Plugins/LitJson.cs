// Stand-in for the LitJson library: JsonData trees read by JsonMapper.ToObject<T>, parsed with System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        // Exactly one of these holds the value: a scalar (string, bool, int, long or double), an array, or an object.
        private readonly object scalar;
        private readonly List<JsonData> array;
        private readonly Dictionary<string, JsonData> properties;
        private readonly List<KeyValuePair<string, JsonData>> propertyList;

        private JsonData(object scalar, List<JsonData> array, Dictionary<string, JsonData> properties)
        {
            this.scalar = scalar;
            this.array = array;
            this.properties = properties;
            if (properties != null)
                propertyList = new List<KeyValuePair<string, JsonData>>();
        }

        /// <summary>An object's property by name.</summary>
        public JsonData this[string name]
        {
            get { return EnsureObject()[name]; }
        }

        /// <summary>An array's element, or an object's property value in the order they were read.</summary>
        public JsonData this[int index]
        {
            get
            {
                if (array != null)
                    return array[index];
                if (properties != null)
                    return propertyList[index].Value;
                throw new InvalidOperationException("Instance of JsonData is not a collection");
            }
        }

        /// <summary>An object's property names.</summary>
        public ICollection<string> Keys
        {
            get { return EnsureObject().Keys; }
        }

        public override string ToString()
        {
            if (array != null)
                return "JsonData array";
            if (properties != null)
                return "JsonData object";
            return scalar.ToString();
        }

        private Dictionary<string, JsonData> EnsureObject()
        {
            if (properties == null)
                throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            return properties;
        }

        // A JSON null becomes a null reference, as in LitJson.
        internal static JsonData From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonData obj = new JsonData(null, null, new Dictionary<string, JsonData>());
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        JsonData value = From(p.Value);
                        obj.properties.Add(p.Name, value); // a repeated name throws, as in LitJson
                        obj.propertyList.Add(new KeyValuePair<string, JsonData>(p.Name, value));
                    }
                    return obj;
                case JsonValueKind.Array:
                    List<JsonData> items = new List<JsonData>();
                    foreach (JsonElement item in e.EnumerateArray())
                        items.Add(From(item));
                    return new JsonData(null, items, null);
                case JsonValueKind.String:
                    return new JsonData(e.GetString(), null, null);
                case JsonValueKind.Number:
                    return new JsonData(Number(e.GetRawText()), null, null);
                case JsonValueKind.True:
                    return new JsonData(true, null, null);
                case JsonValueKind.False:
                    return new JsonData(false, null, null);
                default:
                    return null;
            }
        }

        // LitJson reads a number with a fraction or exponent as double, else int if it fits, else long.
        private static object Number(string text)
        {
            int i;
            long l;
            if (text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
            {
                if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                    return i;
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                    return l;
            }
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }

    public static class JsonMapper
    {
        /// <summary>Reads JSON text into T: the game reads an array of JsonData (a JSON null gives null).</summary>
        public static T ToObject<T>(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement e = doc.RootElement;
                if (e.ValueKind == JsonValueKind.Null)
                    return default(T);
                if (e.ValueKind != JsonValueKind.Array)
                    throw new JsonException("Can't assign a JSON " + e.ValueKind.ToString().ToLowerInvariant() + " to " + typeof(T));
                JsonData[] result = new JsonData[e.GetArrayLength()];
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                    result[i++] = JsonData.From(item);
                return (T)(object)result;
            }
        }
    }
}
