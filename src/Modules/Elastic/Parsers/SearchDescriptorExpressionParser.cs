/*
 * Finds SearchAsync calls on an IElasticClient instance whose lambda argument calls neither Take
 * nor Size. GetNodes walks a subtree and filters every invocation through IsDesiredNode.
 * IsDesiredNode checks the receiver type and the method name, takes the call's lambda, and rejects
 * the call if any invocation inside the lambda is Take or Size.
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
    public class SearchDescriptorExpressionParser : ISyntaxNodesParser
    {
        private const string ElasticClientInterfaceName = "IElasticClient";
        private const string ElasticSearchMethodName = "SearchAsync";
        private const string ElasticSearchTakeMethodName = "Take";
        private const string ElasticSearchSizeMethodName = "Size";

        /// <summary>
        /// A null node yields an empty array. Otherwise the result is a lazy query that runs the
        /// semantic checks only when enumerated.
        /// </summary>
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode? node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is null)
                return Array.Empty<SyntaxNode>();

            return node
                .DescendantNodesAndSelf()
                .OfType<InvocationExpressionSyntax>()
                .Where(x => IsDesiredNode(x, semanticModel, cancellationToken));
        }

        /// <summary>
        /// A call is dropped early if it is not an invocation, its receiver is not IElasticClient,
        /// or its name does not start with SearchAsync.
        /// </summary>
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            if (node is not InvocationExpressionSyntax invocation
                || !invocation.HasInstanceOfTypeName(ElasticClientInterfaceName, semanticModel, cancellationToken)
                || !invocation.GetCalledMethod().StartsWith(ElasticSearchMethodName, StringComparison.Ordinal))
                return false;

            // A call with no lambda argument is never reported, since there is no descriptor to
            // inspect.
            var lambdaInvocation = invocation.GetLambdaInvocation();

            if (lambdaInvocation is null)
                return false;

            // The whole lambda is searched, including nested calls. So s => s.Query(q =>
            // q).Size(10) is not reported, while s => s.Query(q => q) is.
            return !lambdaInvocation.DescendantNodesAndSelf()
                .OfType<InvocationExpressionSyntax>()
                .Any(HasTakeOrSize);
        }
        /// <summary>
        /// Only exact, case-sensitive names count, so take or TakeLast do not satisfy the check.
        /// </summary>
        private static bool HasTakeOrSize(InvocationExpressionSyntax invocation)
        {
            var calledMethod = invocation.GetCalledMethod();
            return calledMethod.Equals(ElasticSearchSizeMethodName, StringComparison.Ordinal)
                || calledMethod.Equals(ElasticSearchTakeMethodName, StringComparison.Ordinal);
        }
    }
}
