/*
 * Reads a JSON object into a string-keyed concurrent dictionary, then copies its pairs into a new
 * dictionary using OrdinalIgnoreCase so later lookups ignore key case. Writing serializes the
 * dictionary as it is.
 */
using System;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Norrador.Core.Analyzers.Infrastructure
{
    public class CaseInsensitiveConcurrentDictionaryConverter<TValue> : JsonConverter<ConcurrentDictionary<string, TValue>>
    {
        public override ConcurrentDictionary<string, TValue> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var caseSensitiveValues = JsonSerializer.Deserialize(ref reader, typeToConvert,options) as ConcurrentDictionary<string, TValue>;
            // A JSON null yields no dictionary, so an empty one stands in and Read never returns
            // null.
            if (caseSensitiveValues is null)
                caseSensitiveValues = new ConcurrentDictionary<string, TValue>();
            // Keys differing only by case collide in the new comparer; one of their values is kept.
            var result = new ConcurrentDictionary<string, TValue>(StringComparer.OrdinalIgnoreCase);
            foreach (var pair in caseSensitiveValues)
                result[pair.Key] = pair.Value;
            return result;
        }

        public override void Write(Utf8JsonWriter writer, ConcurrentDictionary<string, TValue> value, JsonSerializerOptions options)
        {
            // Keys are written in their stored casing; the comparer itself is not part of the
            // JSON.
            JsonSerializer.Serialize(writer, value, value.GetType(), options);
        }
    }
}
