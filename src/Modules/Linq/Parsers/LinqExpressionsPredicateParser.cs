/*
 * Selects calls to Where, Any, First, Last, Single and All, their OrDefault variants, and Async
 * forms of all of them, when they take a simple lambda as first argument on a queryable receiver.
 * GetNodes scans a whole subtree while IsDesiredNode tests one node, and both go through
 * IsExpectedInvocation. A receiver counts as queryable when it is an AsQueryable call, when its
 * symbol's type has a base type whose name contains Queryable, or when any call nested in it is
 * named IQueryable or AsQueryable.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;

namespace Norrador.Core.Analyzers.Modules.Linq.Parsers
{
    public class LinqExpressionsPredicateParser : ISyntaxNodesParser
    {
        /// <summary>
        /// Matched by exact name, with or without an Async suffix, so WhereAsync or
        /// FirstOrDefaultAsync qualify too.
        /// </summary>
        private static readonly string[] LambdaParentMethodsNames =
        {
            "Where",
            "Any",
            "FirstOrDefault",
            "First",
            "LastOrDefault",
            "Last",
            "All",
            "SingleOrDefault",
            "Single"
        };

        /// <summary>
        /// Lazily yields every matching invocation in node and below, including node itself and
        /// calls nested inside other matches.
        /// </summary>
        public IEnumerable<SyntaxNode> GetNodes(SyntaxNode node, SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            var invocations = node
                .DescendantNodesAndSelf()
                .OfType<InvocationExpressionSyntax>()
                .Where(invocation => IsExpectedInvocation(invocation, semanticModel, cancellationToken))
                .Cast<SyntaxNode>();
            foreach (var invocation in invocations)
                yield return invocation;
        }

        /// <summary>
        /// Only the node itself is checked, so an outer call is not reported for a nested one.
        /// </summary>
        public bool IsDesiredNode(SyntaxNode node, SemanticModel semanticModel, CancellationToken cancellationToken) =>
            node is InvocationExpressionSyntax invocation && IsExpectedInvocation(invocation, semanticModel, cancellationToken);

        private static bool IsExpectedInvocation(
            InvocationExpressionSyntax invocation,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            // nameof gives the plain name IQueryable, which is compared against the called method
            // names of nested calls.
            const string queryableTypeName = nameof(IQueryable);
            // Syntax tests come before semantic ones. Calls that contain syntax errors, have no
            // arguments, take a parenthesized lambda such as (x) => ..., or have a target that is
            // not a member access, such as a bare Where(x => ...), are rejected.
            return IsExpectedMethod(invocation)
                   && !invocation.ContainsDiagnostics
                   && invocation.ArgumentList?.Arguments.Any() == true
                   && invocation.ArgumentList.Arguments.First().Expression is SimpleLambdaExpressionSyntax
                   && invocation.Expression is MemberAccessExpressionSyntax member
                   && (IsQueryable(member.Expression, semanticModel, cancellationToken)
                       || member.Expression.DescendantNodes()
                           .OfType<InvocationExpressionSyntax>()
                           .Any(x => x.IsInvokeMethod(queryableTypeName)
                                     || x.IsInvokeMethod(nameof(Queryable.AsQueryable))));
        }

        private static bool IsExpectedMethod(InvocationExpressionSyntax invocation)
        {
            string methodName = invocation.GetCalledMethod();
            return LambdaParentMethodsNames.Any(x =>
                methodName.Equals(x) || methodName.Equals(x + "Async"));
        }

        private static bool IsQueryable(
            ExpressionSyntax expression,
            SemanticModel semanticModel,
            CancellationToken cancellationToken)
        {
            if (expression is InvocationExpressionSyntax invocationExpression && invocationExpression.IsInvokeMethod(nameof(Queryable.AsQueryable)))
                return true;

            // The receiver's symbol type is used, so a local, field, parameter or property whose
            // type has a matching base type counts.
            var symbol = semanticModel.GetSymbolInfo(expression, cancellationToken).Symbol;
            var type = symbol?.GetSymbolType();
            var baseTypes = type?.GetAllBaseTypes();
            // Substring match on the name: any base type whose name contains Queryable qualifies.
            return baseTypes?.Any(x => x.Name.Contains(nameof(Queryable))) == true;
        }
    }
}
