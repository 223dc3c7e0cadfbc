/*
 * Supplies documentation text for types, properties, enum members, parameters and methods. Lookups
 * go first to the dictionaries in the "XmlDoc" options section, then to
 * TypesDescriptionDictionary, and last to the summary written on the type's own declaration.
 * Parameter lookups first check the summaries of the properties of the current parent type.
 * SetParentType fills that per-instance state, so it has to be called before parameter text is
 * asked for. The parameterless constructor seeds the parameter and property dictionaries with
 * predefined texts for the names id, ids, name and names.
 */
using Norrador.Core.Analyzers.Abstractions.AdditionalOptions;
using Norrador.Core.Analyzers.Constants;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Models.Options;
using Norrador.Core.Analyzers.Utils;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Services
{
    public class DocumentationTextProvider : AbstractAdditionalOptionsProvider<XmlDocAnalyzersOptionsModel>
    {
        protected override string SectionName => "XmlDoc";

        /// <summary>
        /// Holds property summaries of the current parent type, keyed by the upper-cased property
        /// name. Parameter names are upper-cased too before lookup, so property "UserId" (key
        /// "USERID") matches parameter "userId". SetParentType replaces the whole dictionary.
        /// </summary>
        private ConcurrentDictionary<string, string> _propertiesDocumentationsDictionary = new();

        public DocumentationTextProvider()
        {
            // Seeds the predefined texts as part of construction. The method is sealed, so no
            // subclass override runs from this constructor.
            OnPostInitializeAction();
        }

        private static readonly Dictionary<string, string> NamesAndDocumentationsDictionary = new()
        {
            {"id", "Идентификатор"},
            {"ids", "Идентификаторы"},
            {"name", "Наименование"},
            {"names", "Наименования"}
        };

        /// <summary>
        /// TryAdd keeps any entry that is already present, so a configured text for "id" wins over
        /// the predefined one.
        /// </summary>
        protected sealed override void OnPostInitializeAction()
        {
            AddPredefinedDictionaryTo(Options.ParametersDocumentations);
            AddPredefinedDictionaryTo(Options.PropertiesDocumentations);
        }

        public DocumentationTextProvider([NotNull] Diagnostic diagnostic) : this()
        {
            SetAnalyzerOptions(diagnostic);
        }

        public string GetTypeDocumentation(ITypeSymbol typeSymbol)
        {
            // The key is the type's display string, for example
            // "System.Collections.Generic.List<int>". When nothing is configured for it, the text
            // falls back to the built-in description or the declaration summary.
            var documentation = GetDocumentation(typeSymbol.ToDisplayString(), Options.TypesDocumentations);

            return !string.IsNullOrWhiteSpace(documentation)
                ? documentation
                : TryGetTypeSymbolSummary(typeSymbol);
        }

        /// <summary>
        /// Tries three sources in order: a name-based text chosen by node kind, then the configured
        /// or built-in text for the node's type, then that type's declaration summary. Other node
        /// kinds, such as the methods passed in by GetMethodReturnDocumentation, skip the first
        /// step, so their text comes from their type alone.
        /// </summary>
        public string GetSyntaxNodeDocumentation(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            string typeDocumentation;

            switch (node)
            {
                case PropertyDeclarationSyntax:
                case EnumMemberDeclarationSyntax:
                    // Matches the member's name exactly against the configured property texts.
                    typeDocumentation = GetDocumentation(node.GetNodeName(), Options.PropertiesDocumentations);
                    break;
                case ParameterSyntax:
                    typeDocumentation = TryGetParameterDocumentation(node.GetNodeName());
                    break;
                default:
                    typeDocumentation = null;
                    break;
            }

            var typeSymbol = semanticModel.GetNodeTypeSymbol(node, cancellationToken);

            if (string.IsNullOrEmpty(typeDocumentation))
                typeDocumentation = TryGetTypeDocumentation(typeSymbol);
            return string.IsNullOrEmpty(typeDocumentation)
                ? TryGetTypeSymbolSummary(typeSymbol, cancellationToken)
                : typeDocumentation;
        }

        public string GetParameterDocumentation(IParameterSymbol parameter)
        {
            var documentation = TryGetParameterDocumentation(parameter.Name);

            if (string.IsNullOrEmpty(documentation))
                documentation = TryGetTypeDocumentation(parameter.Type);
            return string.IsNullOrEmpty(documentation)
                ? TryGetTypeSymbolSummary(parameter.Type)
                : documentation;
        }

        /// <summary>
        /// A constructor gets the shared constructor sentence built from its enclosing type's full
        /// name, or empty when there is no enclosing TypeDeclarationSyntax. Any other method is
        /// looked up by name, and the result is empty when no match exists.
        /// </summary>
        public string GetMethodSummaryDocumentation(BaseMethodDeclarationSyntax method)
        {
            if (method is not ConstructorDeclarationSyntax constructor)
                return GetDocumentation(method.GetNodeName(), Options.MethodsDocumentations);

            var parentType = constructor.FindFirstParent<TypeDeclarationSyntax>();

            return parentType == null
                ? string.Empty
                : InterpolationConstants.ConstructorSummaryText(parentType.GetFullName());
        }

        public string GetMethodReturnDocumentation(BaseMethodDeclarationSyntax method, SemanticModel semanticModel, CancellationToken cancellationToken)
            => GetSyntaxNodeDocumentation(method, semanticModel, cancellationToken);

        public void SetParentType(BaseTypeDeclarationSyntax parentType)
        {
            // Cleared first so a null parent or a type without summaries leaves no entries from
            // the previous type. Only the type's own properties count, not those of nested types.
            _propertiesDocumentationsDictionary.Clear();

            // Only summaries that are not blank are kept. Two properties whose names differ only
            // in case map to one key, and ToDictionary throws on that duplicate.
            var dictionary = parentType?.ChildNodes()
                .OfType<PropertyDeclarationSyntax>()
                .Select(x => new { Name = x.Identifier.ValueText.ToUpper(), Summary = GetNodeSummary(x) })
                .Where(x => !string.IsNullOrWhiteSpace(x.Summary))
                .ToDictionary(x => x.Name, x => x.Summary);

            // A null parent or no usable summaries leaves the dictionary that was just cleared.
            if (dictionary.IsNullOrEmpty()) return;

            _propertiesDocumentationsDictionary = new ConcurrentDictionary<string, string>(dictionary);
        }

        /// <summary>
        /// A summary of a same-named property on the parent type wins. After that comes the
        /// configured parameter text by exact name, for example "id" resolving to the seeded
        /// predefined entry.
        /// </summary>
        private string TryGetParameterDocumentation(string parameterName)
        {
            var documentation = GetDocumentation(parameterName.ToUpper(), _propertiesDocumentationsDictionary);

            return string.IsNullOrWhiteSpace(documentation)
                ? GetDocumentation(parameterName, Options.ParametersDocumentations)
                : documentation;
        }

        /// <summary>
        /// Checks the built-in description of the symbol itself, then unwraps it with GetNestedType
        /// and reads the summary on its first declaring syntax. The result is empty for types with
        /// no source declaration, or whose declaration is not a BaseTypeDeclarationSyntax, such as
        /// a delegate.
        /// </summary>
        private static string TryGetTypeSymbolSummary(ITypeSymbol typeSymbol, CancellationToken cancellationToken = default)
        {
            var symbolDocumentation = TypesDescriptionDictionary.GetTypeDescription(typeSymbol);

            if (!string.IsNullOrWhiteSpace(symbolDocumentation)) return symbolDocumentation;

            typeSymbol = typeSymbol.GetNestedType();

            var declaration = typeSymbol?.DeclaringSyntaxReferences.FirstOrDefault()?.GetSyntax(cancellationToken);

            return declaration is BaseTypeDeclarationSyntax typeDeclaration
                ? GetNodeSummary(typeDeclaration)
                : string.Empty;
        }

        /// <summary>
        /// Uses only the first summary tag and trims its text.
        /// </summary>
        private static string GetNodeSummary(SyntaxNode node)
            => node.GetXmlTagElements("summary").FirstOrDefault().GetTextDescription().Trim();

        /// <summary>
        /// Unlike TryGetTypeSymbolSummary, this unwraps first and prefers configured text over the
        /// built-in description. A null symbol gives an empty string.
        /// </summary>
        private string TryGetTypeDocumentation(ITypeSymbol typeSymbol)
        {
            typeSymbol = typeSymbol?.GetNestedType();

            if (typeSymbol == null)
                return string.Empty;

            var documentation = GetDocumentation(typeSymbol.ToDisplayString(), Options.TypesDocumentations);

            return string.IsNullOrEmpty(documentation)
                ? TypesDescriptionDictionary.GetTypeDescription(typeSymbol)
                : documentation;
        }

        /// <summary>
        /// A missing key yields an empty string instead of null, so the callers' IsNullOrEmpty
        /// checks move on to the next source.
        /// </summary>
        private static string GetDocumentation(string identifier, IReadOnlyDictionary<string, string> dictionary)
        {
            return dictionary.TryGetValue(identifier, out var result)
                ? result
                : string.Empty;
        }

        private static void AddPredefinedDictionaryTo(ConcurrentDictionary<string, string> dictionary)
        {
            foreach (var pair in NamesAndDocumentationsDictionary)
            {
                dictionary.TryAdd(pair.Key, pair.Value);
            }
        }
    }
}
