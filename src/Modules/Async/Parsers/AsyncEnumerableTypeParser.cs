/*
 * Decides per node whether to report IAsyncEnumerable use. It flags members typed IAsyncEnumerable
 * and AsAsyncEnumerable calls made outside a method that itself returns IAsyncEnumerable. Nodes
 * inside a type named EnumerableExtensions are never reported, and GetNodes yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Async.Parsers
{
    public class AsyncEnumerableTypeParser : ISyntaxNodesParser
    {
        private const string AsyncEnumerableTypeName = "IAsyncEnumerable";

        private const string AsAsyncEnumerableMethodName = "AsAsyncEnumerable";

        private const string EnumerableExtensionsName = "EnumerableExtensions";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var typeDeclaration = node.FindFirstParent<TypeDeclarationSyntax>();
            // The exclusion matches only the type's simple name, ordinally, in whatever namespace
            // the type lies.
            if(typeDeclaration != null &&
               typeDeclaration.Identifier.ValueText.Equals(EnumerableExtensionsName, StringComparison.Ordinal))
                return false;
            if(node is InvocationExpressionSyntax invocationAsync &&
               invocationAsync.IsInvokeMethod(AsAsyncEnumerableMethodName))
            {
                // For example, IAsyncEnumerable<int> Get() => items.AsAsyncEnumerable(); is not
                // reported, while the same call inside a Task-returning method is. With no
                // enclosing method, as in a field initializer, method is null and the call is
                // reported.
                var method = invocationAsync.FindFirstParent<MethodDeclarationSyntax>();
                return !MemberIsAsyncEnumerable(method);
            }

            return MemberIsAsyncEnumerable(node);
        }

        private static bool MemberIsAsyncEnumerable(SyntaxNode node) => 
            node != null && node.HasTypeName(AsyncEnumerableTypeName);
    }
}
