/*
 * Maps a JSON array to a concurrent dictionary used as a set, where each distinct element becomes
 * a key with value true. Writing emits only the keys as an array, so the bool values never reach
 * JSON.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Norrador.Core.Analyzers.Extensions;

namespace Norrador.Core.Analyzers.Infrastructure
{
    public class CollectionToConcurrentDictionaryWithSkippedValuesConverter<T> : JsonConverter<ConcurrentDictionary<T, bool>>
    {
        /// <summary>
        /// Fetched once per converter instance from the default serializer options, not from the
        /// options later passed to Read or Write.
        /// </summary>
        private readonly JsonConverter<IEnumerable<T>> _enumerableConverter = (JsonConverter<IEnumerable<T>>)JsonSerializerOptions.Default.GetConverter(typeof(IEnumerable<T>));

        public override ConcurrentDictionary<T, bool> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            var items = _enumerableConverter.Read(ref reader, typeof(IEnumerable<T>), options);
            // Distinct runs first because the pair-taking constructor throws on a repeated key,
            // e.g. ["a","a"] gives the single key "a".
            return items.IsNullOrEmpty()
                ? new ConcurrentDictionary<T, bool>() 
                : new ConcurrentDictionary<T, bool>(items.Distinct().Select(x => new KeyValuePair<T, bool>(x, true)));
        }

        public override void Write(Utf8JsonWriter writer, ConcurrentDictionary<T, bool> value, JsonSerializerOptions options)
            => _enumerableConverter.Write(writer, value.Select(x => x.Key), options);
    }
}
