/*
 * Holds two sets of names, types and namespaces, each read from a JSON array into a concurrent
 * dictionary whose keys act as the set and whose values are all true.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Text.Json.Serialization;
using Norrador.Core.Analyzers.Abstractions.Models;
using Norrador.Core.Analyzers.Infrastructure;

namespace Norrador.Core.Analyzers.Models.Options
{
    public class PerformanceLoopAnalyzerModel : IAdditionalOptionsModel
    {
        [JsonConverter(typeof(CollectionToConcurrentDictionaryWithSkippedValuesConverter<string>))]
        public ConcurrentDictionary<string, bool> Types { get; set; } = new ConcurrentDictionary<string, bool>();
        
        [JsonConverter(typeof(CollectionToConcurrentDictionaryWithSkippedValuesConverter<string>))]
        public ConcurrentDictionary<string, bool> Namespaces { get; set; } = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// True when either set has at least one key; false only when both are empty.
        /// </summary>
        public bool IsNotEmpty() => Types.Any() || Namespaces.Any();
    }
}
