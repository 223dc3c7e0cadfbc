/*
 * Holds the chosen base type, the nodes whose type is to be rewritten, and the generic argument
 * text, such as "<User, int>".
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;

namespace Norrador.Core.Analyzers.Modules.ConstructorDependencyInjection.Parsers.Models
{
    public class DependencyInjectionReplaceOptions
    {
        public DependencyInjectionReplaceOptions(ITypeSymbol? baseType, IEnumerable<SyntaxNode>? replacingNodes, string? genericString)
        {
            BaseType = baseType;
            ReplacingNodes = replacingNodes;
            GenericString = genericString;
        }

        public IEnumerable<SyntaxNode>? ReplacingNodes { get; }
        public ITypeSymbol? BaseType { get; }
        public string? GenericString { get; }

        /// <summary>
        /// Being valid needs at least one node and a base type. The generic text may be empty.
        /// </summary>
        public bool IsValid() => ReplacingNodes != null && ReplacingNodes.Any() && BaseType != null;
    }
}
