/*
 * Reports methods that have no CancellationToken parameter when they are async or are declared
 * with IAsyncEnumerable as their type name. GetNodes applies IsDesiredNode to every method
 * declaration beneath a type declaration. IsDesiredNode checks the method first, then resolves the
 * enclosing type's symbol to skip ignored types and names inherited from types without source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Async.Parsers
{
    /// <summary>
    /// Класс для определения методов, в которых необходимо прокидывать `CancellationToken`
    /// в качестве параметра. 
    /// </summary>
    public class CancellationTokenParameterParser : ISyntaxNodesParser
    {
        /// <summary>
        /// Matched against the enclosing type's simple name, so a type with this name in any
        /// namespace is skipped.
        /// </summary>
        private static readonly string[] IgnoredTypesName = {"EnumerableExtensions"};

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if(!(node is TypeDeclarationSyntax typeDeclaration))
                return Enumerable.Empty<SyntaxNode>();

            return typeDeclaration.DescendantNodes()
                .OfType<MethodDeclarationSyntax>()
                .Where(x => IsDesiredNode(x, semanticModel, cancellationToken));
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if(!(node is MethodDeclarationSyntax method) || !ShouldHasCancellationToken(method, semanticModel, cancellationToken))
                return false;

            var typeDeclaration = method.FindFirstParent<TypeDeclarationSyntax>();
            var type = typeDeclaration.GetSymbol<ITypeSymbol>(semanticModel, cancellationToken);
            if (type == null || IgnoredTypesName.Contains(type.Name))
                return false;

            // Only base types that lack source and have a member of this name block the report; a
            // same-named member in a source base type does not.
            var methodDeclaredInParents = type.GetAllBaseTypes()
                .Where(x => (!x.DeclaringSyntaxReferences.Any()) && x.GetMembers(method.Identifier.ValueText).Any());

            // The existing-parameter check runs last, so a method that already takes a
            // CancellationToken is never reported.
            return !methodDeclaredInParents.Any() && 
                   !method.GetParametersByType<CancellationToken>(semanticModel, cancellationToken).Any();
        }

        private static bool ShouldHasCancellationToken(MethodDeclarationSyntax method, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            return method.HasTypeName("IAsyncEnumerable") ||
                   method.IsAsync(semanticModel, cancellationToken);
        }
    }
}
