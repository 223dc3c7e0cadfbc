/*
 * Matches invocations on an IElasticClient instance that contain a SearchAllWithScrollAsync call
 * at any depth; the matching is done in IsDesiredNodeInternal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Elastic.Parsers
{
    [UsedImplicitly]
    public class SearchAllWithScrollParser : CommonInvocationChainParser
    {
        /// <summary>
        /// Returns no nodes for any input.
        /// </summary>
        public override IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) => Enumerable.Empty<SyntaxNode>();

        /// <summary>
        /// The name test is an ordinal prefix match, so a call named SearchAllWithScrollAsyncBatch
        /// would match as well. Case must match exactly.
        /// </summary>
        protected override bool IsDesiredNodeInternal(InvocationExpressionSyntax invocation, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (!invocation.HasInstanceOfTypeName("IElasticClient", semanticModel, cancellationToken)) return false;

            return invocation
                .DescendantNodesAndSelf()
                .OfType<InvocationExpressionSyntax>()
                .Any(x => x.GetCalledMethod().StartsWith("SearchAllWithScrollAsync", StringComparison.Ordinal));
        }
    }
}
