/*
 * Reports async methods that take a CancellationToken parameter yet use CancellationToken.None in
 * their block body. GetNodes runs IsDesiredNode over every method declaration beneath a type
 * declaration, nested types included. IsDesiredNode does the cheap checks first, then searches the
 * body for the member access.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Async.Parsers
{
    /// <summary>
    /// Класс для отлавки токенов отмены операций через <code>CancellationToken.None</code> в асинхронных методах.
    /// </summary>
    public class CancellationTokenNoneParser : ISyntaxNodesParser
    {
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
            // Without a semantic model the async and parameter-type checks cannot run, so the node
            // is not reported.
            if(semanticModel == null)
                return false;
            // Expression-bodied methods have no Body, so they are never reported even if they use
            // CancellationToken.None.
            if(!(node is MethodDeclarationSyntax method) ||
                (!method.IsAsync(semanticModel, cancellationToken)) ||
                (!method.HasParameterWithType<CancellationToken>(semanticModel, cancellationToken)) ||
                (method.Body == null))
                return false;
            return HasCancellationTokenNoneAccess(method);
        }

        private static bool HasCancellationTokenNoneAccess(MethodDeclarationSyntax method) => 
            method != null && SelectMemberAccessExpressions(method).Any();

        /// <summary>
        /// DescendantNodes also walks lambdas and local functions in the body, so a
        /// CancellationToken.None there counts too. The expressions default and new
        /// CancellationToken() are not member accesses and never match.
        /// </summary>
        private static IEnumerable<MemberAccessExpressionSyntax> SelectMemberAccessExpressions(SyntaxNode node) =>
            node?.DescendantNodes()
            .OfType<MemberAccessExpressionSyntax>()
            .Where(x => x.IsExpectedMemberAccess(nameof(CancellationToken), new[] { nameof(CancellationToken.None) }))
            ?? Enumerable.Empty<MemberAccessExpressionSyntax>();
    }
}
