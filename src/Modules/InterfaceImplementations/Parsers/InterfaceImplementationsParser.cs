/*
 * Flags public instance methods of a class when no type returned by GetAllBaseTypes declares a
 * member with the same name. GetNodes filters a class's members through IsDesiredNode.
 * IsDesiredNode finds the enclosing class, drops base types with ignored names, and hands the rest
 * to ShouldHasDefinitionInParents for the name and modifier checks.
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

namespace Norrador.Core.Analyzers.Modules.InterfaceImplementations.Parsers
{
    public partial class InterfaceImplementationsParser : ISyntaxNodesParser
    {
        /// <summary>
        /// Methods with these names are never reported, whatever their signature.
        /// </summary>
        private static readonly string[] IgnoredMethodNames = {"Equals", "ToString", "GetHashCode", "Dispose"};
        /// <summary>
        /// Base types are matched by simple name only, so a type with this name in any namespace is
        /// dropped.
        /// </summary>
        private static readonly string[] IgnoredBaseTypeNames = {"BaseNorradorDomainModel"};
        private const string AttributeClassNameSuffix = "Attribute";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            if (node is not ClassDeclarationSyntax classNode)
                return Enumerable.Empty<SyntaxNode>();

            // Non-method members, nested types included, are filtered out by IsDesiredNode.
            return classNode.Members.Where(x => IsDesiredNode(x, semanticModel, cancellationToken));
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not MethodDeclarationSyntax methodDeclaration)
                return false;

            var classNode = node.FindFirstParent<ClassDeclarationSyntax>();
            if (!HasExpectedConditions(classNode, semanticModel, cancellationToken) ||
                semanticModel.GetDeclaredSymbol(classNode, cancellationToken) is not { } classSymbol)
                return false;

            var allBaseTypes = classSymbol
                .GetAllBaseTypes()
                .Where(x => !IgnoredBaseTypeNames.Contains(x.Name))
                .ToList();

            // If every base type has an ignored name, the list is empty and nothing is reported.
            return allBaseTypes.Any() && ShouldHasDefinitionInParents(methodDeclaration, allBaseTypes, semanticModel,
                cancellationToken);
        }

        /// <summary>
        /// A class, but not an attribute class, whose methods can be checked.
        /// </summary>
        private static bool HasExpectedConditions(ClassDeclarationSyntax? classNode, SemanticModel semanticModel,
            CancellationToken cancellationToken)
            => classNode is not null &&
               !classNode.Identifier.ValueText.EndsWith(AttributeClassNameSuffix, StringComparison.Ordinal);

        /// <summary>
        /// Public instance methods that do not override a base member.
        /// </summary>
        private static bool HasValidModifiers(BaseMethodDeclarationSyntax method)
            => method.HasAnyModifiers(SyntaxKind.PublicKeyword) &&
               !method.HasAnyModifiers(SyntaxKind.StaticKeyword, SyntaxKind.OverrideKeyword);

        private static bool ShouldHasDefinitionInParents(
            BaseMethodDeclarationSyntax method,
            IReadOnlyCollection<INamedTypeSymbol> parents,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            if (semanticModel.GetDeclaredSymbol(method, cancellationToken) is not {} methodSymbol)
                return false;

            var methodName = methodSymbol.Name;

            // The comparison is ordinal and case-sensitive, so a method named `dispose` is not
            // ignored.
            if (IgnoredMethodNames.Any(x => x.Equals(methodName)))
                return false;

            // GetMembers matches by name alone, so any member with that name in a base type
            // counts, including an overload with other parameters or a property.
            var parentsWithDefinition = parents.Where(x => x.GetMembers(methodName).Any());

            // At least one base type must come from source; if every base type comes only from
            // metadata, such as a library interface, nothing is reported. Example: `class Repo :
            // IRepo` with `public void Save()`, where IRepo is declared in source without Save,
            // yields true.
            return HasValidModifiers(method) &&
                   parents.Any(x => x.DeclaringSyntaxReferences.Any()) &&
                   !parentsWithDefinition.Any();
        }
    }
}
