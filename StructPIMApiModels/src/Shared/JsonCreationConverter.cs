using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Struct.PIM.Api.Models.Shared
{
    /// <summary>
    /// Read-only converter that picks the concrete type from the JSON before the serializer fills
    /// it.
    /// </summary>
    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        /// <summary>
        /// Create an instance of objectType, based properties in the JSON object
        /// </summary>
        /// <param name="objectType">type of object expected</param>
        /// <param name="jObject">contents of JSON object that will be deserialized</param>
        protected abstract T Create(Type objectType, JObject jObject);

        /// <summary>
        /// Writing falls back to the default serializer, which also keeps WriteJson from being
        /// reached.
        /// </summary>
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            // Handles T and every type derived from it.
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null yields null without calling Create.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            JObject jObject = null;
            // A bare string token is wrapped as an object with one Value property so Create still
            // gets a JObject.
            if (reader.ValueType != null && reader.ValueType.FullName == typeof(string).FullName)
            {
                //different from reader val type, try to convert
                jObject = JObject.FromObject(new { Value = reader.Value });
            }
            else
            {
                // Loads the whole object first so Create can inspect a property before the target
                // exists.
                jObject = JObject.Load(reader);
            }

            // Create target object based on JObject
            T target = Create(objectType, jObject);

            // Populate the object properties
            serializer.Populate(jObject.CreateReader(), target);

            // Create only builds an empty instance; Populate then copies every property from the
            // JObject.
            return target;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }
}
