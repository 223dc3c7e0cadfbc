/*
 * Reports CancellationToken parameters of non-interface methods declared with IAsyncEnumerable as
 * their type name when they carry no EnumeratorCancellation attribute. The parser answers only per
 * node through IsDesiredNode, and GetNodes yields nothing.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Norrador.Core.Analyzers.Modules.Async.Parsers
{
    public class AsyncEnumerableCancellationTokenParameterParser : ISyntaxNodesParser
    {
        private const string AsyncEnumerableInterfaceName = "IAsyncEnumerable";

        private const string EnumeratorCancellationAttributeName = "EnumeratorCancellation";

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
            Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // Rejects any node that is not a parameter whose type name, as HasTypeName reads it,
            // is CancellationToken.
            if(!(node is ParameterSyntax cancellationTokenParameterSyntax) ||
                (!cancellationTokenParameterSyntax.HasTypeName(nameof(CancellationToken))))
                return false;

            var methodSyntax = cancellationTokenParameterSyntax.FindFirstParent<MethodDeclarationSyntax>();

            if(methodSyntax == null ||
               (!methodSyntax.HasTypeName(AsyncEnumerableInterfaceName)))
                return false;

            var type = methodSyntax.FindFirstParent<TypeDeclarationSyntax>();
            // Parameters of methods declared in an interface are skipped, because the attribute
            // has an effect only on an async iterator body.
            if(type == null || type is InterfaceDeclarationSyntax)
                return false;

            // Compares each attribute's written name with ordinal, case-sensitive equality, and
            // reports the parameter when no attribute in any list matches.
            return !cancellationTokenParameterSyntax.AttributeLists.Any(x => 
                x.Attributes.Any(a =>
                    a.Name
                        .ToString()
                        .Equals(EnumeratorCancellationAttributeName, StringComparison.Ordinal)));
        }
    }
}
