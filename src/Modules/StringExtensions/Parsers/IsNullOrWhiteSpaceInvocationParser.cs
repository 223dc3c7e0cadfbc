/*
 * Decides which string.IsNullOrWhiteSpace calls may be turned into the extension call.
 * IsDesiredNodeInternal rejects a call when IsNotInExpressionArgument is false. It also rejects
 * calls inside a lambda whose enclosing invocation involves a predicate builder or a queryable
 * source, and calls whose argument contains a null-conditional access. Both lambda checks climb to
 * the nearest enclosing lambda and then to the invocation around it, so calls outside any lambda
 * pass them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Norrador.Core.Analyzers.Abstractions.Parsers;
using Norrador.Core.Analyzers.Extensions.Semantic;
using Norrador.Core.Analyzers.Extensions.Syntax;
using Norrador.Core.Analyzers.Modules.PredicateBuilder.Parsers;

namespace Norrador.Core.Analyzers.Modules.StringExtensions.Parsers
{
    public class IsNullOrWhiteSpaceInvocationParser : CommonInvocationParser
    {
        protected override string InstanceName => "string";

        protected override IEnumerable<string> MethodsNames => new[] {"IsNullOrWhiteSpace"};

        protected override bool IsDesiredNodeInternal(InvocationExpressionSyntax invocation, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var isNotInExpressionArgument = semanticModel.IsNotInExpressionArgument(invocation, cancellationToken);
            if (!isNotInExpressionArgument || IsPredicateBuilder(invocation, semanticModel, cancellationToken) || IsInQueryableLambda(invocation, semanticModel, cancellationToken))
            {
                return false;
            }

            // Example: string.IsNullOrWhiteSpace(user?.Name) is rejected because its argument
            // holds a conditional access; a call with no argument is rejected as well.
            var expression = invocation.ArgumentList.Arguments.FirstOrDefault()?.Expression;
            return expression != null && !expression.DescendantNodesAndSelf()
                                                    .OfType<ConditionalAccessExpressionSyntax>()
                                                    .Any();
        }

        private static bool IsPredicateBuilder(SyntaxNode invocation, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var helper = new PredicateOperationsBuilderHelper(semanticModel, cancellationToken);
            // For x => string.IsNullOrWhiteSpace(x.Name) passed to some call, the search covers
            // every identifier under that outer call, including its receiver and other arguments.
            var identifiers = invocation.FindFirstParent<LambdaExpressionSyntax>()?
                                        .FindFirstParent<InvocationExpressionSyntax>()?
                                        .DescendantNodes().OfType<IdentifierNameSyntax>();

            return identifiers != null && identifiers.Any(x => helper.IsPredicateBuilder(x));
        }

        private static bool IsInQueryableLambda(SyntaxNode invocation, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            var lambda = invocation.FindFirstParent<LambdaExpressionSyntax>();
            if (lambda == null)
            {
                return false;
            }

            var queryableParent = lambda.FindFirstParent<InvocationExpressionSyntax>();
            // Comparing with true turns a missing outer invocation into false.
            return queryableParent?.DescendantNodes().OfType<ExpressionSyntax>().Any(expression => IsQueryableType(expression, semanticModel, cancellationToken)) == true;
        }

        private static bool IsQueryableType(ExpressionSyntax expression, SemanticModel semanticModel, CancellationToken cancellationToken)
        {
            // An AsQueryable call anywhere under the outer invocation is enough on its own,
            // without any type lookup.
            if (expression is InvocationExpressionSyntax asQueryableCallExpression && asQueryableCallExpression.IsInvokeMethod("AsQueryable"))
            {
                return true;
            }

            var type = semanticModel.GetSymbolInfo(expression, cancellationToken).Symbol?.GetSymbolType();
            var baseTypes = type?.GetAllBaseTypes();
            // Matching is by substring of the simple type name, so any base type with Queryable in
            // its name counts.
            return baseTypes?.Any(x => x.Name.Contains("Queryable")) == true;
        }
    }
}
