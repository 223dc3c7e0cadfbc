/*
 * Finds async controller methods that read HttpContext.RequestAborted, and lists those reads.
 * IsDesiredNode and GetNodes both rely on SelectMemberAccessExpressions, so a method that
 * IsDesiredNode accepts always yields at least one node from GetNodes. Both methods return nothing
 * for a node that is not a method declaration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Controllers.Parsers
{
    public class RequestAbortedExpressionParser : ISyntaxNodesParser
    {
        private static string InstanceName => "HttpContext";

        private static IEnumerable<string> MemberNames => new[] { "RequestAborted" };

        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            return node is MethodDeclarationSyntax method
                ? SelectMemberAccessExpressions(method)
                : Enumerable.Empty<SyntaxNode>();
        }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not MethodDeclarationSyntax method)
            {
                return false;
            }

            // The nearest enclosing type of any kind is looked up, not only a class, and that type
            // is what IsController is asked about.
            var controller = method.FindFirstParent<TypeDeclarationSyntax>();

            if (controller is null || !controller.IsController(semanticModel, cancellationToken))
            {
                return false;
            }

            // The async check runs before the syntax walk, so a non-async method is rejected
            // without scanning its body.
            return method.IsAsync(semanticModel, cancellationToken) && HasRequestAbortedAccess(method);
        }

        private static bool HasRequestAbortedAccess(MethodDeclarationSyntax method)
        {
            return method is not null && SelectMemberAccessExpressions(method).Any();
        }

        private static IEnumerable<MemberAccessExpressionSyntax> SelectMemberAccessExpressions(SyntaxNode node)
        {
            // DescendantNodes covers the whole method body, including lambdas and local functions.
            // A null node gives an empty sequence instead of throwing.
            return node?.DescendantNodes()
                .OfType<MemberAccessExpressionSyntax>()
                .Where(x => x.IsExpectedMemberAccess(InstanceName, MemberNames))
                ?? Enumerable.Empty<MemberAccessExpressionSyntax>();
        }
    }
}
