// Stands in for Boomlagoon JSON's JSONObject (new, Parse, ContainsKey, GetString, GetObject), handing the parsing on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace Boomlagoon.JSON
{
    /// <summary>A JSON object read from text; its values are read by key.</summary>
    public class JSONObject
    {
        readonly JObject obj;

        public JSONObject() : this(new JObject())
        {
        }

        JSONObject(JObject obj)
        {
            this.obj = obj;
        }

        /// <summary>The object in the text, or null when the text is not a JSON object.</summary>
        public static JSONObject Parse(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
            {
                return null;
            }
            try
            {
                var token = JToken.Parse(jsonString);
                var o = token as JObject;
                return o != null ? new JSONObject(o) : null;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        public bool ContainsKey(string key)
        {
            return obj[key] != null;
        }

        /// <summary>The value at key as text; null when there is none.</summary>
        public string GetString(string key)
        {
            var value = obj[key];
            if (value == null || value.Type == JTokenType.Null)
            {
                return null;
            }
            return value.Type == JTokenType.String ? (string)value : value.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>The object at key; null when the value there is not an object.</summary>
        public JSONObject GetObject(string key)
        {
            var value = obj[key] as JObject;
            return value != null ? new JSONObject(value) : null;
        }

        public override string ToString()
        {
            return obj.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
