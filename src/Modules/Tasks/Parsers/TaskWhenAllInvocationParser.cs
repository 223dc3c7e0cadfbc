/*
 * Recognizes calls to Task.WhenAll that pass exactly one argument. The check of the member access
 * is handed to TaskWhenAllMemberAccessParser, and calls written inside one specific
 * EnumerableExtensions class are skipped. GetNodes reports no extra nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Tasks.Parsers
{
    public class TaskWhenAllInvocationParser : ISyntaxNodesParser
    {
        private const int ExpectedArgumentsCount = 1;

        private readonly ISyntaxNodesParser _memberAccessParser = new TaskWhenAllMemberAccessParser();

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // A call with no arguments or with several, such as Task.WhenAll(a, b), is rejected
            // here.
            if (node is not InvocationExpressionSyntax invocation ||
                invocation.ArgumentList?.Arguments.Count != ExpectedArgumentsCount)
                return false;

            var typeDeclaration = invocation.FindFirstParent<ClassDeclarationSyntax>();

            return !IsCoreEnumerableExtensions(typeDeclaration) && 
                   _memberAccessParser.IsDesiredNode(invocation.Expression, semanticModel, cancellationToken);
        }

        private static bool IsCoreEnumerableExtensions(TypeDeclarationSyntax? typeDeclaration)
        {
            if (typeDeclaration is null) return false;

            var namespaceDeclaration = typeDeclaration.FindFirstParent<BaseNamespaceDeclarationSyntax>();
            // Only the nearest namespace declaration's own name is joined, so with nested
            // namespace blocks the inner block alone must spell the whole prefix. With no
            // namespace, the name starts with a dot and never matches.
            var typeName = namespaceDeclaration?.Name + "." + typeDeclaration.Identifier.ValueText;

            return typeName.Equals("Norrador.Core.Extensions.EnumerableExtensions.EnumerableExtensions",
                StringComparison.Ordinal);
        }
    }
}
