/*
 * Holds four string-to-string maps for types, properties, methods and parameters; IsNotEmpty
 * reports whether any of them has entries.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.Json.Serialization;
using Norrador.Core.Analyzers.Abstractions.Models;
using Norrador.Core.Analyzers.Infrastructure;

namespace Norrador.Core.Analyzers.Models.Options
{
    public class XmlDocAnalyzersOptionsModel : IAdditionalOptionsModel
    {
        /// <summary>
        /// No converter is applied, so after deserialization its key lookups are case-sensitive,
        /// unlike the other three maps.
        /// </summary>
        public ConcurrentDictionary<string, string> TypesDocumentations { get; set; } = new ConcurrentDictionary<string, string>();
        
        /// <summary>
        /// The comparer in the initializer applies only while the property is unset; JSON input
        /// replaces it with the converter's case-insensitive dictionary.
        /// </summary>
        [JsonConverter(typeof(CaseInsensitiveConcurrentDictionaryConverter<string>))]
        public ConcurrentDictionary<string, string> PropertiesDocumentations { get; set; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
       
        [JsonConverter(typeof(CaseInsensitiveConcurrentDictionaryConverter<string>))]
        public ConcurrentDictionary<string, string> MethodsDocumentations { get; set; } = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        
        /// <summary>
        /// The initial dictionary is case-sensitive, while one read from JSON is case-insensitive
        /// through the converter.
        /// </summary>
        [JsonConverter(typeof(CaseInsensitiveConcurrentDictionaryConverter<string>))]
        public ConcurrentDictionary<string, string> ParametersDocumentations { get; set; } = new ConcurrentDictionary<string, string>();
        
        public bool IsNotEmpty() => TypesDocumentations.Any()
                                    || PropertiesDocumentations.Any()
                                    || MethodsDocumentations.Any()
                                    || ParametersDocumentations.Any();
    }
}
