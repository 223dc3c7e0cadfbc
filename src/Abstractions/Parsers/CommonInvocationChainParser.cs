/*
 * Base for parsers that act only on the outermost invocation of a call chain, leaving the rest of
 * the test to subclasses.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Norrador.Core.Analyzers.Abstractions.Parsers
{
    public abstract class CommonInvocationChainParser : ISyntaxNodesParser
    {
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // For a.B().C(), the inner a.B() has a member-access parent whose own parent is an
            // invocation, so it is rejected and only the whole a.B().C() goes on.
            if (node is not InvocationExpressionSyntax invocation ||
                (invocation.Parent is MemberAccessExpressionSyntax &&
                 invocation.Parent.Parent is InvocationExpressionSyntax)) return false;

            return IsDesiredNodeInternal(invocation, semanticModel, cancellationToken);
        }

        public abstract IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken);

        protected abstract bool IsDesiredNodeInternal(InvocationExpressionSyntax invocation, SemanticModel semanticModel,
            CancellationToken cancellationToken);
    }
}
