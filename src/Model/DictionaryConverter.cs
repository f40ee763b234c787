using System;
using System.Collections;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Model
{
    /// <summary>
    /// Reads a Dictionary&lt;K, V&gt; from the server's JSON. An object gives one entry per
    /// property; the key is read from the property name (an enum by member name or number), the
    /// value with the serializer's own converters. An empty dictionary may come as "" or [], which
    /// gives an empty dictionary. Writing is left to the default serializer.
    /// </summary>
    public class DictionaryConverter : JsonConverter
    {
        public override bool CanWrite { get { return false; } }

        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(System.Collections.Generic.Dictionary<,>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var token = JToken.Load(reader);
            var dict = (IDictionary)(existingValue ?? Activator.CreateInstance(objectType));
            if (token.Type != JTokenType.Object)
                return dict;

            var args = objectType.GetGenericArguments();
            foreach (var property in ((JObject)token).Properties())
            {
                object key;
                if (args[0].IsEnum)
                    key = Enum.Parse(args[0], property.Name);
                else if (args[0] == typeof(string))
                    key = property.Name;
                else
                    key = Convert.ChangeType(property.Name, args[0], CultureInfo.InvariantCulture);
                dict[key] = property.Value.ToObject(args[1], serializer);
            }
            return dict;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
