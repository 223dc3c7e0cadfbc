/*
 * Decides whether a type declaration that implements a generic IEntityId lacks a particular
 * interface it should inherit. Subclasses supply three facts: property names that must be
 * declared, property names that must not be declared, and the interface name. IsDesiredNode
 * applies the checks in order and rejects a node at the first failed check: the node is a
 * non-interface type, it lies outside the Norrador domain model, it has a generic IEntityId among
 * its base types, it lacks the target interface, and its property names match. GetNodes yields
 * nothing, so matching rests on IsDesiredNode alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Types.Parsers.Abstractions
{
    public abstract class AbstractEntityIdImplementationParser : ISyntaxNodesParser
    {
        private const string BaseClassName = "IEntityId";

        /// <summary>
        /// Every one of these names must be declared as a property for the type to be flagged.
        /// </summary>
        protected abstract IEnumerable<string> ExistsPropertyNames { get; }

        /// <summary>
        /// None of these names may be declared as a property, which is how overlapping rules
        /// exclude one another.
        /// </summary>
        protected abstract IEnumerable<string> NotExistsPropertyNames { get; }

        /// <summary>
        /// Compared by simple name only, so the interface's namespace and generic arguments are
        /// ignored.
        /// </summary>
        protected abstract string ShouldInheritFrom { get; }

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
            Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not TypeDeclarationSyntax typeDeclaration || typeDeclaration is InterfaceDeclarationSyntax)
                return false;

            // Types in the Norrador domain model itself are skipped.
            if (typeDeclaration.InNorradorDomainModel(semanticModel, cancellationToken))
                return false;

            var symbol = semanticModel.GetDeclaredSymbol(typeDeclaration, cancellationToken);

            // Materialized once because the list is scanned twice below.
            var allBaseTypes = symbol.GetAllBaseTypes(true, true).ToList();

            // The type must implement IEntityId and must not already have the target interface;
            // otherwise it is not flagged.
            if (!allBaseTypes.Any(InheritFromEntityId) || 
                allBaseTypes.Any(x => x.Name.Equals(ShouldInheritFrom, StringComparison.Ordinal)))
                return false;

            // Reads only properties written in this declaration, so inherited properties and those
            // in other parts of a partial type are not seen.
            var propertyNames = typeDeclaration.Members.OfType<PropertyDeclarationSyntax>()
                .Select(x => x.Identifier.ValueText);

            // For CreateDateParser, a type declaring CreateDate and no CreateUserId passes; adding
            // CreateUserId fails the second check.
            return ExistsPropertyNames.All(x => propertyNames.Contains(x)) && 
                   NotExistsPropertyNames.All(x => !propertyNames.Contains(x));
        }

        /// <summary>
        /// The type must be generic, and matching on OriginalDefinition makes IEntityId&lt;Guid&gt;
        /// or IEntityId&lt;int&gt; match alike.
        /// </summary>
        private static bool InheritFromEntityId(INamedTypeSymbol type) => type.IsGenericType &&
                                                                          type.OriginalDefinition.Name
                                                                              .Equals(BaseClassName,
                                                                                  StringComparison.Ordinal);
    }
}
