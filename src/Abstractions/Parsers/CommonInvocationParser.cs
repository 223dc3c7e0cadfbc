/*
 * Matches invocations by the called method's name and, optionally, by the receiver's identifier.
 * It then hands the survivors to IsDesiredNodeInternal, which accepts every one by default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Abstractions.Parsers
{
    public abstract class CommonInvocationParser : ISyntaxNodesParser
    {
        protected abstract string InstanceName { get; }

        protected abstract IEnumerable<string> MethodsNames { get; }

        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // The cheapest test runs first: non-invocations and calls to unlisted methods are
            // rejected before the receiver name is looked up.
            if (node is not InvocationExpressionSyntax invocation ||
                !MethodsNames.Contains(invocation.GetCalledMethod())) return false;

            var instanceName = invocation.GetInvocationIdentifierName();

            // A blank InstanceName accepts any receiver; otherwise the two names must match
            // exactly and with the same case, as an ordinal comparison.
            if (!string.IsNullOrWhiteSpace(InstanceName) &&
                !InstanceName.Equals(instanceName, StringComparison.Ordinal)) return false;

            return IsDesiredNodeInternal(invocation, semanticModel, cancellationToken);
        }

        protected virtual bool IsDesiredNodeInternal(InvocationExpressionSyntax invocation,
            SemanticModel semanticModel, CancellationToken cancellationToken) => true;

        public virtual IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();
    }
}
